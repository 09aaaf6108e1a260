/*
 * Stands for one reusable row of a ScroViewList; IsUse shows or hides the object, and ClickEvent
 * passes the row's data to the list's click handler.
 */
using UnityEngine;

public class ScroViewCell : MonoBehaviour
{
    protected bool isUse;
    public ScroViewList Scroviewlist { get; set; }
    public bool IsUse
    {
        set 
        {
            isUse = value;
            // Setting IsUse also turns the GameObject on or off, so the pooling flag and
            // visibility always match.
            gameObject.SetActive(isUse);
        }

        get 
        {
            return isUse;
        }
    }

    public CellDataInfo CellData { get; set; }

    public void ClickEvent(int type)
    {
        // Scroviewlist must be set beforehand; the list's cell getters set it when they create a
        // cell.
        if (Scroviewlist.onClickDelegate != null)
        {
            Scroviewlist.onClickDelegate(CellData,type);
        }
    }

}
