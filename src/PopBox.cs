/*
 * Provides a shared modal dialog. Callers fill a PopBoxInfo and pass it to Show, which sets the
 * title, the text, the btnSize buttons and the close button. A button press calls BtnClickEvent
 * with its index, which forwards it to the stored onClickEvent. The box hides unless that callback
 * returns non-zero.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Create it with the constructor, which fills btnTitle with btnSize empty strings; Show reads
/// btnTitle for every button.
/// </summary>
public struct PopBoxInfo {
    public static int btnSize = 3;
    public string title;
    public string des;
    public string[] btnTitle;
    public PopBoxDelegate onClickEvent;
    public bool isShowClose;
    public bool IsShowFreeADs;

    public PopBoxInfo(string _title) {
        title = _title;
        des = string.Empty;
        btnTitle = new string[btnSize];
        for (int i = 0; i < btnSize; i++) {
            btnTitle[i] = string.Empty;
        }
        onClickEvent = null;
        isShowClose = true;
        IsShowFreeADs = false;
    }
}

public class PopBox : MonoBehaviour, IUIManager {
    private Text titletext;
    private Text destext;
    /// <summary>
    /// Filled in Init from children of "btnlist" named "0", "1" and "2", so a button's name is its
    /// index.
    /// </summary>
    private Button[] funcBtn = new Button[PopBoxInfo.btnSize];
    private PopBoxInfo popBoxInfo;

    [SerializeField]
    private Button closeBtn;
    public void Init() {
        Transform bgplane = transform.Find("plane").transform;
        titletext = bgplane.Find("title").GetComponent<Text>();
        destext = bgplane.Find("des").GetComponent<Text>();
        Transform btnlist = bgplane.Find("btnlist").transform;
        for (int i = 0; i< PopBoxInfo.btnSize; i++) {
            funcBtn[i] = btnlist.Find(i.ToString()).GetComponent<Button>();
        }
        Hide();
    }

    private void UpdateDesText(string strDes) {
        destext.text = popBoxInfo.des;
    }

    /// <summary>
    /// Changes the text of an open box and updates the stored info too, so the two stay in step.
    /// </summary>
    public void UpdateDes(string strDes) {
        popBoxInfo.des = strDes;
        UpdateDesText(strDes);
    }

    public bool IsShowIng() {
        return this.transform.gameObject.activeSelf;
    }

    public void Show() {
        this.transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
    public void Hide() {
        this.transform.gameObject.SetActive(false);
    }

    public void BtnClickEvent(int nType) {
        int nShow =0;
        // With no callback the result stays 0 and the box just closes.
        if(popBoxInfo.onClickEvent != null) {
            nShow = popBoxInfo.onClickEvent(nType);
        }
        if(nShow == 0) {
            Hide();
        }
        
    }

    public void Show(PopBoxInfo info) {
        // An empty title is replaced with text 64.
        if(info.title == string.Empty) {
            info.title = LgManager.GetLgById(64);
        }
        popBoxInfo = info;
        titletext.text = info.title;
        UpdateDesText(info.des);
        for (int i = 0; i< PopBoxInfo.btnSize; i++) {
            Button btn = funcBtn[i];
            Text funcText = btn.transform.Find("Text").GetComponent<Text>();
            // An empty title hides that button, so callers show only the buttons they give a
            // title.
            if(info.btnTitle[i] == string.Empty) {
                btn.transform.gameObject.SetActive(false);
            } else {
                btn.transform.gameObject.SetActive(true);
                funcText.text = info.btnTitle[i];
            }
        }
        closeBtn.gameObject.SetActive(info.isShowClose);
        Show();
        
    }

}
