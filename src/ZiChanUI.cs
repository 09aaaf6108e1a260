/*
 * Asset screen with two purchasable groups, cars (type 0) and shatan (type 1), each shown as a row
 * of ZiChanCell buttons marked when owned. Init builds one cell per index for each group. Clicks
 * route through CarCLick or ShanTanCLick into ZiChaoCellClick, which stores the group, index and
 * item info in fields and opens a popup. The popup's button calls ZiChanClick, which uses those
 * stored fields to deduct the price, record ownership, add shengwang and refresh the rows. Show
 * refreshes the shengwang text and both groups from GameDataManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One asset button. The owner sets KeyIndex, Title and IsGet, then calls UpdateInfo to push them
/// into the child objects.
/// </summary>
public class ZiChanCell : MonoBehaviour
{
    public MyClickCellDelegate onClickCallBack = null;

    public bool IsGet
    {
        get;
        set;
    }
    public int KeyIndex
    {
        get;
        set;
    }
    public string Title
    {
        get;
        set;
    }

    public void UpdateInfo()
    {
        // Expects children named "get" and "Text"; the "get" marker is shown only when IsGet is
        // true.
        Transform getTran = transform.Find("get");
        getTran.gameObject.SetActive(IsGet);
        Text titleText = transform.Find("Text").GetComponent<Text>();
        titleText.text = Title;
    }

    public void ClickEvent()
    {
        // Without a callback the click only logs.
        if (onClickCallBack != null)
        {
            onClickCallBack(this);
        }
        Debug.Log("click zhichancell");
    }
}

public class ZiChanUI : MonoBehaviour,IUIManager
{
    [SerializeField]
    private Text swtext = null;
    [SerializeField]
    private Text swbufftext = null;

    //car
    private Text carInfoText = null;
    /// <summary>
    /// One entry per car index, created in Init; entry i uses car info index i and ownership index
    /// i.
    /// </summary>
    private ZiChanCell[] carlist = null;
    //shatan
    private Text shaTanInfoText = null;
    private ZiChanCell[] shatanlist = null;
    [SerializeField]
    private Transform listContent = null;

    [SerializeField]
    private ZiChanCell zichancellPrefab = null;

    private CarCell curCarInfo;
    private ShaTanCell curShanCanInfo;
    private int curclickIndex; //记录当前点击的index
    /// <summary>
    /// 0 for cars, 1 for shatan; set in ZiChaoCellClick and read by ZiChanClick.
    /// </summary>
    private int curZiChanType;
    public void Init()
    {
        Transform carTran = listContent.Find("car");
        carInfoText = carTran.Find("text").GetComponent<Text>();
        Transform carListplane = carTran.Find("Panel");
        int carcellnum = GlobaleData.GetCarSize();
        // The length comes from GlobaleData.GetCarSize, and UpdateCarInfo passes this array's
        // length to the header text.
        carlist = new ZiChanCell[carcellnum];
        for(int i = 0;i < carcellnum;i++)
        {
            int key_index = i;
            CarCell carCell = LgManager.GetCarInfo(key_index);
            ZiChanCell ziChanCell = Instantiate<ZiChanCell>(zichancellPrefab);
            ziChanCell.KeyIndex = key_index;
            ziChanCell.Title = carCell.name;
            ziChanCell.IsGet = false;
            ziChanCell.transform.SetParent(carListplane.transform);
            // SetParent keeps the world transform by default, which can alter local scale under a
            // scaled canvas; resetting to 1 keeps cells at prefab size.
            ziChanCell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            ziChanCell.onClickCallBack = CarCLick;
            carlist[i] = ziChanCell;   
        }

        Transform shatanTran = listContent.Find("shatan");
        shaTanInfoText = shatanTran.Find("text").GetComponent<Text>();
        Transform shataListplane = shatanTran.Find("Panel");
        int shatancellnum = GlobaleData.GetShaTanSize();
        shatanlist = new ZiChanCell[shatancellnum];
        for (int i = 0; i < shatancellnum; i++)
        {
            int key_index = i;
            ShaTanCell shatancell = LgManager.GetShaTaninfo(key_index);
            ZiChanCell ziChanCell = Instantiate<ZiChanCell>(zichancellPrefab);
            ziChanCell.KeyIndex = key_index;
            ziChanCell.Title = shatancell.name;
            ziChanCell.IsGet = false;
            ziChanCell.transform.SetParent(shataListplane.transform);
            ziChanCell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
            ziChanCell.onClickCallBack = ShanTanCLick;
            shatanlist[i] = ziChanCell;
        }

        Hide();
    }

    public void CarCLick(ZiChanCell cell)
    {
        ZiChaoCellClick(0,cell);
    }

    public void ShanTanCLick(ZiChanCell cell)
    {
        ZiChaoCellClick(1, cell);
    }

    private void ZiChaoCellClick(int type,ZiChanCell cell)
    {
        string title = string.Empty;
        string bodyDes = string.Empty;
        string needMoneyStr = string.Empty;
        bool isget = false;
        curZiChanType = type;
        // Only the clicked group's cur info field is updated; the other keeps its earlier value.
        if (type == 0)
        {
            CarCell carCell = LgManager.GetCarInfo(cell.KeyIndex);
            curCarInfo = carCell;
            title = carCell.name;
            needMoneyStr = string.Format("{0}:{1} ({2})",LgManager.GetLgById(253),LgManager.GetMoneyStr(carCell.Price()), LgManager.GetMoneyStr2(carCell.Price()));
            bodyDes = string.Format("{0}\n>>>{1}<<<",carCell.des, needMoneyStr);
            isget = Game.GameDataManager.IsGetCar(cell.KeyIndex);
        }
        else
        {
            ShaTanCell ShatanCell = LgManager.GetShaTaninfo(cell.KeyIndex);
            curShanCanInfo = ShatanCell;
            title = ShatanCell.name;
            needMoneyStr = string.Format("{0}:{1} ({2})", LgManager.GetLgById(253),LgManager.GetMoneyStr(ShatanCell.Price()), LgManager.GetMoneyStr2(ShatanCell.Price()));
            bodyDes = string.Format("{0}\n>>>{1}<<<",ShatanCell.des, needMoneyStr);
            isget = Game.GameDataManager.IsGetShaTan(cell.KeyIndex);
        }
        // These fields outlive the popup. ZiChanClick reads them when a button is pressed, so a
        // later cell click replaces the target.
        curclickIndex = cell.KeyIndex;
        
        PopBoxInfo pop = new PopBoxInfo(string.Empty);
        pop.title = title;
        pop.des = bodyDes;
        // Owned items get button text 258 and no close button; unowned items get text 254 with the
        // close button shown.
        if (isget)
        {
            pop.btnTitle[0] =  LgManager.GetLgById(258);
            pop.isShowClose = false;
        }
        else
        {
            pop.btnTitle[0] = LgManager.GetLgById(254);
            pop.isShowClose = true;
        }
        
        pop.onClickEvent = ZiChanClick;
        Game.Instance.PopBox.Show(pop);
    }

    public int ZiChanClick(int type)
    {
        // Only button 0 acts; any other value returns 0 at once.
        if(type != 0)
        {
            return 0;
        }
        bool isget = false;
        if (curZiChanType == 0)
        {
            isget = Game.GameDataManager.IsGetCar(curclickIndex);
        }
        else
        {
            isget = Game.GameDataManager.IsGetShaTan(curclickIndex);
        }

        // For an owned item, returns 0 without charging or changing anything.
        if(isget && type == 0)
        {
            return 0;
        }
        long price = curCarInfo.Price();
        int shengwang = 0;
        string ziChanName = string.Empty;

        
        // Cars give 100 shengwang and shatan items give 200, added only after the money is
        // deducted.
        if (curZiChanType == 0)
        {
            price = curCarInfo.Price();
            shengwang = 100;
            ziChanName = curCarInfo.name;
        }
        else
        {
            price = curShanCanInfo.Price();
            shengwang = 200;
            ziChanName = curShanCanInfo.name;
        }

        // A false result from DeductMoney is treated as not enough money, and nothing is recorded.
        bool isEnoughMoney = Game.GameDataManager.DeductMoney(price);
        
        if (isEnoughMoney)
        {
            //Get
            string logStr = string.Format(LgManager.GetLgById(257),ziChanName);
            Game.Instance.LogTextUI.Show(logStr, LogType.LogType_good);
            if (curZiChanType == 0)
            {
                Game.GameDataManager.SetGetCar(curclickIndex);
                UpdateCarInfo();
            }
            else
            {
                Game.GameDataManager.SetGetShaTan(curclickIndex);
                UpdateShatanInfo();
            }
            Game.GameDataManager.AddShengWang(shengwang);
            UpdateSWInfo();
        }
        else
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            // This is the only path that returns 1; purchases and ignored clicks return 0.
            return 1;
        }

        return 0;
    }
    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        UpdateInfo();
    }

    public void UpdateSWInfo()
    {
        int shengwang = Game.GameDataManager.GetShowShengWang();
        swtext.text = string.Format(LgManager.GetLgById(284), shengwang);
        float swbuff = Game.GameDataManager.GetSWAddProfitRate() * 100;
        // The rate is a fraction shown as a percentage with two decimals: 0.0525 becomes "5.25%".
        string swbuffSt = string.Format("{0}%",swbuff.ToString("F2"));
        swbufftext.text =  string.Format(LgManager.GetLgById(285), swbuffSt);
    }
    public void UpdateInfo()
    {
        UpdateSWInfo();
        UpdateCarInfo();
        UpdateShatanInfo();
    }

    private void UpdateCarInfo()
    {
        int totalcarSize = Game.GameDataManager.GetTotalCarSize();
        // Text 255 is filled with the owned total from GameDataManager and the number of car
        // cells.
        carInfoText.text = string.Format(LgManager.GetLgById(255), totalcarSize, carlist.Length);
        for (int i = 0; i < carlist.Length; i++)
        {
            // Ownership is re-read for every index, so purchases made elsewhere show after the
            // next refresh.
            carlist[i].IsGet = Game.GameDataManager.IsGetCar(i);
            carlist[i].UpdateInfo();
        }
    }
    private void UpdateShatanInfo()
    {
        int totalSize = Game.GameDataManager.GetTotalShaTanSize();
        shaTanInfoText.text = string.Format(LgManager.GetLgById(256), totalSize, shatanlist.Length);
        for (int i = 0; i < shatanlist.Length; i++)
        {
            shatanlist[i].IsGet = Game.GameDataManager.IsGetShaTan(i);
            shatanlist[i].UpdateInfo();
        }
    }
    public void DuBoClick(int type)
    {
        // Only type 0 opens DuBoUI; other values do nothing.
        if(type == 0)//youxia
        {
            Game.Instance.DuBoUI.Show();
        }
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }
    
}
