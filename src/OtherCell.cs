/*
 * One purchasable row: its owner sets the properties, UpdateInfo writes them into child objects
 * found by name, and a click hands the cell back through onClickCallBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherCell : MonoBehaviour {
    public int KeyIndex { get; set; }
    public string Title { get; set; }
    public string Des { get; set; }
    public int NeedZhuanshi { get; set; }
    public bool IsHave { get; set; }

    /// <summary>
    /// Set by the owner; if it is left null, a click only logs.
    /// </summary>
    public MyOtherClickCellDelegate onClickCallBack;
    public void UpdateInfo() {
        Text titletext = this.transform.Find("name").GetComponent<Text>();
        titletext.text = Title;
        Text destext = this.transform.Find("des").GetComponent<Text>();
        destext.text = Des;
        Text havetext = this.transform.Find("have").GetComponent<Text>();
        Button getbtn = this.transform.Find("get").GetComponent<Button>();
        // An owned row shows the "have" label and hides the get button, so the price is written
        // only while the row can still be bought.
        if (IsHave) {
            havetext.gameObject.SetActive(true);
            getbtn.gameObject.SetActive(false);
        } else {
            havetext.gameObject.SetActive(false);
            getbtn.gameObject.SetActive(true);
            Text needtext = getbtn.transform.Find("Image").Find("Text").GetComponent<Text>();
            needtext.text = NeedZhuanshi.ToString();
        }
    }

    public void ClickEvent() {
        if(onClickCallBack != null ) {
            onClickCallBack(this);
        }
        Debug.Log("click zhichancell");
    }
}
