/*
 * Shows the zhuanshi balance and bonus, and a fixed list of six OtherCell rows bought with
 * zhuanshi. Init builds the rows once. CellClick checks and deducts the price, then either marks a
 * one-time row as owned or pays money at once, and UpdateInfo redraws the header and the rows.
 * Rows 0 to 2 can be bought again; rows 3 to 5 map to zhuanshi state slots 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherUI : MonoBehaviour, IUIManager {
    [SerializeField]
    private Text zhuanshitext;

    [SerializeField]
    private Text addbufftext;
    [SerializeField]

    private OtherCell othercellPrefab;

    [SerializeField]
    private Transform cellsPlane;

    private OtherCell[] otherCellList;
    public void Init() {
        int cellSize = 6;
        // Each array index equals the cell's KeyIndex, which CellClick and UpdateListInfo use to
        // pick the cost, buff and state slot.
        otherCellList = new OtherCell[cellSize];
        for(int i = 0; i < cellSize; i++) {
            int nIndex = i;
            OtherCell cell = GameObject.Instantiate(othercellPrefab);
            cell.KeyIndex = nIndex;
            cell.Title = LgManager.GetZhuanShiCostName(i);
            // The description is formatted once here with the buff value, not on each refresh.
            cell.Des = string.Format(LgManager.GetZhuanShiCostDes(i), Game.GameDataManager.GetZhuanShiBuff(i));
            cell.NeedZhuanshi = Game.GameDataManager.GetZhuanShiCost(i);
            cell.transform.SetParent(cellsPlane);
            cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            cell.onClickCallBack = CellClick;
            otherCellList[i] = cell;
        }
        Hide();
    }

    private void CellClick(OtherCell cell) {
        int nIndex = cell.KeyIndex;
        int haveZhuanShi = Game.GameDataManager.GetShowZhunshiNum();
        int needZhuanshi = Game.GameDataManager.GetZhuanShiCost(nIndex);
        // With too few zhuanshi the click shows text 299 and changes nothing.
        if( haveZhuanShi < needZhuanshi) {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(299), LogType.LogType_error);
        } else {
            Game.GameDataManager.AddZhunShi(-needZhuanshi);
            if(3<= nIndex) {
                Game.GameDataManager.SetZhunshiState(nIndex- 3);
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(300), LogType.LogType_good);
            }else {
                // Rows 0 to 2 pay the current per-second profit times the row's buff times 3600
                // seconds. With a profit of 50 and a buff of 2, 50 * 7200 = 360000 is added; the
                // multiplication is done in BigInteger.
                long permum = Game.GameDataManager.GetPerSecondProfit();
                Debug.Log("persecondm:" + permum);
                long allseond = Game.GameDataManager.GetZhuanShiBuff(nIndex) * 3600;
                BigInteger2.BigInteger addnum= new BigInteger2.BigInteger(permum);
                addnum = addnum * (BigInteger2.BigInteger)allseond;
                Game.GameDataManager.AddMoney(addnum);
                string addinfo = string.Format(LgManager.GetLgById(301), GlobaleData.MoneySplit(addnum.ToString()));
                Game.Instance.LogTextUI.Show(addinfo, LogType.LogType_good);
             }
            this.UpdateInfo();
        }
        
        
    }
    public void Show() {
        this.transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        UpdateInfo();
    }


    public void UpdateZhuanShiInfo() {
        int zhuanshi = Game.GameDataManager.GetShowZhunshiNum();
        zhuanshitext.text = string.Format(LgManager.GetLgById(298), zhuanshi);
        // Shown as a whole percent, unlike the two-decimal rate in JiuHuiUI.
        int addprofitRateNum = Game.GameDataManager.GetZhuanShiBuffRate()*100;
        string strRate = string.Format("{0}%", addprofitRateNum.ToString());
        addbufftext.text = string.Format(LgManager.GetLgById(285), strRate);
    }

    public void UpdateListInfo() {
        for(int i = 0; i < otherCellList.Length; i++) {
            if(i<=2) {
                otherCellList[i].IsHave = false;
            } else {
                // A state of 1 marks a one-time row as owned; rows 0 to 2 always show their get
                // button.
                otherCellList[i].IsHave = (Game.GameDataManager.GetZhunshiState(i - 3) == 1);
            }
            otherCellList[i].UpdateInfo();
        }
    }

    public void UpdateInfo() {
        UpdateZhuanShiInfo();
        UpdateListInfo();
    }

    public void Hide() {
        this.transform.gameObject.SetActive(false);
    }

    public void BackClick() {
        Hide();
    }
}
