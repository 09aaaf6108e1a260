/*
 * Draws a long vertical list by creating cells only for the rows in view. InitData sizes the
 * scroll content from the data count, and UpdateScroView runs on every scroll change: it hides all
 * pooled cells, then reuses or creates cells for the visible rows and places each one.
 * onUpdateDelegate fills a cell from its data. InitInfo must run first so row height and spacing
 * are set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScroViewList : MonoBehaviour
{
    public MyUpdateCellDelegate onUpdateDelegate;
    public MyClickCellDelegate onClickDelegate;

    public delegate void MyUpdateCellDelegate(ScroViewCell cell, CellDataInfo dateInfo);
    public delegate void MyClickCellDelegate(CellDataInfo dateInfo,int type);

    [SerializeField]
    private ScroViewCell cellPrefab;

    public int SpaceRow { get; set; }
    public float CellSizeH { get; set; }
    public int StartY { get; set; }

    protected List<ScroViewCell> cellList = new List<ScroViewCell>();

    private RectTransform _scroviewRect;
    private RectTransform _contentRect;
    private ScrollRect scrollRect;
    private List<CellDataInfo> __tempDataInfoList = new List<CellDataInfo>();

    public void InitInfo()
    {
        // Row height is taken from the prefab, so every row is assumed to be this tall.
        CellSizeH = cellPrefab.transform.GetComponent<RectTransform>().rect.height;
        SpaceRow = 15;
        StartY = 15;
    }


    ScrollRect GetScrollRect()
    {
        // Fetches and caches the ScrollRect and both rects the first time, and adds the scroll
        // listener only once; _contentRect and _scroviewRect stay null until this runs.
        if (!scrollRect)
        {
            scrollRect = this.GetComponent<ScrollRect>();

            _scroviewRect = scrollRect.GetComponent<RectTransform>();
            _contentRect = scrollRect.content.GetComponent<RectTransform>();

            scrollRect.onValueChanged.AddListener(OnScrollRectValueChange);
        }
        return scrollRect;
    }

    void OnScrollRectValueChange(Vector2 vect)
    {
        float allY = this._contentRect.anchoredPosition.y;
        UpdateScroView(allY);
    }

    /// <summary>
    /// Returns the first cell not in use, or creates one under the content with scale 1 and adds it
    /// to the pool.
    /// </summary>
    private ScroViewCell Getcell()
    {
        ScroViewCell cell = null;
        for (int i = 0; i < cellList.Count; ++i)
        {
            if (!cellList[i].IsUse)
            {
                cell = cellList[i];
                return cell;
            }
        }
        cell = GameObject.Instantiate(cellPrefab);
        cell.Scroviewlist = this;
        cell.transform.SetParent(GetScrollRect().content.transform);
        cell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        cellList.Add(cell);
        return cell;
    }


    // 取得闲置cell
    private ScroViewCell GetCell()
    {
        for (int i = 0; i < cellList.Count; ++i)
        {
            ScroViewCell cell = cellList[i];
            if (!cell.IsUse)
            {
                return cell;
            }
        }
        ScroViewCell newCell = GameObject.Instantiate(cellPrefab);
        newCell.transform.SetParent(GetScrollRect().content.transform);
        newCell.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);

        // The new cell starts hidden, so the caller must set IsUse to show it.
        newCell.IsUse = false;
        newCell.Scroviewlist = this;
        cellList.Add(newCell);

        return newCell;
    }

    // 隐藏所有cell
    public void HideAllCell()
    {
        for (int i = 0; i < cellList.Count; ++i)
        {
            ScroViewCell cell = cellList[i];
            cell.IsUse = false;
        }
    }


    public void UpdateScroView(float y)
    {
        HideAllCell();

        // The content's y offset is how far the list has scrolled down, so the viewport covers
        // content positions from -y down to -y minus the viewport height.
        float cellTop = -y;
        float cellBottom = cellTop - _scroviewRect.rect.height;

        int listCount = __tempDataInfoList.Count;
        float allY = y;
        // Starts one row above the first row in view so a partly visible row is drawn; with StartY
        // 15, height 100 and spacing 15, y = 500 gives 485 / 115 = 4, minus 1, so row 3.
        int index = (int)((allY- StartY) / ( CellSizeH + SpaceRow))-1;

        index = Mathf.Min(index, listCount - 1);
        // After clamping, an empty list gives index 0 and the loop does not run.
        index = Mathf.Max(index, 0);

        //遍历 判断显示range
        float posX = 0;
        for (int i = index; i < listCount; ++i)
        {   
            // Row i sits at -StartY - i * (height + spacing); row 3 in the example is at -360.
            float posY =  -StartY - (CellSizeH + SpaceRow)*i;
            // Stops at the first row whose top is below the viewport bottom.
            if (posY < cellBottom)
            {
                break;
            }

            ScroViewCell cell = Getcell();
            cell.IsUse = true;
            cell.CellData = __tempDataInfoList[i];
            if (onUpdateDelegate != null)
            {
                onUpdateDelegate(cell,cell.CellData);
            }

            RectTransform trans = cell.GetComponent<RectTransform>();
            trans.anchoredPosition = new Vector2(posX, posY);
        }
    }

    // 更新显示
    public void UpdateShow(List<CellDataInfo> dataInfoList,bool isReset = true)
    {
        // The list is kept by reference, so later changes to it appear on the next redraw.
        InitData(dataInfoList);

        if (isReset)
        {
            // （左下角为0,0右上角为1,1）
            GetScrollRect().normalizedPosition = new Vector2(0, 1);
            // Either branch redraws from the current content position; only the reset branch first
            // scrolls to the top.
            OnScrollRectValueChange(Vector2.zero);
        }
        else 
        {
            OnScrollRectValueChange(Vector2.zero);
        }


    }

    // 初始化content大小
    private void InitData(List<CellDataInfo> dataInfoList)
    {
        __tempDataInfoList = dataInfoList;

        int listCount = dataInfoList.Count;
        float cellSizeH = CellSizeH;
        // Ten rows with StartY 15, height 100 and spacing 15 need 15 + 10 * 115 = 1165.
        float height = StartY + listCount * (cellSizeH + SpaceRow);

        // Content is never shorter than the viewport.
        height = Mathf.Max(height, GetScrollRect().GetComponent<RectTransform>().rect.height);

        _contentRect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        LayoutRebuilder.ForceRebuildLayoutImmediate(_contentRect);
    }




}
