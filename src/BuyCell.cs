/*
 * Represents one entry in a purchase list: UpdateInfo writes the title, icon sprite and price into
 * the cell's named children, and ClickEvent hands the cell to whichever owner set onClickCallBack.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyCell : MonoBehaviour
{
    public int KeyIndex { set; get; }

    public MyBuyClickCellDelegate onClickCallBack;

    /// <summary>
    /// Type 0 and type 1 get their own sprite paths; every other type falls back to the third path.
    /// </summary>
    string IconFile(int type)
    {
        if (type == 0)
        {
            return "newui/lvl4";
        }
        else if (type == 1)
        {
            return "newui/huabanfuben";
        }
        return "newui/adblock";
    }

    public void UpdateInfo(BuyCellInfo info)
    {
        //标题
        Text title = transform.Find("name").GetComponent<Text>();
        title.text = string.Format(info.title,info.num);

        //icon
        Image icon = transform.Find("icon").GetComponent<Image>();
        Sprite item = Resources.Load(IconFile(info.type), typeof(Sprite)) as Sprite;
        icon.sprite = item;
        //price
        Text price = icon.transform.Find("price").GetComponent<Text>();
        price.text = string.Format("¥{0}", info.price);
    }

    public void ClickEvent()
    {
        if (onClickCallBack != null)
            onClickCallBack(this);
        Debug.Log("click zhichancell");
    }


}
