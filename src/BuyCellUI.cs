/*
 * Builds a purchase panel: Init clones one BuyCell per entry that LgManager reports, tags each
 * clone with its list index and routes its clicks to CellClick, which opens the ads-removal panel
 * for that entry. Show refreshes the currency labels and every cell's data; Init must run first or
 * the cell array is still null.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCellUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private BuyCell buycellPrefab;
    [SerializeField]
    private Transform cellsPlane;
    private BuyCell[] buyCellList;

    [SerializeField]
    private Text zstext;//钻石文本框
    [SerializeField]
    private Text adstext;//广告数
    [SerializeField]
    private Text swtext;//现金

    private int curClickKey;

    public void Init()
    {
        int listsize = LgManager.GetBuyCellSize();
        buyCellList = new BuyCell[listsize];
        for (int i = 0; i < listsize; i++)
        {
            int key = i;
            BuyCell cell = Instantiate(buycellPrefab);
            cell.KeyIndex = key;
            cell.transform.SetParent(cellsPlane);
            // SetParent keeps the world transform by default, which can change the clone's local
            // scale, so the scale is reset to one afterwards.
            cell.GetComponent<RectTransform>().localScale = new Vector3(1.0f, 1.0f, 1.0f);
            cell.onClickCallBack = new MyBuyClickCellDelegate(CellClick);
            buyCellList[i] = cell;
        }
        Hide();
    }

    private void CellClick(BuyCell cell)
    {
        int key = cell.KeyIndex;
        curClickKey = key;

        // The key doubles as the LgManager lookup index, so cell i shows and sells entry i.
        Game.Instance.RemoveadsUI.Show(LgManager.GetBuyCellInfo(key), key);
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();

        UpdateInfo();
    }

    public void UpdateNumInfo()
    {
        //更新数量
        int zs = Game.GameDataManager.GetShowZhunshiNum();
        // Each label takes a localized format string by id, and the count fills its placeholder.
        zstext.text = string.Format(LgManager.GetLgById(298), zs);

        int sw = Game.GameDataManager.GetShowShengWang();
        swtext.text = string.Format(LgManager.GetLgById(284), sw);

        int ad = 0;
        adstext.text = string.Format(LgManager.GetLgById(319), ad);
    }

    public void UpdateListInfo()
    {
        //更新ui数量
        //更新图片
        for (int i = 0; i < buyCellList.Length; i++)
        {
            BuyCell cell = buyCellList[i];
            cell.UpdateInfo(LgManager.GetBuyCellInfo(cell.KeyIndex));
        }
    }

    public void UpdateInfo()
    {
        UpdateNumInfo();
        UpdateListInfo();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }

}
