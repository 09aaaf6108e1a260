/*
 * Runs a dice bet: the player picks a face from six toggles, enters a stake and rolls. BtnClick
 * checks the stake against the player's money and MinMoney, then BeginRandom fixes the final face
 * and the roll length in advance and switches to the rolling state. Update animates random faces
 * frame by frame and, on the last step, shows the preset face and pays four times the stake on a
 * match or deducts the stake otherwise. SetDuBoState keeps the blocking overlay and the buttons in
 * step with each phase.
 */
using UnityEngine;

using BigInteger2;
using UnityEngine.UI;
public class DuBoUI : MonoBehaviour,IUIManager
{
    [SerializeField]
    private Text titletext;
    [SerializeField]
    private Text destext;

    [SerializeField]
    private Text moneyText;

    [SerializeField]
    private InputField inputfield;
    [SerializeField]
    private Button cancleBtn;
    [SerializeField]
    private Button beginBtn;

    [SerializeField]
    private Text pointText;
    [SerializeField]
    private Text resText;

    [SerializeField]
    private Transform blackNode;

    [SerializeField]
    private ToggleGroup togglegroup;
    private DuBoState playstate;

    /// <summary>
    /// Face shown on the previous animation step, used to avoid showing the same face twice in a
    /// row.
    /// </summary>
    private int curpoint;

    private float curStep;

    private int randomPoint = 1;
    /// <summary>
    /// Remaining animation steps; BeginRandom sets it and Update counts it down to zero.
    /// </summary>
    private int randomSize = 10;
    private float stepTime = 0.1f;
    public DuBoUI()
    {

    }
    public  void Init()
    {
        inputfield.text = MinMoney().ToString();
        SetSelPoint(1);
        Hide();
    }

    private void SetDuBoState(DuBoState state)
    {
        playstate = state;
        if (state == DuBoState.DuBoState_ready)
        {
            blackNode.gameObject.SetActive(false);
            cancleBtn.interactable = true;
            beginBtn.interactable = true;
            // Only the ready state clears the last roll; the end state keeps the face and result
            // text visible.
            pointText.text = string.Empty;
            resText.text = string.Empty;

            curpoint = 0;
            curStep = 0;
        }
        else if (state == DuBoState.DuBoState_ing)
        {
            blackNode.gameObject.SetActive(true);
            cancleBtn.interactable = false;
            beginBtn.interactable = false;
            resText.text = string.Empty;
        }
        else
        {
            blackNode.gameObject.SetActive(false);
            cancleBtn.interactable = true;
            beginBtn.interactable = true;
        }
    }
    public void UpdateMoney()
    {
		string wu_format = LgManager.GetLgById (46);
		moneyText.text = string.Format (wu_format,LgManager.GetLgById(19), Game.GameDataManager.GetPersionMoneyStr ());
    }

    /// <summary>
    /// Returns the first toggle that is on, or 0 when none is; 0 never equals a rolled face, so it
    /// counts as a loss.
    /// </summary>
    private int GetSetPoint()
    {
        int sel_point = 0;
        for (int i = 0; i<6; ++i)
        {
            Toggle _sel_toggle = togglegroup.transform.Find((i + 1).ToString()).GetComponent<Toggle>();
            if (_sel_toggle.isOn)
            {
                sel_point = i + 1;
                break;
            }
        }
        return sel_point;
    }
    public void SetSelPoint(int index)
    {
        for (int i = 0; i < 6; ++i)
        {
            Toggle _sel_toggle = togglegroup.transform.Find((i + 1).ToString()).GetComponent<Toggle>();
            _sel_toggle.isOn = (i + 1== index);
        }
    }
	public void Show()
	{
		transform.gameObject.SetActive (true);
		transform.SetAsLastSibling ();
		UpdateMoney ();
        SetDuBoState(DuBoState.DuBoState_ready);
    }
    private long GetInputMoney()
    {
        if(inputfield.text == string.Empty)
        {
            return 0;
        }
        long inputmoney = long.Parse(inputfield.text);
        return inputmoney; 
    }

    private void BeginRandom()
    {
        int set_point = GetSetPoint();
        Random.InitState((int)System.DateTime.Now.Ticks);
        // Range with int arguments excludes the upper bound, so the face is 1 to 6 and the step
        // count is 40 to 54.
        randomPoint = Random.Range(1, 7);
        randomSize = Random.Range(40, 55); //0.1*40=4
        SetDuBoState(DuBoState.DuBoState_ing);
    }

    public void Update()
    {
        if (playstate == DuBoState.DuBoState_ing)
        {
            // The counter advances a fixed amount per frame rather than by elapsed time, so a step
            // lasts about five frames and a 40-step roll about 200 frames.
            curStep += 0.02f;
            if (0 < randomSize && stepTime <= curStep)
            {
                curStep = 0;
                randomSize--;
                int randompoint  = Random.Range(1, 7); 
                // One reroll on a repeat makes a repeated face less likely but not impossible; the
                // last step is skipped because its face is replaced anyway.
                if(curpoint == randompoint && randomSize != 0)
                {
                    randompoint = Random.Range(1, 7);
                }
                //最后一个骰子
                if (randomSize <= 0)
                {
                    randompoint = randomPoint;
                    SetDuBoState(DuBoState.DuBoState_end);
                    long inputmoney = GetInputMoney(); 
                    // The chosen face is read again when the roll ends, so the toggle state at
                    // that moment decides the outcome.
                    if (randomPoint == GetSetPoint())
                    {
                        //胜利，money*4
                        int _si = 4;
                        string _m = string.Format("{0} X {1}", LgManager.GetMoneyStr(inputmoney),_si);
                        resText.text =string.Format(LgManager.GetLgById(263),_m);
                        Game.GameDataManager.AddMoney((BigInteger)(inputmoney * _si));
                        UpdateMoney();
                    }
                    else
                    {
                        resText.text = string.Format(LgManager.GetLgById(264), LgManager.GetMoneyStr(inputmoney));
                        Game.GameDataManager.DeductMoney((BigInteger)inputmoney);
                        UpdateMoney();
                    }

                }
                curpoint = randompoint;
                pointText.text = string.Format(LgManager.GetLgById(262), randompoint);
            }
        }
    }
    public void BtnClick(int type)
    {
        // Type 0 starts a roll; any other value closes the panel and saves the achievement data.
        if (type == 0)
        {
            if(inputfield.text == string.Empty)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(261), LogType.LogType_error);
                return;
            }
            long inputmoney = GetInputMoney(); 
            BigInteger personMoney = Game.GameDataManager.GetPersionMoney();
            if (personMoney < inputmoney)
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(69), LogType.LogType_error);
            }
            else if (inputmoney < MinMoney())
            {
                Game.Instance.LogTextUI.Show(LgManager.GetLgById(261), LogType.LogType_error);
            }
            else
            {
                BeginRandom();
            }
        }else
        {
            Hide();
            Game.GameDataManager.ChengJiuM.Save();
        }
    }
    public void Hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void RandomMoney()
    {
        double money = double.Parse(Game.GameDataManager.GetPersionMoney().ToString());
        float per = Random.Range(0.05f, 0.1f); //百分5到10
        long res = (long)(money * per);
        // Integer division rounds down to a multiple of 100; with 1,000,000 owned and a share of
        // 0.07345, 73450 becomes 73400.
        res = (res / 100) * 100;
        // Stakes below MinMoney are raised to it, so the suggestion can exceed what a player with
        // little money owns; BtnClick then rejects it.
        res = (long)Mathf.Max(MinMoney(), res);
        //最多也不超过1000万
        res = (long)Mathf.Min(10000000f, res);
        inputfield.text = res.ToString();
    }
    public int MinMoney()
    {
        return 10000;
    }
}
