/*
 * Daily sign-in panel that grants money, plus diamonds and a timed double-speed event when the
 * watch-ad toggle is on. Show opens the panel only if GameDataManager allows signing in, then
 * turns the ad toggle on and computes the reward. UpdateShow stores the money and duration in
 * fields that SignInClick later pays out, so the amount shown is the amount granted. Confirming
 * with the toggle on plays an ad first and pays only after a successful playback; without it the
 * reward is paid at once. Paying marks the day as signed and hides the panel.
 */
using BigInteger2;
using UnityEngine;
using UnityEngine.UI;
public class SignInUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private Transform moenyNode = null;
    [SerializeField]
    private Transform  zhuanshiNode = null;

    [SerializeField]
    private Transform doubleTimeNode = null;

    [SerializeField]
    private Toggle isSelAdsNode = null;

    /// <summary>
    /// UpdateShow overwrites these. The initial values are paid only if SignInClick runs before any
    /// UpdateShow.
    /// </summary>
    private BigInteger signMoney = new BigInteger(1000);
    private int doubletime = GlobaleData.ONEMINITE * 10;

    public int GetZHuanShiNum()
    {
        // The level is offset by one so level 0 still yields 5; level 2 gives 15.
        int personlv = (int)Game.GameDataManager.PersonLvl +1; 
        return personlv * 5;
    }

    public int GetAdsRate()
    {
        return 5;
    }

    public void Init()
    {
        Hide();
    }

    public void Show()
    {
        // When sign-in is not allowed, the panel keeps its current state and nothing is
        // recalculated.
        if(!Game.GameDataManager.IsCanSignIn())
        {
           return;
        }
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        isSelAdsNode.isOn = true;
        UpdateShow();
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void CloseClick()
    {
        Hide();
    }

    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        // Any other ad result leaves the panel open with nothing granted.
        if(info.asdState == AdsState.AdsState_playOk)
        {
            SignInClick();
        }
    }

    public void SureClick()
    {
        bool isSelAds = isSelAdsNode.isOn;
        if(isSelAds)
        {
            PalyAdsInfo info = new PalyAdsInfo();
            info.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(info);
        }
        else{
            SignInClick();
        }
        
    }

    private void SignInClick()
    {
        // Reads the toggle again at payout time, so the ad bonus follows its state when the ad
        // callback arrives.
        bool isSelAds = isSelAdsNode.isOn;
         if(isSelAds)
        {
            Game.GameDataManager.AddZhunShi(GetZHuanShiNum());
            Game.GameDataManager.AddDoubleJiaSuTimeEvent(doubletime);
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(312), LogType.LogType_good);
        }
        else
        {
            Game.Instance.LogTextUI.Show(LgManager.GetLgById(311), LogType.LogType_good);
        }
        Game.GameDataManager.AddMoney(signMoney);
        Game.GameDataManager.SetSignInDay(true);
        Hide();
    }

    public void IsSelPlayAds(bool b)
    {
        // Recomputes, because the toggle changes both the money multiplier and which reward rows
        // are shown.
        UpdateShow();
    }
    public bool IsShowIng()
    {
        return this.transform.gameObject.activeSelf;
    }
    private void UpdateShow()
    {
        int personlv = (int)Game.GameDataManager.PersonLvl;
        TargetInfo targetInfo = Game.GameDataManager.GetTargetInfo(personlv);
        int numIndex = 40 - personlv;
        // The divisor is 40 minus the level, but never below 37. Level 0 divides by 40, level 3 by
        // 37, and level 10 also by 37.
        numIndex = Mathf.Max(37,numIndex);
        signMoney = targetInfo.needMoney / numIndex;
      
        bool isSelAds = isSelAdsNode.isOn;
        // Scales with level: level 0 gives ten ONEMINITE units, level 2 gives thirty.
        doubletime = GlobaleData.ONEMINITE * 10 * (personlv + 1);
        Text moneytext = moenyNode.Find("text").GetComponent<Text>();
        if(isSelAds)
        {
            zhuanshiNode.gameObject.SetActive(true);
            doubleTimeNode.gameObject.SetActive(true);

            signMoney = signMoney * GetAdsRate();
            string mstr = GlobaleData.MoneySplit(signMoney.ToString());
            moneytext.text = mstr;

            Text zhuanshitext = zhuanshiNode.Find("text").GetComponent<Text>();
            zhuanshitext.text=  GetZHuanShiNum().ToString();
            Text timetext = doubleTimeNode.Find("text").GetComponent<Text>();
            timetext.text = GlobaleData.TimeToStr(doubletime);
        }
        else{
            zhuanshiNode.gameObject.SetActive(false);
            doubleTimeNode.gameObject.SetActive(false);
            string mstr = GlobaleData.MoneySplit(signMoney.ToString());
            moneytext.text = mstr;
        }

    }
}
