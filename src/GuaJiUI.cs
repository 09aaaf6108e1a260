/*
 * Confirmation panel that saves whether ads were chosen and then quits the game after a short
 * countdown. The ads toggle is switched on at each Show, and the rate text follows it through
 * UpdateShow. Confirming with the toggle on waits for a finished ad before GuaJi runs; with it
 * off, GuaJi runs at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GuaJiUI : MonoBehaviour, IUIManager
{
    [SerializeField]
    private Text destext;

    [SerializeField] 
    private Transform surbtn;
    
    [SerializeField] 
    private Transform closebtn;
    
    [SerializeField] 
    private Toggle isSelAdsNode;
    
    
    
    public void Init()
    {
        Hide();
    }

    public bool IsShowIng()
    {
        return transform.gameObject.activeSelf;
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        isSelAdsNode.isOn = true;
        UpdateShow();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }
    
    public void CloseClick()
    {
        Hide();
    }
    public void SureClick()
    {
        if (isSelAdsNode.isOn)
        {
            var palyads = new PalyAdsInfo();
            palyads.palyAdsCallBack = PlayAdsCallBack;
            AdsManager.Instance.PlayAds(palyads);
            return;
        }
        GuaJi();
    }

    private void PlayAdsCallBack(PalyAdsInfo info)
    {
        if (info.asdState == AdsState.AdsState_playOk)
        {
            GuaJi();
        }
    }

    /// <summary>
    /// Hides both buttons and the toggle so the countdown cannot be started twice, moves the panel
    /// to the front, and saves the toggle value before the coroutine quits.
    /// </summary>
    private void GuaJi()
    {
        surbtn.gameObject.SetActive(false);
        closebtn.gameObject.SetActive(false);
        transform.SetAsLastSibling();
        isSelAdsNode.transform.gameObject.SetActive(false);
        var isOn = isSelAdsNode.isOn;
        Game.GameDataManager.SetIsAdsGuaJi(isOn);
        Game.GameDataManager.SaveGame();
        StartCoroutine(BeginGuaJI());
    }

    private void SetGuaJiDes(int sec)
    {
        destext.text = string.Format(LgManager.GetLgById(307),sec);
    }

    /// <summary>
    /// Toggle handler; the passed value is ignored and UpdateShow reads isOn itself.
    /// </summary>
    public void IsSelPlayAds(bool b)
    {
        UpdateShow();
    }

    /// <summary>
    /// Shows 3, 2, 1 and 0 a second apart, then quits about 3.1 seconds after confirming.
    /// </summary>
    IEnumerator BeginGuaJI()
    {
        SetGuaJiDes(3);
        yield return new WaitForSeconds(1);
        SetGuaJiDes(2);
        yield return new WaitForSeconds(1);
        SetGuaJiDes(1);
        yield return new WaitForSeconds(1);
        SetGuaJiDes(0);
        yield return new WaitForSeconds(0.1f);
        GlobaleData.QuitGame();
    }

    /// <summary>
    /// GetGuaJiRate fills both rates; the ads rate is shown while the toggle is on, the plain rate
    /// otherwise.
    /// </summary>
    void UpdateShow()
    {
       var isOn= isSelAdsNode.isOn;
       var add = 0;
       var addads = 0;
       GlobaleData.GetGuaJiRate(ref add,ref addads);
       var showadd = add;
        if (isOn)
        {
            showadd = addads;
        }
        destext.text = string.Format(LgManager.GetLgById(304), showadd);

    }
    
}
