/*
 * Drives the main function screen: a header with the player's name, money, level and two more
 * counters, a scrolling list of produce entries, and buttons for a timed double-speed boost, a
 * one-click upgrade of all open entries, sign-in and other panels. Init must run first, since it
 * looks up every child node and hands this class's cell-draw and click methods to the list. A list
 * click stores its entry in curProduceInfo, and the popup and ad callbacks that follow act on that
 * stored entry rather than receiving it. Ad-gated actions pass a callback to AdsManager and apply
 * their effect only when the ad reports AdsState_playOk.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuncUI : MonoBehaviour, IUIManager
{
    private Transform topNode ;
    private Transform downNode;

    private Text personNameText;
    private Text totolMoneyText;
    private Text personLvlText;

    private Text personShengWangText;
    private Text personzhuanshiText;

    [SerializeField]
    private Button jiasuBtn;
    [SerializeField] 
    private Transform yijiansjNode;
    [SerializeField] 
    private Transform signinNode;
    [SerializeField] 
    private Transform addmoneyNode;
    
    /// <summary>
    /// Filled by Init; each cell is drawn by OnUpdateCellInfo, and button presses inside a cell
    /// arrive at ProduceClickEvent.
    /// </summary>
    private ScroViewList scroViewList;

    /// <summary>
    /// Name typed in InputUI, held until the rename ad finishes so PlayAdsCallBack can apply it.
    /// </summary>
    private string tempEditName;

    /// <summary>
    /// Entry from the last list click; every later upgrade or make-level popup callback reads this
    /// field instead of taking the entry as a parameter.
    /// </summary>
    private ProduceInfo curProduceInfo;

    private int isfirstInfo = -1;

    /// <summary>
    /// Set when a one-click upgrade or double-speed ad is requested; the ad callbacks measure
    /// elapsed seconds from it to reject ads that report success too quickly.
    /// </summary>
    private DateTime playAdsTime;

    /// <summary>
    /// Reads the shared Game.GameDataManager at each use, so no copy is held here.
    /// </summary>
    private GameDataManager GameDataManager { get { return Game.GameDataManager; } }
    



    /// <summary>
    /// Formats the money line through template 46 with label 19 and the current money string;
    /// UpdateShengWang uses the same template for its two counters.
    /// </summary>
    public void UpdateMoney()
    {
        string lgstr = LgManager.GetLgById(46);
        string moneyinfo = string.Format(lgstr,
            LgManager.GetLgById(19), 
            GameDataManager.GetPersionMoneyStr());
        totolMoneyText.text = moneyinfo;
    }

    public void UpdateShengWang()
    {
        string lgstr = LgManager.GetLgById(46);
        personShengWangText.text = string.Format(lgstr,LgManager.GetLgById(112),GameDataManager.GetShowShengWang());
        personzhuanshiText.text = string.Format(lgstr,LgManager.GetLgById(294),GameDataManager.GetShowZhunshiNum());
    }

    /// <summary>
    /// The name gets text 327 appended, and money and both counters are refreshed too, so code that
    /// changes any of them only needs to call this method.
    /// </summary>
    public void UpdatePersonInfo()
    {
        personNameText.text = GameDataManager.GetPersonName2()+LgManager.GetLgById(327);
        personLvlText.text = GameDataManager.GetPersonLvlStr();
        
        UpdateMoney();
        UpdateShengWang();
    }
    

    /// <summary>
    /// Must run before Show or any Update method, since every Text field and both list delegates
    /// are set only here; a missing child makes Find return null and the next call throw.
    /// </summary>
    public void Init()
    {
        topNode = transform.Find("top");
        
        downNode = transform.Find("down");


        personNameText = topNode.Find("hotel").GetComponent<Text>();
        var name = personNameText.transform.Find("editname").GetComponent<Button>();
        totolMoneyText = topNode.Find("totalMoney").GetComponent<Text>();
        personLvlText = topNode.Find("level").GetComponent<Text>();
        personShengWangText = topNode.Find("shengwang").GetComponent<Text>();
        personzhuanshiText = topNode.Find("zhuanshi").GetComponent<Text>();
        

        // The list calls OnUpdateCellInfo to draw a cell and ProduceClickEvent with a type code
        // when a cell button is pressed.
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.SpaceRow = 20;
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
        scroViewList.onClickDelegate = ProduceClickEvent;
    }
    /// <summary>
    /// 双倍加速
    /// </summary>
    public void UpdateDoubleJiaSuState()
    {
        var text = jiasuBtn.transform.Find("Text").GetComponent<Text>();
        var timeText = jiasuBtn.transform.Find("time").GetComponent<Text>();
        var image=jiasuBtn.transform.Find("Image").GetComponent<Image>();
        var time= GameDataManager.GetDoubleJiaSuTime();
        // Zero or less means no boost is active: the label switches to text 276, the time is
        // cleared and the ring empties.
        if (time <= 0)
        {
            timeText.text = string.Empty;
            text.text = LgManager.GetLgById(276);
            image.fillAmount = 0;
        }else
        {
            timeText.text = GlobaleData.TimeToStr(time);
            text.text = LgManager.GetLgById(277);
            // While the boost runs, each call advances the ring by 0.05 and wraps it to 0 once the
            // sum passes 1, so the ring loops at the pace UpdateTime is called.
            var amount = image.fillAmount + 0.05f;
            if (1 < amount)
            {
                amount = 0;
            }
            image.fillAmount = amount;
        }
    }

    /// <summary>
    /// 编辑名称
    /// </summary>
    public void EditNameClick()
    {
        
        var strname = GameDataManager.PersonalName;
        Game.Instance.InputUI.Show(strname);
        // Must be assigned after Show(string), because Show(string) resets clickEvent to null.
        Game.Instance.InputUI.clickEvent = EditNameClick;
    }

    /// <summary>
    /// InputUI callback; type 0 arrives only for a confirm with a changed name. It keeps the name
    /// and opens an ad popup, and returning 1 keeps the input box open behind it, while returning 0
    /// lets InputUI hide itself.
    /// </summary>
    public int EditNameClick(int type, string newName)
    {
        if (type == 0)
        {
            tempEditName = newName;
            var popboxInfo = new PopBoxInfo(string.Empty);
            popboxInfo.title = LgManager.GetLgById(64);
            popboxInfo.des = LgManager.GetLgById(156);
            popboxInfo.btnTitle[0]= LgManager.GetLgById(34);
            popboxInfo.isShowClose = true;
            popboxInfo.IsShowFreeADs = true;
            popboxInfo.onClickEvent = EditNamePopBoxClick;
            Game.Instance.PopBox.Show(popboxInfo);
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Popup button 0 requests the rename ad; the rename itself waits for PlayAdsCallBack.
    /// </summary>
    private int EditNamePopBoxClick(int type)
    {
        if (type == 0)
        {
            var palyads = new PalyAdsInfo();
            palyads.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyads);
            // The edit-name count is added when the ad is requested, before its result is known.
            GameDataManager.ChengJiuM.AddEditNameCount();
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Only a finished ad applies tempEditName, closes the popup and input box and redraws the
    /// header; any other state leaves both open.
    /// </summary>
    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            GameDataManager.EditPersonName(tempEditName);
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            UpdatePersonInfo();
        }
    }

    /// <summary>
    /// An open entry gets its name, make level, profit, production timer and two upgrade buttons; a
    /// closed entry shows only the cover panel with the unlock button. Each button is enabled by
    /// comparing its cost with current money, so a cell shows stale states until it is drawn again
    /// after money changes.
    /// </summary>
    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        var info = dataInfo as ProduceInfo;

        var panelNode = cell.transform.Find("Panel");
        // The cover panel is the inverse of IsOpen, so only one of the two layouts is visible at a
        // time.
        panelNode.gameObject.SetActive(!info.IsOpen);
        

        if (info.IsOpen)
        {
            var titlebj = cell.transform.Find("Image");
            
            var titleText = cell.transform.Find("name").GetComponent<Text>();
            titleText.text = string.Format("{0} (Lv.{1})", info.GetName(),info.GetProduceLvl());
            
            var makelvlTitle = cell.transform.Find("make");
            var showmak = makelvlTitle.transform.Find("title").GetComponent<Text>();
            var huaju = makelvlTitle.transform.Find("process").GetComponent<Image>();
            
            var makingtime = huaju.transform.Find("time").GetComponent<Text>();
            var moneygrow = huaju.transform.Find("profit").GetComponent<Text>();
            
            showmak.text = string.Format("{0}Lv.{1}",LgManager.GetLgById(323),info.GetMakeLvl());
            var money = info.GetProfitMoney();
            var swrate = GameDataManager.GetSWAddProfitRate();
            // The bonus shown after the plus is the base profit times the ShengWang rate,
            // truncated to long, plus the base times the ZhuanShi rate; e.g. a base of 1000 with a
            // ShengWang rate of 0.2 contributes 200.
            var swAddMoney = (long) (money * swrate);

            var zhuanshiRate = GameDataManager.GetZhuanShiBuffRate();
            var zhuanshiAddMoney = money * zhuanshiRate;

            var totalmoney = swAddMoney + zhuanshiAddMoney;
            var strmoneyadd = GlobaleData.MoneySplit(totalmoney.ToString());
            moneygrow.text = string.Format("{0} + {1}", GlobaleData.MoneySplit(money.ToString()), strmoneyadd);
            var costime = info.GetProfitTime();
            var costtimeall = info.GetProfitCD();
            // Remaining time is CD minus elapsed, rounded up, so 6.2 seconds left shows as 7; the
            // bar fill is elapsed over CD.
            makingtime.text = GlobaleData.TimeToStr((int)Mathf.Ceil(costtimeall - costime));
            huaju.fillAmount = costime / costtimeall;

            var makupbutton = makelvlTitle.transform.Find("uplvl").GetComponent<Button>();
            var makunupCost=makupbutton.transform.Find("cost").GetComponent<Text>();
            // Re-shown on every draw because an earlier draw of this cell may have hidden it at
            // max make level.
            makupbutton.gameObject.SetActive(true);
            if (info.GetMaxMakeLvl() <= info.GetMakeLvl())
            {
                //消失
                makupbutton.gameObject.SetActive(false);
            }
            else
            {
                var makeLvlCost = info.GetMakeUpGradeMoney();
                makunupCost.text = GlobaleData.MoneySplit(makeLvlCost.ToString());
                if (GameDataManager.IsEnoughMoney(makeLvlCost))
                {
                   GlobaleData.SetBtnState(makupbutton,true);
                }
                else
                {
                    GlobaleData.SetBtnState(makupbutton,false);
                }
            }
            
            
            //lvlupgrade
            var btnlvlup = cell.transform.Find("upgrade").GetComponent<Button>();
            var title = btnlvlup.transform.Find("title").GetComponent<Text>();
            var valuelvl = btnlvlup.transform.Find("cost").GetComponent<Text>();
            // Re-shown for the same reason as the make button, since an earlier draw may have
            // hidden it at max produce level.
            btnlvlup.gameObject.SetActive(true);
            
            // While an upgrade is running the button is disabled and shows the remaining upgrade
            // time, rounded up, instead of a cost.
            if (!info.IsUpgradeFinish())
            {
                
                GlobaleData.SetBtnState(btnlvlup,false);
                title.text = LgManager.GetLgById(272);
                var time = (int) Mathf.Ceil(info.GetUpgradeTime());
                valuelvl.text = GlobaleData.TimeToStr(time);
            }
            else
            {
                
                if (info.GetMaxProduceLvl() <= info.GetProduceLvl())
                {
                    //消失不能升级
                    btnlvlup.gameObject.SetActive(false);
                }
                else
                {
                    title.text = LgManager.GetLgById(267);
                    var upgradeTime = 0;
                    // Only the cost is used here; the upgrade time written into upgradeTime is not
                    // shown on the cell.
                    var needmoney = info.GetUpGradeCostInfo(ref upgradeTime);

                    if (GameDataManager.IsEnoughMoney(needmoney))
                    {
                        GlobaleData.SetBtnState(btnlvlup,true);
                    }
                    else
                    {
                        GlobaleData.SetBtnState(btnlvlup,false);
                    }
                    valuelvl.text = GlobaleData.MoneySplit(needmoney.ToString());
                }
                
            }
            
        }
        else
        {
            var unlockbtn = panelNode.Find("unlock").GetComponent<Button>();
            var title = unlockbtn.transform.Find("title").GetComponent<Text>();
            var valuelock = unlockbtn.transform.Find("cost").GetComponent<Text>();

            var unlockcons = info.GetUnLockMoney();
            title.text = string.Format(LgManager.GetLgById(273), info.GetName());
            valuelock.text = GlobaleData.MoneySplit(unlockcons.ToString());
            if (GameDataManager.IsEnoughMoney(unlockcons))
            {
                GlobaleData.SetBtnState(unlockbtn,true);
            }
            else
            {
                GlobaleData.SetBtnState(unlockbtn,false);
            }
        }
    }

    /// <summary>
    /// Returns the cost as a decimal string plus the upgrade time; callers that need the number
    /// parse the string back into BigInteger2.BigInteger in base 10.
    /// </summary>
    private void GetUpGradeCost(ProduceInfo info,out string strmoney,out int time)
    {
        var upgradeTime = 0;
        var needmoney = info.GetUpGradeCostInfo(ref upgradeTime);
        strmoney = needmoney.ToString();
        time = upgradeTime;
    }

    /// <summary>
    /// Percent cut from upgrade time when an ad is watched: UpgradeEvent turns 90 into a rate of
    /// (100 - 90) * 0.01, about 0.1, while popups show 90 as is.
    /// </summary>
    public int GetAdsReduceRate()
    {
        return 90;
    }

    /// <summary>
    /// Button 0 calls UnMakeEvent on curProduceInfo and logs text 330; other buttons do nothing.
    /// ProduceClickEvent also calls it directly with 0 to skip the popup.
    /// </summary>
    int MakeUpBoxCallBack(int type)
    {
        if (type != 0)
            return 0;
        curProduceInfo.UnMakeEvent();
        Game.Instance.LogTextUI.Show(LgManager.GetLgById(330),LogType.LogType_good);
        return 0;
    }
    
    /// <summary>
    /// MakeUp
    /// </summary>
    /// <param name="cell"></param>
    /// <param name="type">-1 解锁 1 升级生产 2 升级 3 菜谱</param>
    void ProduceClickEvent(CellDataInfo cell, int type)
    {
        // Stored for the popup and ad callbacks, which read curProduceInfo rather than receiving
        // the entry.
        curProduceInfo = cell as ProduceInfo;
        
        if (type == -1)
        {
            curProduceInfo.UnLockEvent();
            // After an unlock the redrawn list shows the unlocked entry open and the next closed
            // entry as the new last cell.
            UpdateProduceList();
        }else if (type == 1)
        {
            // ProduceType_0 entries at make level 3 or below ask for confirmation first, showing
            // the make upgrade cost; all others run the same callback at once with button 0.
            if (curProduceInfo.GetProduceType() == ProduceType.ProduceType_0 && curProduceInfo.GetMakeLvl() <= 3)
            {
                var popboxInfo = new PopBoxInfo(string.Empty);
                popboxInfo.title = LgManager.GetLgById(267);
                popboxInfo.des = string.Format(LgManager.GetLgById(324),curProduceInfo.GetName(),
                    GlobaleData.MoneySplit(curProduceInfo.GetMakeUpGradeMoney().ToString()));
                popboxInfo.btnTitle[0]= LgManager.GetLgById(270);
                popboxInfo.isShowClose = true;
                popboxInfo.onClickEvent = MakeUpBoxCallBack;
                Game.Instance.PopBox.Show(popboxInfo);
                
            }
            else
            {
                MakeUpBoxCallBack(0);
            }
        }else if (type == 2)
        {
            string needmoneystr;
            int time;
            GetUpGradeCost(curProduceInfo,out needmoneystr,out time);
            var rate = GetAdsReduceRate();
            // Upgrade time after the ad cut, truncated to whole seconds; with the rate at 90 it
            // keeps about a tenth of the time.
            var rateTime = (int) (time * (100-rate)*0.01f);

            // Upgrades under 60 seconds get a one-button popup without the ad option; longer ones
            // offer button 0 to watch an ad and cut the time by rate percent, and button 1 to
            // upgrade at full time.
            if (time < 60)
            {
                PopBoxInfo popboxlow = new PopBoxInfo(string.Empty);
                popboxlow.title = LgManager.GetLgById(267);
                popboxlow.des = string.Format(LgManager.GetLgById(313),curProduceInfo.GetName(),
                    GlobaleData.MoneySplit(needmoneystr),GlobaleData.TimeToStr(time));
                popboxlow.btnTitle[0]= LgManager.GetLgById(270);
                popboxlow.isShowClose = true;
                popboxlow.onClickEvent = UpgradeBoxCallBackLow;
                Game.Instance.PopBox.Show(popboxlow);
            }
            else
            {
                PopBoxInfo popboxInfo = new PopBoxInfo(string.Empty);
                popboxInfo.title = LgManager.GetLgById(267);
                popboxInfo.des = string.Format(LgManager.GetLgById(268),curProduceInfo.GetName(),
                    GlobaleData.MoneySplit(needmoneystr),
                    GlobaleData.TimeToStr(time),rate,GlobaleData.TimeToStr(rateTime));
                popboxInfo.btnTitle[0]= LgManager.GetLgById(269);
                popboxInfo.btnTitle[1]= LgManager.GetLgById(270);
                popboxInfo.isShowClose = true;
                popboxInfo.IsShowFreeADs = true;
                popboxInfo.onClickEvent = UpgradeBoxCallBack;
                Game.Instance.PopBox.Show(popboxInfo);
                
            }
            
            

        }else if (type == 3)
        {
            Game.Instance.CaiPuUI.Show(curProduceInfo);
        }
    }
    
    /// <summary>
    /// Money is checked again at click time, since it may have changed while the popup was open; if
    /// short it logs error 69 and returns 1, otherwise it upgrades without the ad cut.
    /// </summary>
    int UpgradeBoxCallBackLow(int nType)
    {
        if (nType == 0)
        {
            var data = curProduceInfo;
            GetUpGradeCost(data,out var needmoneystr,out var time);
            var needmoney = new BigInteger2.BigInteger(needmoneystr, 10);
            bool b = GameDataManager.IsEnoughMoney(needmoney);
            if (!b)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69),LogType.LogType_error);
                return 1;
            }
            UpgradeEvent(false);
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// Buttons 0 and 1 both check money first. Button 0 then requests an ad and returns 1, leaving
    /// the upgrade to PlayAdsCallBackUpgrade; button 1 upgrades at once at full time. Other values
    /// return 0 with no action.
    /// </summary>
    int UpgradeBoxCallBack(int nType)
    {
        var data = curProduceInfo;
        if (nType == 0 || nType == 1)
        {
        GetUpGradeCost(data,out var needmoneystr,out var time);
        var needmoney = new BigInteger2.BigInteger(needmoneystr, 10);
        bool b = GameDataManager.IsEnoughMoney(needmoney);
        if (!b)
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(69),LogType.LogType_error);
            return 1;
        }
        if (nType ==0)
        {
            //跳过
            var palyads = new PalyAdsInfo();
            palyads.palyAdsCallBack = PlayAdsCallBackUpgrade;
            AdsManager.Instance.PlayAds(palyads);
            return 1;
        }
        UpgradeEvent(false);
        }
        return 0;
    }
    
    /// <summary>
    /// A finished ad closes the popup and upgrades curProduceInfo with the ad rate; any other state
    /// leaves the popup open.
    /// </summary>
    private void PlayAdsCallBackUpgrade(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            Game.Instance.PopBox.Hide();
            UpgradeEvent(true);
        }
    }
    
    /// <summary>
    /// Upgrades the stored entry and redraws the list so its button changes to the running timer.
    /// </summary>
    void UpgradeEvent(bool isPlayAds)
    {
        UpgradeEvent(isPlayAds,curProduceInfo);
        UpdateProduceList();
    }

    /// <summary>
    /// Returns without effect while an upgrade is still running, for a closed entry, or at max
    /// produce level. Otherwise it deducts the cost and starts the upgrade with rate 1, or about
    /// 0.1 after an ad; if DeductMoney returns false the upgrade does not start. YiJianSJEvent
    /// calls this for each entry, so these guards are what skip busy or maxed entries.
    /// </summary>
    void UpgradeEvent(bool isPlayAds,ProduceInfo dateinfo)
    {
        if (!dateinfo.IsUpgradeFinish() || !dateinfo.IsOpen || dateinfo.GetMaxProduceLvl() <= dateinfo.GetProduceLvl())
            return;
       
        GetUpGradeCost(dateinfo,out var needmoneystr,out var time);
        var needmoney = new BigInteger2.BigInteger(needmoneystr, 10);
        var rate = 1f;
        if (isPlayAds)
        {
            rate = (100 - GetAdsReduceRate()) * 0.01f;
        }


        var bo = GameDataManager.DeductMoney(needmoney);
        if (bo)
        {
            dateinfo.BeginUpgrade(rate);
        }
    }

    /// <summary>
    /// Shows every entry up to the first closed one, plus that closed one so its unlock button
    /// appears, and nothing after it; e.g. open, open, closed, closed shows three cells, and a list
    /// with no closed entry shows all of them.
    /// </summary>
    public void UpdateProduceList()
    {
        GameDataManager.GetProduceList(out var alllist);
        var count = alllist.Count;
        List<CellDataInfo> showlist = new List<CellDataInfo>();
        for (int i = 0; i < count; i++)
        {
            var info = alllist[i] as ProduceInfo;
            if (!info.IsOpen)
            {
                showlist.Add(info);
                break;
            }

            showlist.Add(info);
        }
        scroViewList.UpdateShow(showlist, false);
    }

    /// <summary>
    /// Redraws the list and boost button on each show, since both may have changed while hidden.
    /// </summary>
    public void Show()
    {
        transform.gameObject.SetActive(true);
        UpdateProduceList();
        UpdateDoubleJiaSuState();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// The one-click upgrade button is visible only from PersonalLvl_1 up, and the add-money node
    /// is hidden on every call.
    /// </summary>
    public void UpdateTime()
    {
        UpdateDoubleJiaSuState();
        UpdatePersonInfo();
        UpdateSignInBtn();
        var lvl = GameDataManager.PersonLvl;
        if (PersonalLvl.PersonalLvl_1 <= lvl)
        {
            yijiansjNode.gameObject.SetActive(true);
        }
        else
        {
            yijiansjNode.gameObject.SetActive(false);
        }
        addmoneyNode.gameObject.SetActive(false);
    }

    public void UpdateSignInBtn()
    {
        signinNode.gameObject.SetActive(GameDataManager.IsCanSignIn());
    }

    public void SignInClick()
    {
        
        Game.Instance.SignInUI.Show();
    }

    public void OtherClick()
    {
        Game.Instance.OtherUI.Show();
    }
    
    public void GuaJiClick()
    {
        Game.Instance.GuaJiUI.Show();
    }

    public void AddMoenyClick()
    {
        Game.Instance.BuyCellUI.Show();
    }

    /// <summary>
    /// Records the request time and asks for the ad; the upgrades run only in
    /// YIJianSJPlayAdsCallBack.
    /// </summary>
    public int YiJianSJBox(int type)
    {
        if (type == 0)
        {
            playAdsTime = DateTime.Now;
            var palyads = new PalyAdsInfo();
            palyads.palyAdsCallBack = YIJianSJPlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyads);
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Walks the list in order and stops at the first closed entry, as UpdateProduceList does. Each
    /// open entry is tried with the ad rate and pays its own cost, so once money runs out
    /// DeductMoney fails and later entries are skipped.
    /// </summary>
    private void YiJianSJEvent()
    {
        GameDataManager.GetProduceList(out var alllist);
        var count = alllist.Count;
        for (int i = 0; i < count; i++)
        {
            var info = alllist[i] as ProduceInfo;
            if (!info.IsOpen)
            {
                break;
            }
            UpgradeEvent(true,info);
        }
    }

    /// <summary>
    /// A success reported within 4 seconds of the request, e.g. after 3 seconds, is rejected with
    /// message 328 and nothing is upgraded; otherwise every eligible entry upgrades and the header
    /// and list are redrawn.
    /// </summary>
    public void YIJianSJPlayAdsCallBack(PalyAdsInfo palyAdsInfo)
    {
        if (palyAdsInfo.asdState == AdsState.AdsState_playOk)
        {
            var currTime = DateTime.Now;
            var timeSpan = currTime - playAdsTime;
            var seconds = (int) timeSpan.TotalSeconds;
            if (seconds<=4 )
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(328),LogType.LogType_error);
                return;
            }
            if (palyAdsInfo.asdState != AdsState.AdsState_playOk)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(328),LogType.LogType_error);
                return;
            }
            YiJianSJEvent();
            Game.Instance.PopBox.Hide();
            UpdatePersonInfo();
            UpdateProduceList();
        }
    }

    public void YiJianSJClick()
    {
        var rate = GetAdsReduceRate();

        var popboxInfo = new PopBoxInfo(string.Empty);
        popboxInfo.title = LgManager.GetLgById(317);
        // Template 318 is filled with the ad reduction percent, the same value UpgradeEvent
        // applies.
        popboxInfo.des = string.Format(LgManager.GetLgById(318),rate);
        popboxInfo.btnTitle[0]= LgManager.GetLgById(246);
        popboxInfo.isShowClose = true;
        popboxInfo.onClickEvent = YiJianSJBox;
        Game.Instance.PopBox.Show(popboxInfo);
    }

    public void DoubleJiaSuClick()
    {
        var popboxInfo = new PopBoxInfo(string.Empty);
        popboxInfo.title = LgManager.GetLgById(274);
        popboxInfo.des = LgManager.GetLgById(275);
        popboxInfo.btnTitle[0]= LgManager.GetLgById(34);
        popboxInfo.isShowClose = true;
        popboxInfo.onClickEvent = DoubleJiaSuBox;
        Game.Instance.PopBox.Show(popboxInfo);
    }
    private int DoubleJiaSuBox(int type)
    {
        if (type == 0)
        {
            // Stores the request time that DoubleJiaSuPlayAdsCallBack checks against its 8-second
            // minimum.
            playAdsTime = DateTime.Now;
            var palyads = new PalyAdsInfo();
            palyads.palyAdsCallBack = DoubleJiaSuPlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyads);
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// The 8-second minimum between request and success applies only to players at PersonalLvl_1 or
    /// above; lower levels get the boost from any finished ad. DoubleJiaSuTimeEvent grants the
    /// boost.
    /// </summary>
    private void DoubleJiaSuPlayAdsCallBack(PalyAdsInfo palyAdsInfo)
    {
        if (palyAdsInfo.asdState == AdsState.AdsState_playOk)
        {
            var personlvl = GameDataManager.PersonLvl;
            if(PersonalLvl.PersonalLvl_1 <= personlvl)
            {
                var currTime = DateTime.Now;
                var timeSpan = currTime - playAdsTime;
                var seconds = (int) timeSpan.TotalSeconds;
                if (seconds<=8)
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(328),LogType.LogType_error);
                    return;
                }
                if (palyAdsInfo.asdState != AdsState.AdsState_playOk)
                {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(328),LogType.LogType_error);
                    return;
                }
            }
            UpdateDoubleJiaSuState();
            Game.Instance.PopBox.Hide();
            Game.Instance.InputUI.Hide();
            GameDataManager.DoubleJiaSuTimeEvent();
            UpdatePersonInfo();
        }
    }

    /// <summary>
    /// Maps button index 0 to 5 to a game state; any other value does nothing.
    /// </summary>
    public void ClickFunc(int type)
    {
        if (type == 0)
        {
            Game.Instance.SetGameState(GameState.GameState_funcUI);
        }else if (type == 1)
        {
            Game.Instance.SetGameState(GameState.GameState_JiuHuiUI);
        }else if (type == 2)
        {
            Game.Instance.SetGameState(GameState.GameState_zichanUI);
        }else if (type == 3)
        {
            Game.Instance.SetGameState(GameState.GameState_targetUI);
        }else if (type == 4)
        {
            Game.Instance.SetGameState(GameState.GameState_chengJiuUI);
        }else if (type == 5)
        {
            Game.Instance.SetGameState(GameState.GameState_settUI);
        }
    }
}
