/*
 * Single-line text input box. Show(string) fills it with a default and clears any earlier
 * callback, so the caller sets clickEvent afterward. On a button press the text is filtered and
 * passed to clickEvent with the button index, and the box hides itself unless the callback returns
 * nonzero.
 */
using UnityEngine;
using UnityEngine.UI;

public class InputUI : MonoBehaviour, IUIManager
{
    private Text titleText;
    private Text contextText;
    private InputField inputfield;
    /// <summary>
    /// Set by the caller after Show(string) and cleared on every Hide, so a callback lasts for only
    /// one opening.
    /// </summary>
    public InputInfoBoxDelegate clickEvent;

    /// <summary>
    /// Default text; a filtered result equal to it is reported as button 1, so an unchanged entry
    /// acts like cancel.
    /// </summary>
    private string oldStr;
    
    public void Init()
    {
        var nodebase = transform.Find("plane").transform;
        titleText = nodebase.Find("title").GetComponent<Text>();
        
        var nodeinput = nodebase.Find("inputNode").transform;
        contextText = nodeinput.Find("des").GetComponent<Text>();
        inputfield = nodeinput.Find("InputField").GetComponent<InputField>();

        var btnlist = nodebase.Find("btnlist").transform;
        var okText = btnlist.Find("0").Find("Text").GetComponent<Text>();
        okText.text = LgManager.GetLgById(34);
        var closeText = btnlist.Find("1").Find("Text").GetComponent<Text>();
        closeText.text = LgManager.GetLgById(35);
        Hide();
    }

    public bool IsShowIng()
    {
        return transform.gameObject.activeSelf;
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }

    public void Show(string defaultStr)
    {
        oldStr = defaultStr;
        titleText.text = LgManager.GetLgById(157);
        contextText.text = LgManager.GetLgById(158);
        clickEvent = null;
        inputfield.text = defaultStr;
        Show();
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
        clickEvent = null;
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Replaces five quote and markup characters with a full-width question mark, then returns
    /// WordFilter's output in place of the input.
    /// </summary>
    private string GetNewStr(string inputStr)
    {
        inputStr = inputStr.Replace("'", "？");
        inputStr = inputStr.Replace("\"", "？");
        inputStr = inputStr.Replace("&", "？");
        inputStr = inputStr.Replace("<", "？");
        inputStr = inputStr.Replace(">", "？");
        var outstr = string.Empty;
        WordFilter.filter(inputStr, out outstr, 2, false, false, "*");
        return outstr;
    }

    /// <summary>
    /// Strips quotes, escapes &amp;, &lt; and &gt; as &amp;amp, &amp;lt and &amp;gt, and removes
    /// the lowercase words delete, update and insert. The &amp; replacement runs first so the
    /// ampersands added for &lt; and &gt; are not escaped again.
    /// </summary>
    public static string FilteSQLStr(string Str)
    {
        Str = Str.Replace("'", string.Empty);
        Str = Str.Replace("\"", string.Empty);
        Str = Str.Replace("&", "&amp");
        Str = Str.Replace("<", "&lt");
        Str = Str.Replace(">", "&gt");
        Str = Str.Replace("delete", string.Empty);
        Str = Str.Replace("update", string.Empty);
        Str = Str.Replace("insert", string.Empty);
        return Str;
    }

    /// <summary>
    /// Button 0 confirms and 1 cancels; a confirm with empty text is ignored and the box stays
    /// open. A cancel with the literal text cdkxl first turns on SetUI's CDK display, then is
    /// handled as usual.
    /// </summary>
    public void BtnClickEvent(int nType)
    {
        if (nType == 1 && inputfield.text == "cdkxl")
        {
            Game.Instance.SetUI.SetCDKISShow(true);
        }
        
        if (nType == 0 && inputfield.text == string.Empty)
        {
            return;
        }
        
        var outstr = GetNewStr(inputfield.text);
        if (outstr.Equals(oldStr))
        {
            nType = 1;
        }
        int type = 0;
        if (clickEvent != null)
        {
            // With no callback, type stays 0 and the box hides.
            type = clickEvent(nType, outstr);
        }

        if (type == 0)
        {
            Hide();
        }
    }

    /// <summary>
    /// Fills the field with a name from LgManager; filtering happens only when a button is pressed.
    /// </summary>
    public void RandomName()
    {
        var name=LgManager.RandomPerSonName();
        inputfield.text = name;
    }
    
}
