/*
 * Settings panel with description and version text, a background-music toggle wired to
 * Game.Instance, and a key-redeem box. Init fills the description once and hides the panel. Show
 * brings the panel to the front, refreshes the version, clears the key input and syncs the toggle
 * with the game's current music state.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SetUI : MonoBehaviour,IUIManager  {
    [SerializeField]
    private Text desText = null;
    [SerializeField]
    private Text versionText = null;

    
    [SerializeField]
    private GameObject cdkNode = null;
    [SerializeField]
    private InputField cdkInputfield = null;
    [SerializeField]
    private Text cdkText = null;

    [SerializeField]
    private Toggle bgmToggle = null;
    /// <summary>
    /// Shows or hides only the key-entry group, whatever the state of the panel itself.
    /// </summary>
    public void SetCDKISShow(bool b)
    {
        cdkNode.SetActive(b);
    }

    public void CDKSureClick()
    {
        string instr = cdkInputfield.text;
        string webhead = "cdk";
        int webheadnum = webhead.Length;
        int cdknumber = GlobaleData.CDKLength();
        // The input must be exactly the prefix length plus GlobaleData.CDKLength(). For a key
        // length of 8 that is 11 characters; any other length shows "error" and GetServerStr is
        // never called.
        int cdkendindex = webheadnum + cdknumber;
        if (cdkendindex != instr.Length)
        {
            cdkText.text = "error";            
            return;
        }

        string ins = string.Empty;
        // Copies the characters after the first three. The prefix is skipped, not compared, so
        // only the length is checked.
        for (int i = webheadnum;i < cdkendindex;i++)
        {
            ins += instr[i];
        }
        Debug.Log("input key = " + ins);
        string ret = GlobaleData.GetServerStr(ins);
        cdkText.text = ret;

    }

    public void UpdateBGMState()
    {
        bgmToggle.isOn = Game.Instance.IsPlayBGM();
    }

    public void SetBGMState(bool b)
    {
        // Uses the toggle's current isOn value, not the argument.
        Game.Instance.SetBGMState(bgmToggle.isOn);
    }

    public void Init()
    {
        desText.text = string.Format( "{0}\n{1}",LgManager.GetLgById(162),LgManager.GetJoinQQStr());
        MyPlatformType myPlatformType = Game.Instance.PlatformType;
        int year = DateTime.Now.Year;
        int month = DateTime.Now.Month;
        int day = DateTime.Now. Day;
        bool isNowIsShenHe = (year == 2021 && month == 8 && day < 6);
        bool isIOS = (myPlatformType == MyPlatformType.Platform_Ios);
        // Inside the date window tested above, and only on iOS, the second line is a blank instead
        // of the join text.
        if (isNowIsShenHe && isIOS)
        {
            desText.text = string.Format("{0}\n{1}",LgManager.GetLgById(162)," ");
        }
        Hide();
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        versionText.text =  GlobaleData.GetGameVersion();
        cdkInputfield.text = string.Empty;
        cdkText.text = "input key";
        UpdateBGMState();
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
