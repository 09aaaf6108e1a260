/*
 * Shows the achievement list in a scrolling view and lets the player collect rewards for finished
 * entries. Init finds the child widgets, registers OnUpdateCellInfo as the list's cell filler and
 * hides the panel, so it must run before Show. Show and GetCilck both rebuild the list through
 * UpdateList, which takes the entries from the game data manager along with how many are finished.
 * Each cell's collect button routes back to GetCilck, which finds its entry through the clicked
 * button's parent cell.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChengJiuUI : MonoBehaviour,IUIManager
{
	private Text titleText;
	private Text numText;
	private ScroViewList scroViewList;
	private ChengJiuInfo curdateinfo;
    public ChengJiuUI()
	{

	}
	public void Init()
	{
		titleText=transform.Find ("title").GetComponent<Text> ();
		numText=transform.Find ("num").GetComponent<Text> ();
		scroViewList=transform.Find ("list").GetComponent<ScroViewList> ();
		scroViewList.InitInfo ();
		scroViewList.onUpdateDelegate = new ScroViewList.MyUpdateCellDelegate (OnUpdateCellInfo);
		Hide ();
	}
	private void OnUpdateCellInfo(ScroViewCell cell, CellDataInfo dataInfo)
	{
		ChengJiuInfo update_info = (ChengJiuInfo)dataInfo;
		Text nameText=cell.transform.Find("name").GetComponent<Text>();
        Text text1 = cell.transform.Find("text1").GetComponent<Text>();
		Text text2=cell.transform.Find("text2").GetComponent<Text>();
		GameObject finish=cell.transform.Find ("finish").gameObject;
		finish.SetActive (update_info.IsFinish);
		Button getBtn = cell.transform.Find("get").GetComponent<Button>();
        // Cells are reused, so the handler is removed before it is added again; without this each
        // refresh would stack another GetCilck call on the same button.
        getBtn.onClick.RemoveListener(GetCilck);
        getBtn.onClick.AddListener(GetCilck);
		// The collect button appears only for finished entries whose reward has not yet been
		// taken.
		if (update_info.IsFinish && !update_info.IsGet)
		{
			getBtn.gameObject.SetActive (true);
		}
		else
		{
			getBtn.gameObject.SetActive (false);
		}
		string wu_format = LgManager.GetLgById (46);
		string name = update_info.GetName ();
		nameText.text =name;
		string key1 = string.Format (wu_format,LgManager.GetLgById(145),update_info.GetDes());
		// These defaults are what the progress line shows if GetCurValue leaves them unchanged.
		long cur_value = 0;
		long _max_value = 100;
		update_info.GetCurValue (ref cur_value, ref _max_value);
		string value_ = string.Format ("{0}/{1}",cur_value,_max_value);
		string key2 = string.Format (wu_format,LgManager.GetLgById(150),value_);
		string key = string.Format ("{0}\n{1}",key1,key2);
		text1.text = key;
		text2.text = string.Format (LgManager.GetLgById(293),update_info.GetRewardStr());
    }
	public void GetCilck()
	{
        GameObject obj = EventSystem.current.currentSelectedGameObject;
        // The clicked button must be a direct child of the cell, because the entry is read from
        // its parent's ScroViewCell.
        ScroViewCell cell = obj.transform.parent.GetComponent<ScroViewCell>();
        curdateinfo = (ChengJiuInfo)cell.CellData;
        // Rechecks the state, so a click on an entry that is unfinished or already collected does
        // nothing.
        if (null == curdateinfo || !curdateinfo.IsFinish || curdateinfo.IsGet)
        {
            Debug.Log("error chengjiu info");
            return;
        }
		string info_key = string.Format (LgManager.GetLgById(292),curdateinfo.GetName());
		Game.Instance.LogTextUI.Show (info_key,LogType.LogType_good);
        curdateinfo.GetReward();
        UpdateList(false);
    }
	public void Show()
	{
		UpdateList (true);
		transform.gameObject.SetActive (true);
		transform.SetAsLastSibling ();

	}
	private void UpdateList(bool isreset)
	{
		List<CellDataInfo> alllist = new List<CellDataInfo> ();
		int finishCount=Game.GameDataManager.GetChengJiuList (alllist);
		scroViewList.UpdateShow (alllist,isreset);
		titleText.text = LgManager.GetLgById (147);
		// Example: 3 finished entries out of 10 gives the label followed by ":3/10".
		numText.text =string.Format ("{0}:{1}/{2}",LgManager.GetLgById(148), finishCount, alllist.Count);
	}
	public void Hide()
	{
		transform.gameObject.SetActive (false);
	}

    public void BackClick()
    {
		scroViewList.HideAllCell ();
		Hide ();
    }
}
