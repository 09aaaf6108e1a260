/*
 * Panel listing all level targets in a scrolling list, with each cell marked finished once the
 * player's level reaches it. Init must run first: it locates the ScroViewList, initialises it and
 * registers OnUpdateCellInfo. The list calls that method to fill each cell from a TargetInfo. Show
 * fetches the current target list from GameDataManager and hands it to the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TargetUI : MonoBehaviour, IUIManager
{
    private ScroViewList scroViewList;
    public void Init()
    {
        scroViewList = transform.Find("Scroll View").GetComponent<ScroViewList>();
        scroViewList.InitInfo();
        scroViewList.onUpdateDelegate = OnUpdateCellInfo;
    }

    private void OnUpdateCellInfo(ScroViewCell cell,CellDataInfo dataInfo)
    {
        // The list is filled from GetTargetInfoList, so every data item here is cast to
        // TargetInfo.
        TargetInfo targetInfo = (TargetInfo)dataInfo;
        Text lvltext = cell.transform.Find("lvl").GetComponent<Text>();
        Text destext = cell.transform.Find("des").GetComponent<Text>();
        Text rewardtext = cell.transform.Find("reward").GetComponent<Text>();
        Transform getTran = cell.transform.Find("finishicon");
        rewardtext.text = string.Format(LgManager.GetLgById(279),targetInfo.addMoneyBuff);
        lvltext.text = targetInfo.GetTargetName();
        // Requirement lines are numbered: 1 is the money, 2 is the needsw value, and
        // ConfigTargetDes continues from 3.
        string desStr = string.Format(LgManager.GetLgById(280),1,GlobaleData.MoneySplit(targetInfo.needMoney.ToString()));
        string rstr = string.Format(LgManager.GetLgById(297),2,targetInfo.needsw);
        desStr += string.Format("\n{0}",rstr);
        ConfigTargetDes(targetInfo,ref desStr);
        destext.text = desStr;
        PersonalLvl personal = Game.GameDataManager.PersonLvl;
        if(targetInfo.level <= personal)
        {
            getTran.gameObject.SetActive(true);
        }
        else{
            getTran.gameObject.SetActive(false);
        }
    }

    private void ConfigTargetDes(TargetInfo targetinfo,ref string des)
    {
        int index = 3;
        foreach(KeyValuePair<ProduceType,int> info in targetinfo.produceList)
        {
            ProduceType type = info.Key;
            int num = info.Value;
            des += "\n";
           des += string.Format(LgManager.GetLgById(278),index,LgManager.GetProduceName(type),num);
            index++;
        }
    }

    public void Show()
    {
        this.transform.gameObject.SetActive(true);
        this.transform.SetAsLastSibling();
        UpdateList();
    }

    private void UpdateList()
    {
        Game.GameDataManager.GetTargetInfoList(out List<CellDataInfo> dataInfoList);
        scroViewList.UpdateShow(dataInfoList, true);
    }

    public void Hide()
    {
        this.transform.gameObject.SetActive(false);
    }

    public void BackClick()
    {
        scroViewList.HideAllCell();
        Hide();
    }

    
}
