/*
 * Shows the recipe list of one producer. Show(ProduceInfo) keeps the producer, sets the title and
 * builds the list; UpdateList hands the scroll view every recipe before the producer's unlock
 * index as unlocked, plus the one locked entry at that index. The scroll view calls
 * OnUpdateCellInfo to render each cell and ProduceClickEvent on clicks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CaiPuUI : MonoBehaviour,IUIManager
{
    [SerializeField]
    private Text titleText;
    [SerializeField]
    private Text destitleText;

    private ScroViewList scroViewList;
    private CaiCellInfo curdateinfo;
    private ProduceInfo curShowProduceInfo;

    public void Init()
    {
        scroViewList = transform.Find("list").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = new ScroViewList.MyUpdateCellDelegate(OnUpdateCellInfo);
        scroViewList.onClickDelegate = new ScroViewList.MyClickCellDelegate(ProduceClickEvent);
        Hide();
    }

    private void ProduceClickEvent(CellDataInfo cell,int type)
    {
        curdateinfo = (CaiCellInfo)cell;
        // A type 1 click unlocks the producer's next recipe, then the list is rebuilt with isreset
        // false; other types only record the clicked entry.
        if (type != 1)
        {
            return;
        }
        curShowProduceInfo.UnLockCaiPu();
        UpdateList(false);
    }

    private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
    {
        CaiCellInfo caiInfo = (CaiCellInfo)dataInfo;
        Text nametext = cell.transform.Find("name").GetComponent<Text>();
        Text destext = cell.transform.Find("des").GetComponent<Text>();
        Text locktext = cell.transform.Find("lock").GetComponent<Text>();

        Transform ublockcaipu = cell.transform.Find("ublockcaipu");
        Transform geticon = cell.transform.Find("geticon");

        // UnlockLvl 0 marks an unlocked recipe shown with its icon. Any other value marks the
        // locked entry, whose unlock button appears only once the producer level reaches it:
        // lockLvl 20 with producer level 25 shows the button, but producer level 15 does not.
        int lockLvl = caiInfo.UnlockLvl;
        if (lockLvl == 0)
        {
            locktext.gameObject.SetActive(false);
            ublockcaipu.gameObject.SetActive(false);
            geticon.gameObject.SetActive(true);
        } else
        {
            locktext.gameObject.SetActive(true);
            ublockcaipu.gameObject.SetActive(false);
            geticon.gameObject.SetActive(false);
            locktext.text = string.Format(LgManager.GetLgById(326),curShowProduceInfo.GetName(),lockLvl);
            int produceLvl = curShowProduceInfo.GetProduceLvl();
            if (lockLvl <= produceLvl)
            {
                ublockcaipu.gameObject.SetActive(true);
            }
        }

        nametext.text = caiInfo.GetName();
        destext.text = caiInfo.GetDes();
    }

    public void Show()
    {
        transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
    }
    public void Show(ProduceInfo produceinfo)
    {
        curShowProduceInfo = produceinfo;
        titleText.text = string.Format(LgManager.GetLgById(325), curShowProduceInfo.GetName());
        UpdateList(true);
        Show();
    }

    private void UpdateList(bool isreset)
    {
        List<CellDataInfo> listData = new List<CellDataInfo>();
        curShowProduceInfo.GetCaiPuList(listData);

        int lock_index = curShowProduceInfo.UnLockCaiPuIndex;
        int count = listData.Count;
        List<CellDataInfo> show_listData = new List<CellDataInfo>();
        for (int i = 0; i < count; i++)
        {
            CaiCellInfo info = (CaiCellInfo)listData[i];
            // Entries before the unlock index are marked unlocked; the entry at it becomes the
            // single locked one with level index times ten, and the loop stops so later recipes
            // stay hidden. With index 2, entries 0 and 1 get level 0, entry 2 gets 20 and the rest
            // are dropped; an index at or past the count shows every recipe unlocked.
            if(i == lock_index)
            {
                info.UnlockLvl =  i* 10;//按钮菜谱锁定显示
                show_listData.Add(info);
                break;
            }
            else
            {
                info.UnlockLvl = 0;//icon
                show_listData.Add(info);
            }
        }

        scroViewList.UpdateShow(show_listData,isreset);

        long addbuff = curShowProduceInfo.GetUnLockAddBuff(curShowProduceInfo.UnLockCaiPuIndex);
        destitleText.text = string.Format(LgManager.GetLgById(329),addbuff);
    }

    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        Hide();
    }
}
