/*
 * Drives the JiuHui panel: it shows the shengwang total and its profit bonus, and either the
 * cooldown left or the cost to start a JiuHui. A click opens a PopBox offering a normal start or
 * one after an ad, and the box reports the choice to JiuHuiBoxClick. A normal start runs
 * JuHuiEvent at once, while the ad path waits for PlayAdsCallBack. JuHuiEvent begins the event
 * with a time rate and deducts the cost. While the panel is active, Update refreshes the display
 * about every 0.1 seconds of frame time, so the countdown and button state follow GameDataManager.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class JiuHuiUI : MonoBehaviour, IUIManager {
    [SerializeField]
    private Text swtext;
    [SerializeField]
    private Text swbufftext;
    [SerializeField]
    private Button jiuhuibtn;
    [SerializeField]
    private Text jiuhuiTitle;
    [SerializeField]
    private Text jiuhuicostText;

    [SerializeField]
    private Text resultText;
    /// <summary>
    /// Set when an ad starts; PlayAdsCallBack measures how long the ad ran from this moment.
    /// </summary>
    private System.DateTime playAdsTime;
    public void Init() {
        
    }

    private void UpdateInfo() {
        int shengwang = Game.GameDataManager.GetShowShengWang();
        swtext.text = string.Format(LgManager.GetLgById(284), shengwang);
        // The rate is a fraction shown as a percent with two decimals, so 0.0525 becomes "5.25%".
        float addprofitRate = Game.GameDataManager.GetSWAddProfitRate()*100;
        string strRate = string.Format("{0}%", addprofitRate.ToString("F2"));
        swbufftext.text = string.Format(LgManager.GetLgById(285), strRate);

        int cooltime = Game.GameDataManager.GetJiuHuiTime();
        // A running cooldown disables the button whatever the money, and the cost label shows the
        // time left instead.
        if(0 < cooltime) {
            GlobaleData.SetBtnState(jiuhuibtn, false);
            jiuhuiTitle.text = LgManager.GetLgById(287);
            jiuhuicostText.text = GlobaleData.TimeToStr(cooltime);
            resultText.text = string.Empty;
        } else {
            BigInteger2.BigInteger cost = Game.GameDataManager.GetJiuHuiCost();
            if(Game.GameDataManager.IsEnoughMoney(cost)) {
                GlobaleData.SetBtnState(jiuhuibtn, true);
            } else {
                GlobaleData.SetBtnState(jiuhuibtn, false);
            }
            jiuhuiTitle.text = LgManager.GetLgById(286);
            jiuhuicostText.text = GlobaleData.MoneySplit(Game.GameDataManager.GetJiuHuiCost().ToString());
            // Result of the previous JiuHui; zero or less clears the line.
            int getnum = Game.GameDataManager.GetLastTimeJiuSW();
            if (0 < getnum) {
                resultText.text = string.Format(LgManager.GetLgById(291), getnum);
            } else {
                resultText.text = string.Empty;
            }
        }

    }
    /// <summary>
    /// Seconds of frame time since the last refresh; Show resets it so the timer starts fresh.
    /// </summary>
    private float stepinfo = 0;
    public void Show() {
        stepinfo = 0;
        this.transform.gameObject.SetActive(true);
        UpdateInfo();
    }

   
    public void Hide() {
        this.transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Percent cut to the wait on the ad path; both the dialog text and JuHuiEvent use it.
    /// </summary>
    public int GetAdsReduceTimeRate() {
        
        return 90;
    }
    public void JiuHuiClick() {
        BigInteger2.BigInteger cost = Game.GameDataManager.GetJiuHuiCost();
        int needTime = Game.GameDataManager.GetJiuHuiNeedTime();
        // Without enough money the click does nothing, so no dialog appears.
        if (Game.GameDataManager.IsEnoughMoney(cost)) {
            int adsRate = GetAdsReduceTimeRate();
            // With needTime 600 and rate 90, 600 - 600*90*0.01 = 60 seconds are shown for the ad
            // path; the cast drops any fraction.
            int finnalNeedTime = (int)(needTime - needTime * adsRate * 0.01f);
            PopBoxInfo info = new PopBoxInfo(string.Empty);
            info.title = LgManager.GetLgById(267);
            info.des = string.Format(LgManager.GetLgById(288), GlobaleData.MoneySplit(cost.ToString()), GlobaleData.TimeToStr(needTime), adsRate, GlobaleData.TimeToStr(finnalNeedTime));
            info.btnTitle[0] = LgManager.GetLgById(290);
            info.btnTitle[1] = LgManager.GetLgById(289);
            info.isShowClose = true;
            info.IsShowFreeADs = true;
            info.onClickEvent = JiuHuiBoxClick;
            Game.Instance.PopBox.Show(info);
        }
    }

    private void JuHuiEvent(bool isAds) {
        // Multiplier passed to BeginJiuHuiEvent: 1 for a normal start, (100 - 90) * 0.01 = 0.1
        // after an ad.
        float finallytimerate = 1;
        if (isAds) {
            float v = GetAdsReduceTimeRate();
            finallytimerate = (100 - v) * 0.01f;
        }

        Game.GameDataManager.BeginJiuHuiEvent(finallytimerate);
        BigInteger2.BigInteger cost = Game.GameDataManager.GetJiuHuiCost();
        Game.GameDataManager.AddMoney(-cost);
    }
    /// <summary>
    /// type 0 is the ad button and type 1 the plain start. Returning 1 keeps the PopBox open while
    /// the ad plays, because PopBox hides only when the callback returns 0.
    /// </summary>
    private int JiuHuiBoxClick(int type) {
        if (type ==0) {
            playAdsTime = System.DateTime.Now;

            PalyAdsInfo pa = new PalyAdsInfo();
            pa.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(pa);
            return 1;

        } else if(type ==1) {
            this.JuHuiEvent(false);
            // Refreshes at once so the new cooldown shows without waiting for Update.
            this.UpdateInfo();
        }
        return 0;
    }

    private void PlayAdsCallBack(PalyAdsInfo palyAdsInfo) {
        if (palyAdsInfo.asdState == AdsState.AdsState_playOk) {
            PersonalLvl curPersonLvl = Game.GameDataManager.PersonLvl;
            // Players at PersonalLvl_1 or higher get extra checks. An ad that ended within 8
            // seconds of starting, or a zero ad count from ChengJiuM, shows text 328 and grants
            // nothing, and the box stays open.
            if(PersonalLvl.PersonalLvl_1 <= curPersonLvl) {
                System.DateTime end = System.DateTime.Now;
                System.TimeSpan ts = end - playAdsTime;
                int allSeconds = (int)ts.TotalSeconds;
                if(allSeconds <= 8) {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(328), LogType.LogType_error);
                    return;
                }
                if (palyAdsInfo.asdState != AdsState.AdsState_playOk) {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(328), LogType.LogType_error);
                    return;
                }
                if (Game.GameDataManager.ChengJiuM.GetPlayAdsCount() == 0) {
                    Game.Instance.LogTextUI.Show(LgManager.GetLgById(328), LogType.LogType_error);
                    return; 
                }
            }
            // The box stayed open during the ad, so it is closed here before the event starts.
            Game.Instance.PopBox.Hide();
            this.JuHuiEvent(true);
            this.UpdateInfo();
        }
    }

    private void Update() {
        if(this.transform.gameObject.activeSelf) {
            // Adds Time.deltaTime each frame and refreshes once the total passes 0.1, then starts
            // over.
            if(0.1f < stepinfo) {
                stepinfo = 0;
                UpdateInfo();
            } else {
                stepinfo += Time.deltaTime;
            }
        }
    }

    public void BackClickEvent() {
        Hide();
    }
}
