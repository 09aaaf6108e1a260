/*
 * Keeps one player's progress: a PersonalInfo record, one ProduceInfo per ProduceType, a table of
 * ten level-up targets, and the event and achievement managers. Each UpdateEvent tick advances the
 * open producers, tries one level-up against targetInfoList, then counts down the two timers; the
 * jiuhui timer grants shengwang when it runs out. NewGame or OpenFile must run before any method
 * that indexes targetInfoList, because Reset and a new instance leave that list empty. SaveFile
 * writes the state as XML with an MD5 tail, encrypts it with DES and reorders the characters.
 * OpenFile undoes these steps, checks the hash, restores the fields and then replays the offline
 * time through Game.Instance.UpdateEvent.
 */
using BigInteger2;
using LitJson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;
using System.Security.Cryptography;

/// <summary>
/// Value holder: the constructor only copies its three arguments into the fields.
/// </summary>
public struct CaiStructinfo
{
    public CaiType type;
    public string name;
    public string des;
    public CaiStructinfo(CaiType _type, string _name, string _des)
    {
        type = _type;
        name = _name;
        des = _des;
    }
}

//游戏数据完成记录
public class GameDataManager : MonoBehaviour, IGameManager
{
    /// <summary>
    /// Counter behind GeneralJobNum. It is not saved or reset, so numbering restarts from 1 only
    /// when a new instance is created.
    /// </summary>
    private int peoplejobNum = 0;

    //建筑信息列表
    private List<TargetInfo> targetInfoList = new List<TargetInfo>();
    //生产采矿记录
    private List<ProduceInfo> produceInfoList = new List<ProduceInfo>();

    //个人信息记录
    private PersonalInfo persioninfo = new PersonalInfo();

    //游戏事件管理
    private GameEventManager gameEventM = new GameEventManager();

    //成就统计
    private ChengJiuManager chengjiuM = new ChengJiuManager();

    public GameDataManager()
    {
    }

    public void InitInfo()
    {

    }

    /// <summary>
    /// Pre-increments the counter, so the first call returns 1, the second 2, and so on.
    /// </summary>
    public int GeneralJobNum()
    {
        peoplejobNum++;
        return peoplejobNum;
    }

    public GameEventManager GameEventM 
    {
        get { return gameEventM; }
    }

    //成就
    public ChengJiuManager ChengJiuM {
        get { return chengjiuM; }
    }

    //是否可以签到
    public bool IsCanSignIn()
    {
        // Whole days since DateTime.MinValue, taken from network time and not the device clock.
        // Signing in is allowed whenever this day number differs from the stored one, so any other
        // day passes, including an earlier one.
        int day = (Game.Instance.NetWorkTime.GetCurrentTime() - DateTime.MinValue).Days;
        if (day == persioninfo.signinday)
        {
            return false;
        }
        return true;
    }
    //签到日期
    public int GetSignIn()
    {
        return persioninfo.signinday;
    }
    //设置存档中的签到记录
    public void SetSignInDay(bool b)
    {
        // True stores today's day number, which blocks further sign-ins until the day number
        // changes. False stores 0, a day number that the current time never has, so signing in is
        // allowed again.
        if (b)
        {
            int curday = (Game.Instance.NetWorkTime.GetCurrentTime() - DateTime.MinValue).Days;
            persioninfo.signinday = curday;
        }
        else
        {
            persioninfo.signinday = 0;
        }
    }

    /// <summary>
    /// OffLineProfit and OffLineTime are filled by HandleOffLineTimeEvent. Both are 0 when offline
    /// play earned nothing.
    /// </summary>
    public BigInteger OffLineProfit { get; set; }

    public int OffLineTime { get; set; }

    /// <summary>
    /// Set from the loaded gj flag in OpenFile. It keeps that value after HandleOffLineTimeEvent
    /// clears persioninfo.isadsgj.
    /// </summary>
    public bool IsAdsGuaJi_Temp { get; set; }

    //获取玩家名字
    public string PersonalName
    {
        get { return persioninfo.name; }
        set { persioninfo.name = value; }
    }

    //编辑名字
    public void EditPersonName(string newname)
    {
        PersonalName = newname;
    }

    public string GetPersonName2()
    {
        return GetPersonName2(PersonalName);
    }

    /// <summary>
    /// Returns the name unchanged. SaveFileHeader escapes this value before it is written as an XML
    /// attribute.
    /// </summary>
    public string GetPersonName2(string name)
    {
        return name;
    }

    public int GetShowShengWang()
    {
       return persioninfo.GetShowSw();
    }

    public void AddShengWang(int v)
    {
        // Every shengwang change goes through here so the displayed info is refreshed. NewGame
        // calls it with 0 only to trigger that refresh.
        persioninfo.myshengwang += v;
        Game.Instance.UpdatePersonShowInfo();
    }

    //玩家金钱显示
    public string GetPersionMoneyStr()
    {
        // The BigInteger is turned into its decimal string, and MoneySplit then formats that
        // string for display.
        return GlobaleData.MoneySplit(persioninfo.money.ToString());
    }

    //玩家金钱数目
    public BigInteger GetPersionMoney()
    {
        return persioninfo.money;
    }

    //加速时间剩余
    public int GetDoubleJiaSuTime()
    {
        float jiasu = persioninfo.doubleJaiSu;
        // Truncates toward zero, so 59.9 seconds left shows as 59.
        return (int)jiasu;
    }
    void UpdateDoubleJiaSuTime(float dt)
    {
        // Nothing happens while the timer is effectively zero. Otherwise dt is subtracted and the
        // result is clamped at 0 so it never goes negative.
        if (persioninfo.doubleJaiSu < 0.001f) { return; }
        persioninfo.doubleJaiSu -= dt;
        persioninfo.doubleJaiSu = Mathf.Max(persioninfo.doubleJaiSu, 0f);
    }
    public int GetLastTimeJiuSW()
    {
        return persioninfo.lastTimeJiuHuisw;
    }
    //上次结算的时候奖励声望值
    public void SetLastTimeJiuSW(int v)
    {
        persioninfo.lastTimeJiuHuisw = v;
    }

    public int GetJiuHuiTime()
    {
        float jiuh = persioninfo.jiuhuiTime;
        return (int)jiuh;
    }
    void UpdateJiuHuiTime(float dt)
    {
        // Same countdown as the speed-up timer. The reward below fires on the tick that brings the
        // time to about zero; after the clamp to 0, the early return stops it from firing again on
        // later ticks.
        if (persioninfo.jiuhuiTime < 0.001f) { return; }
        persioninfo.jiuhuiTime -= dt;
        persioninfo.jiuhuiTime = Mathf.Max(persioninfo.jiuhuiTime, 0f);
        if (persioninfo.jiuhuiTime <= 0.001f)
        {
            //九灰空情事件
            int addsw = GetJiuHuiAddSw();
            // The reward is remembered before it is added, so the UI can show what the last expiry
            // paid.
            SetLastTimeJiuSW(addsw);
            AddShengWang(addsw);
        }
    }

    public int GetJiuHuiAddSw()
    {
        // Levels past the table are clamped to the last entry. An empty targetInfoList makes the
        // index -1 and throws.
        int lvl = (int)PersonLvl;
        int maxlvl = targetInfoList.Count;
        lvl = Mathf.Min(maxlvl - 1, lvl);
        int prev_sw = 0;
        // The reward is based on the needsw gap between this table entry and the previous one. At
        // level 2 the gap is 300 - 50 = 250, and a rate r gives (int)(250 * r). At level 0 the gap
        // is needsw 10, so any rate below 1 ends at the floor of 10.
        if (0 < lvl)
        {
            prev_sw = targetInfoList[lvl - 1].needsw;
        }
        int cur_sw = targetInfoList[lvl].needsw;
        float sw = (cur_sw - prev_sw);
        // The rate comes from GlobaleData.LinearFunc over the level range 0..maxlvl, with endpoint
        // values 0.28 and 0.09. It is intended to shrink as the level rises.
        float rate = GlobaleData.LinearFunc(0, maxlvl, 0.28f, 0.09f, lvl);
        int addsw = (int)(sw * rate);
        addsw = Mathf.Max(10, addsw);
        return addsw;
    }

    public int GetJiuHuiNeedTime()
    {
        int lvl = (int)PersonLvl;
        // The duration grows with level. Level 0 gives 3600 * 0.3 = 1080 seconds, and level 2
        // gives 3600 * 0.5 = 1800 seconds. BeginJiuHuiEvent scales this by its rate.
        float v = 3600f * (lvl * 0.1f + 0.3f);
        return (int)v;
    }

    public BigInteger GetJiuHuiCost()
    {
        int lvl = (int)PersonLvl;
        int maxlvl = targetInfoList.Count;
        lvl = Mathf.Min(maxlvl - 1, lvl);
        // The divisor grows by 2 per level (15 at level 0). The money requirement of the current
        // table entry is divided by it and rounded down to a multiple of 100. At level 2, 2500000
        // / 19 = 131578, then / 100 * 100 gives 131500.
        int v = 15 + lvl * 2;
        BigInteger cost = targetInfoList[lvl].needMoney / v / 100 * 100;
        return cost;
    }

    public float GetSWAddProfitRate()
    {
        return GetSWAddProfitRate(GetShowShengWang());
    }

    public float GetSWAddProfitRate(int sw)
    {
        // Breakpoint pairs of (shengwang, value), from 0 up to 2000 times the limit in
        // GlobaleData.GetSWLimit. GlobaleData.GetResultByFunc maps sw onto this table. The list is
        // rebuilt on every call.
        int limitv = GlobaleData.GetSWLimit();
        List<Vector2> paravs = new List<Vector2>();
        paravs.Add(new Vector2(0, 0));
        paravs.Add(new Vector2(100, 1));
        paravs.Add(new Vector2(1000, 12));
        paravs.Add(new Vector2(5000, 35));
        paravs.Add(new Vector2(15000, 70));
        paravs.Add(new Vector2(limitv, 180));
        paravs.Add(new Vector2(limitv * 2, 350));
        paravs.Add(new Vector2(limitv * 3, 600));
        paravs.Add(new Vector2(limitv * 4, 650));
        paravs.Add(new Vector2(limitv * 5, 700));
        paravs.Add(new Vector2(limitv * 6, 750));
        paravs.Add(new Vector2(limitv * 7, 800));
        paravs.Add(new Vector2(limitv * 8, 840));
        paravs.Add(new Vector2(limitv * 9, 900));
        paravs.Add(new Vector2(limitv * 10, 920));
        paravs.Add(new Vector2(limitv * 100, 1000));
        paravs.Add(new Vector2(limitv * 1000, 1111));
        paravs.Add(new Vector2(limitv * 2000, 2111));
        float result = GlobaleData.GetResultByFunc(paravs, sw);
        return result;
    }

    //九灰空
    public void BeginJiuHuiEvent(float rate)
    {
        int time = GetJiuHuiNeedTime();
        time = (int)(time * rate);
        // Assigning, not adding, restarts any countdown already running. The expiry reward is paid
        // by UpdateJiuHuiTime.
        persioninfo.jiuhuiTime = time;
    }

    public void DoubleJiaSuTimeEvent()
    {
        int time = 3600;//3600秒
        AddDoubleJiaSuTimeEvent(time);
    }

    //限制加速时间上限
    public void LimitJiaSuTime()
    {
        // 18000 seconds (five hours) is the cap. It is applied after each addition and after
        // loading, so stacked grants of 3600 seconds stop growing at the sixth.
        int maxtime = 5 * 3600;
        persioninfo.doubleJaiSu = Mathf.Min(maxtime, persioninfo.doubleJaiSu);
    }

    public void AddDoubleJiaSuTimeEvent(int time)
    {
        persioninfo.doubleJaiSu += time;
        LimitJiaSuTime();
    }

    //转生加成
    public int GetZhuanShiBuffRate()
    {
        // Only unlocked states add their bonus: state 0 adds buff index 3 (10), state 1 adds index
        // 4 (22), state 2 adds index 5 (60). All three unlocked give 92.
        int z0 = GetZhunshiState(0);
        int z1 = GetZhunshiState(1);
        int z2 = GetZhunshiState(2);
        int result = 0;
        if (0 < z0) { result += GetZhuanShiBuff(3); }
        if (0 < z1) { result += GetZhuanShiBuff(4); }
        if (0 < z2) { result += GetZhuanShiBuff(5); }
        return result;
    }

    //转生消耗
    public int GetZhuanShiCost(int index)
    {
        // The index must be 0 to 5, or the array access throws IndexOutOfRangeException.
        int[] buff = new int[] { 10, 40, 70, 300, 500, 1000 };
        return buff[index];
    }

    //转生buff
    public int GetZhuanShiBuff(int index)
    {
        int[] buff = new int[]{ 1, 6, 15, 10, 22, 60 };
        return buff[index];
    }

    public int GetZhunshiState(int index)
    {
        // Only indices 0 to 2 map to a saved flag, and any other index reads as 0. SetZhunshiState
        // likewise ignores any other index.
        if(index == 0)
        {
            return persioninfo.zs0;
        }
        if (index == 1)
        {
            return persioninfo.zs1;
        }
        if (index == 2)
        {
            return persioninfo.zs2;
        }
        return 0;
    }

    public bool IsAdsGuaJi()
    {
        return persioninfo.isadsgj == 1;
    }

    public void SetIsAdsGuaJi(bool b)
    {
        persioninfo.isadsgj = b ? 1 : 0;
    }

    public void SetZhunshiState(int index)
    {
        if (index == 0)
        {
            persioninfo.zs0 = 1;
        }
        if (index == 1)
        {
            persioninfo.zs1 = 1;
        }
        if (index == 2)
        {
            persioninfo.zs2 = 1;
        }
    }

    public string GetKey(int index)
    {
        return ChengJiuM.GetKeyStr(index);
    }

    public int GetShowZhunshiNum()
    {
        return persioninfo.GetShowZS();
    }

    public void AddZhunShi(int v)
    {
        persioninfo.myzhuanshi += v;
    }

    public void AddMoney(BigInteger addvalue)
    {
        persioninfo.money += addvalue;
    }

    public BigInteger MoneyAddRate(int rate)
    {
        // Adds money times rate, so the balance becomes (rate + 1) times what it was. For example,
        // 20000 with rate 2 adds 40000 and leaves 60000. The added amount is returned so the
        // level-up event can show it.
        BigInteger n = persioninfo.money * rate;
        persioninfo.money += n;
        return n;
    }

    public bool DeductMoney(BigInteger value)
    {
        // On insufficient funds nothing changes and false is returned. The UI is refreshed only
        // after a successful deduction.
        if (persioninfo.money < value)
        {
            return false;
        }
        persioninfo.money -= value;
        Game.Instance.UpdatePersonShowInfo();
        return true;
    }

    public bool DeductMoney2(BigInteger value)
    {
        // Unlike DeductMoney, a shortfall empties the balance to 0 and still returns false,
        // without refreshing the UI.
        if (persioninfo.money < value)
        {
            persioninfo.money = 0;
            return false;
        }
        persioninfo.money -= value;
        Game.Instance.UpdatePersonShowInfo();
        return true;
    }

    //判断是否有钱
    public bool IsEnoughMoney(BigInteger value)
    {
        return value <= persioninfo.money;
    }

    public bool IsGetCar(int index)
    {
        // carinfo holds one character per car: '0' means not owned and any other character means
        // owned. Indexes past the end are clamped to the last character. An empty string or a
        // negative index throws.
        int maxv = persioninfo.carinfo.Length;
        index = Mathf.Min(index, maxv - 1);
        if (persioninfo.carinfo[index] != '0')
        {
            return true;
        }
        return false;
    }

    public void SetGetCar(int index)
    {
        int maxv = persioninfo.carinfo.Length;
        index = Mathf.Min(index, maxv - 1);
        // Strings are immutable, so the flag is changed through a StringBuilder copy that is then
        // stored back. The clamp means an index past the end marks the last car.
        StringBuilder builder = new StringBuilder(persioninfo.carinfo);
        builder[index] = '1';
        persioninfo.carinfo = builder.ToString();
    }

    public int GetTotalCarSize()
    {
        int maxv = persioninfo.carinfo.Length;
        int totalv = 0;
        for (int i = 0; i < maxv; i++)
        {
            // Counts every character that is not '0', whatever that character is.
            if (persioninfo.carinfo[i] != '0') { totalv++; }
        }
        return totalv;
    }

    public bool IsGetShaTan(int index)
    {
        // Same flag-string scheme as carinfo, with the same clamping and the same exceptions on an
        // empty string or negative index.
        int maxv = persioninfo.shataninfo.Length;
        index = Mathf.Min(index, maxv - 1);
        if (persioninfo.shataninfo[index] != '0')
        {
            return true;
        }
        return false;
    }

    public void SetGetShaTan(int index)
    {
        int maxv = persioninfo.shataninfo.Length;
        index = Mathf.Min(index, maxv - 1);
        StringBuilder builder = new StringBuilder(persioninfo.shataninfo);
        builder[index] = '1';
        persioninfo.shataninfo = builder.ToString();
    }

    public int GetTotalShaTanSize()
    {
        int maxv = persioninfo.shataninfo.Length;
        int totalv = 0;
        for (int i = 0; i < maxv; i++)
        {
            if (persioninfo.shataninfo[i] != '0') { totalv++; }
        }
        return totalv;
    }

    public void SWJiangChange(int d)
    {
        string logtest = string.Empty;
        // Only negative changes use the error style and text 174. A change of 0 is shown with the
        // positive text. In both cases the amount is added afterwards.
        if (d < 0)
        {
            logtest = string.Format(LgManager.GetLgById((int)LgType.LgType_174), d);
            Game.Instance.LogTextUI.Show(logtest, LogType.LogType_error);
        }
        else
        {
            logtest = string.Format(LgManager.GetLgById((int)LgType.LgType_134), d);
            Game.Instance.LogTextUI.Show(logtest, LogType.LogType_good);
        }
        Game.GameDataManager.AddShengWang(d);
    }

    //个人等级
    public PersonalLvl PersonLvl
    {
        get { return persioninfo.personalLvl; }
        // The setter is private, so the level changes only through PersonUpLvl, NewGame and
        // OpenFile.
        private set { persioninfo.personalLvl = value; }
    }

    public void PersonUpLvl()
    {
        PersonLvl = PersonLvl + 1;
        Game.Instance.UpdatePersonShowInfo();
    }


    //清空游戏数据
    public void Reset()
    {
        // Clears the lists and both managers but leaves persioninfo untouched. targetInfoList
        // stays empty until NewGame or OpenFile rebuilds it.
        produceInfoList.Clear();
        targetInfoList.Clear();
        GameEventM.RemoveAllEvent();
        ChengJiuM.Reset();
    }

    public string GetPersonLvlStr()
    {
        int enumv = (int)persioninfo.personalLvl;
        return string.Format("{0}", LgManager.GetPersonalLvlStr(enumv));
    }

    public ProduceInfo GetProduceInfo(ProduceType type)
    {
        // Linear search that returns the first entry of the given type, or null when none exists.
        for (int i = 0; i < produceInfoList.Count; i++)
        {
            if (type == produceInfoList[i].GetProduceType())
            {
                return produceInfoList[i];
            }
        }
        return null;
    }

    public int GetChengJiuList(List<CellDataInfo> infoList)
    {
        return ChengJiuM.GetChengJiuList(infoList);
    }

    //获取招聘的人信息
    public void GetZhaoPingList(out List<CellDataInfo> infoList)
    {
        // Always hands back a new empty list.
        infoList = new List<CellDataInfo>();
    }

    //生成一个新的游戏记录
    public void NewGame(string inputName)
    {
        // Order matters: persioninfo.ResetInfo runs before the starting money, level and name are
        // set, so those values are not overwritten.
        IsGuaJiData = false;
        OffLineTime = 0;
        GameEventM.InitInfo();
        ChengJiuM.InitInfo();
        persioninfo.ResetInfo();
        persioninfo.money = new BigInteger("88888",10);
        PersonLvl = PersonalLvl.PersonalLvl_0;

        persioninfo.name = "不倒闭大";
     
        persioninfo.ResetZiChanInfo();
        AddShengWang(0);
        AddZhunShi(4);

        // Appends one producer per type, each at use level 1. The list is not cleared here, so
        // Reset must come first if producers already exist; otherwise GetProduceInfo keeps finding
        // the older entries.
        for (ProduceType i = ProduceType.ProduceType_0; i < ProduceType.ProduceType_Count; i++)
        {
            ProduceInfo tempv = new ProduceInfo(i);
            tempv.SetUseProLvl(1);
            produceInfoList.Add(tempv);
        }

        InitTargetInfoList();
    }

    //获取建筑
    public void GetTargetInfoList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        foreach (var item in targetInfoList)
        {
            list.Add(item);
        }
    }

    //个人升级指标
    public TargetInfo GetTargetInfo(int lvl)
    {
        // Out-of-range levels return the last target. An empty table throws.
        int maxv = targetInfoList.Count;
        lvl = Math.Min(maxv - 1, lvl);
        TargetInfo info = targetInfoList[lvl];
        return info;
    }

    //检查个人信息升级
    public bool CheckPersonalUpGrade()
    {
        // Entry lvl of targetInfoList holds the requirements for reaching level lvl + 1; entry 0
        // targets PersonalLvl_1. With ten entries, level 10 and above return false.
        int lvl = (int)PersonLvl;
        int listv = targetInfoList.Count;
        //已达到最大限制等级
        if(listv <= lvl) { return false; }
        TargetInfo temp = targetInfoList[lvl];
        if(GetPersionMoney() < temp.needMoney) { return false;}
        if(GetShowShengWang() < temp.needsw) { return false; }
        // Every listed producer must exist and have reached the required level. A missing producer
        // counts as not met.
        foreach (var item in temp.produceList)
        {
            ProduceType produce = item.Key;
            int needlevel = item.Value;
            ProduceInfo tempv = GetProduceInfo(produce);
            if (tempv == null || tempv.GetProduceLvl() < needlevel)
            {
                return false;
            }
        }
        // Money is not deducted. Instead the level rises and the balance is multiplied by
        // addMoneyBuff + 1. At most one level is gained per call, and UpdateEvent calls this once
        // per tick.
        PersonUpLvl();  
        BigInteger n = MoneyAddRate(temp.addMoneyBuff);
        Debug.Log("升级啦");
        GameEventM.AddGameEvent(new GameUpgradeTips(temp.level,n));
        return true;
    }

    //初始建筑信息
    private void InitTargetInfoList()
    {
        // Clearing first keeps repeated calls, from NewGame and from each OpenFile, from stacking
        // duplicate levels. Each entry's needsw and needMoney must rise with level, because
        // GetJiuHuiAddSw reads the gap between neighbouring entries.
        targetInfoList.Clear();

        TargetInfo temp = new TargetInfo();
        temp.level = PersonalLvl.PersonalLvl_1;
        temp.needMoney = new BigInteger("20000", 10);
        temp.produceList.Add(ProduceType.ProduceType_0, 2);
        temp.produceList.Add(ProduceType.ProduceType_1, 2);
        temp.produceList.Add(ProduceType.ProduceType_2, 2);
        temp.needsw = 10;
        temp.addMoneyBuff = 2;
        targetInfoList.Add(temp);

        TargetInfo temp2 = new TargetInfo();
        temp2.level = PersonalLvl.PersonalLvl_2;
        temp2.needMoney = new BigInteger("100000", 10);
        temp2.produceList.Add(ProduceType.ProduceType_1, 15);
        temp2.produceList.Add(ProduceType.ProduceType_2, 15);
        temp2.produceList.Add(ProduceType.ProduceType_3, 15);
        temp2.produceList.Add(ProduceType.ProduceType_4, 15);
        temp2.needsw = 50;
        temp2.addMoneyBuff = 2;
        targetInfoList.Add(temp2);

        TargetInfo temp3 = new TargetInfo();
        temp3.level = PersonalLvl.PersonalLvl_3;
        temp3.needMoney = new BigInteger("2500000", 10);
        temp3.produceList.Add(ProduceType.ProduceType_2, 25);
        temp3.produceList.Add(ProduceType.ProduceType_4, 25);
        temp3.produceList.Add(ProduceType.ProduceType_6, 25);
        temp3.needsw = 300;
        temp3.addMoneyBuff = 2;
        targetInfoList.Add(temp3);

        TargetInfo temp4 = new TargetInfo();
        temp4.level = PersonalLvl.PersonalLvl_4;
        temp4.needMoney = new BigInteger("35000000", 10);
        temp4.produceList.Add(ProduceType.ProduceType_2, 35);
        temp4.produceList.Add(ProduceType.ProduceType_3, 35);
        temp4.produceList.Add(ProduceType.ProduceType_4, 35);
        temp4.produceList.Add(ProduceType.ProduceType_5, 35);
        temp4.needsw = 800;
        temp4.addMoneyBuff = 2;
        targetInfoList.Add(temp4);

        TargetInfo temp5 = new TargetInfo();
        temp5.level = PersonalLvl.PersonalLvl_5;
        temp5.needMoney = new BigInteger("880000000", 10);
        temp5.produceList.Add(ProduceType.ProduceType_3, 45);
        temp5.produceList.Add(ProduceType.ProduceType_4, 45);
        temp5.produceList.Add(ProduceType.ProduceType_5, 45);
        temp5.produceList.Add(ProduceType.ProduceType_6, 45);
        temp5.needsw = 1500;
        temp5.addMoneyBuff = 3;
        targetInfoList.Add(temp5);

        TargetInfo temp6 = new TargetInfo();
        temp6.level = PersonalLvl.PersonalLvl_6;
        temp6.needMoney = new BigInteger("88800000000", 10);
        temp6.produceList.Add(ProduceType.ProduceType_4, 55);
        temp6.produceList.Add(ProduceType.ProduceType_5, 55);
        temp6.produceList.Add(ProduceType.ProduceType_6, 55);
        temp6.produceList.Add(ProduceType.ProduceType_7, 55);
        temp6.needsw = 2500;
        temp6.addMoneyBuff = 4;
        targetInfoList.Add(temp6);

        TargetInfo temp7 = new TargetInfo();
        temp7.level = PersonalLvl.PersonalLvl_7;
        temp7.needMoney = new BigInteger("888800000000", 10);
        temp7.produceList.Add(ProduceType.ProduceType_4, 65);
        temp7.produceList.Add(ProduceType.ProduceType_5, 65);
        temp7.produceList.Add(ProduceType.ProduceType_6, 65);
        temp7.produceList.Add(ProduceType.ProduceType_7, 65);
        temp7.needsw = 4000;
        temp7.addMoneyBuff = 8;
        targetInfoList.Add(temp7);

        TargetInfo temp8 = new TargetInfo();
        temp8.level = PersonalLvl.PersonalLvl_8;
        temp8.needMoney = new BigInteger("8888000000000", 10);
        temp8.produceList.Add(ProduceType.ProduceType_5, 75);
        temp8.produceList.Add(ProduceType.ProduceType_6, 75);
        temp8.produceList.Add(ProduceType.ProduceType_7, 75);
        temp8.needsw = 6000;
        temp8.addMoneyBuff = 9;
        targetInfoList.Add(temp8);

        TargetInfo temp9 = new TargetInfo();
        temp9.level = PersonalLvl.PersonalLvl_9;
        temp9.needMoney = new BigInteger("88888000000000", 10);
        temp9.produceList.Add(ProduceType.ProduceType_2, 95);
        temp9.produceList.Add(ProduceType.ProduceType_3, 95);
        temp9.produceList.Add(ProduceType.ProduceType_4, 95);
        temp9.produceList.Add(ProduceType.ProduceType_5, 95);
        temp9.needsw = 12000;
        temp9.addMoneyBuff = 10;
        targetInfoList.Add(temp9);

        TargetInfo temp10 = new TargetInfo();
        temp10.level = PersonalLvl.PersonalLvl_10;
        temp10.needMoney = new BigInteger("8888888000000000", 10);
        temp10.produceList.Add(ProduceType.ProduceType_1, 100);
        temp10.produceList.Add(ProduceType.ProduceType_6, 100);
        temp10.produceList.Add(ProduceType.ProduceType_7, 100);
        temp10.needsw = 28888;
        temp10.addMoneyBuff = 15;
        targetInfoList.Add(temp10);
    }

    //获取生产信息列表
    public void GetProduceList(out List<CellDataInfo> list)
    {
        list = new List<CellDataInfo>();
        foreach (var item in produceInfoList)
        {
            list.Add(item);
        }
    }

    //更新事件
    public void UpdateEvent(float dt)
    {
        // Closed producers are skipped. The order is producers, level-up check, the two timers,
        // then achievements, so a level-up already sees this tick's income.
        int maxv = produceInfoList.Count;
        for (int i = 0; i < maxv; i++)
        {
            ProduceInfo p = produceInfoList[i];
            if (p.IsOpen)
            {
                p.UpdateEvent(dt);
            }
        }
        //检查个人升级信息
        CheckPersonalUpGrade();

        //加速金
        UpdateDoubleJiaSuTime(dt);

        //九汇空情
        UpdateJiuHuiTime(dt);

        ChengJiuM.UpdateEvent(dt);
    }

    //查看路径
    string GetFilePath()
    {
        // One fixed save file in Unity's persistentDataPath. OpenFile, SaveFile and DeleteFile all
        // use it.
        string filename = string.Format("{0}{1}{2}", Application.persistentDataPath, "/makemoney", ".xml");
        return filename;
    }

    //获取当前每秒收入
    public long  GetPerSecondProfit()
    {
        // Sums the rate of open producers only, in a long. It is used for logging in
        // HandleOffLineTimeEvent.
        long result = 0;
        int maxv = produceInfoList.Count;
        for (int i = 0; i < maxv; i++)
        {
            ProduceInfo p = produceInfoList[i];
            if (p.IsOpen)
            {
                result += p.GetPerSecondsProfit();
            }
        }
        return result;
    }

    //是否是挂机模式
    public bool IsGuaJiData { get; set; }

    //去载入数据
    public bool OpenFile()
    {
        // The managers and the target table are initialised even when no file exists, so callers
        // can fall back to NewGame after a false return.
        ChengJiuM.InitInfo();
        GameEventM.InitInfo();
        InitTargetInfoList();
        string filename = GetFilePath();
        if (System.IO.File.Exists(filename))
        {
            string filecontext = System.IO.File.ReadAllText(filename);

            int strlen = filecontext.Length;

            // Undoes the split done in SaveFile. For an even length, the first half holds the even
            // positions and the second half the odd ones. For example, "acebdf" gives targetlen 3
            // and is rebuilt as a, b, c, d, e, f.
            int targetlen = strlen / 2;
            //拼接字符串
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < targetlen; i++)
            {
                builder.Append(filecontext[i]);
                builder.Append(filecontext[i + targetlen]);
            }
            if (strlen % 2 != 0)
            {
                builder.Append(filecontext[targetlen]);
            }
            string readtext = builder.ToString();

            string enKey = GlobaleData.GetFileKey();
            int offset = GlobaleData.GetFileOffset();

            //解密
            string decryStr = StrHadle.DecryptDES(readtext, enKey);
            Debug.Log("存档数据:" + decryStr);
            //通过偏移值解析出文件
            string fileString = decryStr.Substring(0, Mathf.Max(0, decryStr.Length - offset));

            MD5 md5hash = MD5.Create();
            string hashstr2 = StrHadle.GetMD5Hash(md5hash, fileString);

            //验证MD5码
            XmlDocument doc = new XmlDocument();
            // A null resolver stops LoadXml from fetching any external resource the text refers
            // to.
            doc.XmlResolver = null;
            try
            {
                // The whole decrypted text is parsed, tail included. Only XmlException is caught
                // here; a missing attribute or an unparsable number later in this method
                // propagates out of OpenFile.
                doc.LoadXml(decryStr);
            }
            catch (XmlException)
            {
                Debug.Log("存档被修改过");
                return false;
            }
            XmlNode tailinfo = doc.SelectSingleNode("kakaku").LastChild;
            string warningInfo = tailinfo.Attributes["time"].Value;
            if (warningInfo.Equals(hashstr2))
            {
                Debug.LogFormat("存档合法 code = {0}", warningInfo);
            }
            else
            {
                Debug.Log("存档被修改过");
                return false;
            }            
            XmlNode root = doc.SelectSingleNode("kakaku");
            PersonalName = root.Attributes["name"].Value;
            string tempname = string.Empty;
            // The loaded name is passed through WordFilter, and the filtered result replaces it.
            WordFilter.filter(PersonalName, out tempname, limitlen: 2);
            PersonalName = tempname;
            PersonLvl = (PersonalLvl)(int.Parse(root.Attributes["lvl"].Value));
            persioninfo.money = new BigInteger(root.Attributes["money"].Value, 10);
            persioninfo.myshengwang = int.Parse(root.Attributes["sw"].Value);
            persioninfo.ResetZiChanInfo();
            persioninfo.carinfo = root.Attributes["carinfo"].Value;
            persioninfo.shataninfo = root.Attributes["shataninfo"].Value;
            // Read back with Convert.ToDateTime from the string that SaveFileHeader wrote with
            // ToString(). Both use the current culture.
            persioninfo.lastExitTime = System.Convert.ToDateTime(root.Attributes["lt"].Value);
            persioninfo.doubleJaiSu = float.Parse(root.Attributes["dt"].Value);
            // The cap is applied again after load, so a stored value above five hours is cut to
            // 18000 seconds.
            LimitJiaSuTime();
            persioninfo.jiuhuiTime = float.Parse(root.Attributes["jt"].Value);
            persioninfo.lastTimeJiuHuisw = int.Parse(root.Attributes["ljts"].Value);

            persioninfo.myzhuanshi = int.Parse(root.Attributes["zs"].Value);
            persioninfo.zs0 = int.Parse(root.Attributes["zs0"].Value);
            persioninfo.zs1 = int.Parse(root.Attributes["zs1"].Value);
            persioninfo.zs2 = int.Parse(root.Attributes["zs2"].Value);

            persioninfo.isadsgj = int.Parse(root.Attributes["gj"].Value);
            IsAdsGuaJi_Temp = persioninfo.isadsgj == 1;
            //签到
            persioninfo.signinday = int.Parse(root.Attributes["sign"].Value);

            // Only producelist children are loaded. Other children, such as the tail, are just
            // logged.
            XmlNodeList productlist = doc.SelectSingleNode("kakaku").ChildNodes;
            foreach (XmlElement ele in productlist)
            {
                if (ele.Name == "producelist")
                {                 
                    OpenProducemList(ele);
                }
                else
                {
                    Debug.Log("other node :" + ele.Name);
                }
            }

            // Must come last, because the offline simulation needs the restored producers, level
            // and timers.
            HandleOffLineTimeEvent(Game.Instance.NetWorkTime.GetCurrentTime(), persioninfo.lastExitTime);
            return true;
        }
        Debug.Log("File not exists");
        return false;
    }

    //计算离线时间
    public void HandleOffLineTimeEvent(DateTime newtime, DateTime oldtime)
    {
        // Elapsed seconds are capped at 48 hours (172800). Three days offline therefore counts as
        // 172800 seconds. Zero or negative time, such as a clock set back, simulates nothing.
        TimeSpan ts = newtime - oldtime;
        int offlinetime = (int)ts.TotalSeconds;
        long pst = GetPerSecondProfit();
        Debug.Log(string.Format("offlinetime = {0} , 每秒收益 = {1}", offlinetime, pst));
        int maxoffline = 48 * 60 * 60;//48 hour 
        offlinetime = Mathf.Min(maxoffline, offlinetime);

        BigInteger oldmoney = persioninfo.money;
        // IsGuaJiData is true only while the elapsed time is replayed as one large
        // Game.Instance.UpdateEvent step. Other code can read it to tell offline simulation apart
        // from live play.
        IsGuaJiData = true;
        if (0 < offlinetime)
        {
            Game.Instance.UpdateEvent(offlinetime);
        }
        IsGuaJiData = false;
        //加载存档时候，无广告
        persioninfo.isadsgj = 0;
        BigInteger newmoney = persioninfo.money;
        BigInteger profit = newmoney - oldmoney;
        // Profit is measured as the change in balance across the simulation. Any drop or no gain
        // is reported as zero time and zero profit.
        if (profit <= 0)
        {
            OffLineTime = 0;
            OffLineProfit = 0;
        }
        else
        {
            OffLineTime = offlinetime;
            OffLineProfit = profit;
        }
    }

    //删除文件
    public void DeleteFile()
    {
        string filename = GetFilePath();
        if (System.IO.File.Exists(filename))
        {
            System.IO.File.Delete(filename);
        }
    }

    public void SaveChengJiu()
    {
        ChengJiuM.Save();
    }

    public void SaveGame()
    {
        SaveFile();
        SaveChengJiu();
    }

    //保存文件
    public void SaveFile()
    {
        string filename = GetFilePath();
 
        //保存 sw,lvl,money
        string filestr = SaveFileHeader();
        //保存 produce
        string producestr = SaveProduceInfo();

        //拼接字符串
        string savestr = string.Format("{0}\n{1}\n", filestr, producestr);

        // The stopwatch is used only to log how long the encryption takes.
        System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
        sw.Start();
        //加密字符串
        //保存 tails
        //MD5

        string enKey = GlobaleData.GetFileKey(); 
        //增加验证文件完整性
        MD5 md5hash = MD5.Create();
        // The MD5 covers only the header and producers. OpenFile recomputes it after cutting the
        // trailing part off the decrypted text.
        string encryStr = StrHadle.GetMD5Hash(md5hash, savestr);
        string filetailstr = string.Format("<tail  time=\"{0}\"/>", encryStr);
        //完整字符串
        string filestring = string.Format("{0}\n{1}\n</kakaku>", savestr, filetailstr);

        string newtotalfilestring = StrHadle.EncryptDES(filestring, enKey);

        int totalstrlen = newtotalfilestring.Length;
        sw.Stop();
        Debug.LogFormat("存档加密时间: {0} ms ", sw.ElapsedMilliseconds);
        sw.Reset();

        sw.Start();
        //交换位置
        StringBuilder builder1 = new StringBuilder();
        StringBuilder builder2 = new StringBuilder();
        // Characters at even positions go first and those at odd positions follow. For example,
        // "abcdef" is written as "acebdf", which OpenFile interleaves back.
        for (int i = 0; i < totalstrlen; i += 2)
        {
            builder1.Append(newtotalfilestring[i]);
        }
        for (int i = 1; i < totalstrlen; i += 2)
        {
            builder2.Append(newtotalfilestring[i]);
        }
        sw.Stop();

        System.IO.File.WriteAllText(filename, builder1.ToString()+ builder2.ToString());
    }

    //保存生产信息列表
    string SaveProduceInfo()
    {
        int num = produceInfoList.Count;
        string str = string.Empty;
        for (int i = 0; i < num; i++)
        {
            ProduceInfo p = produceInfoList[i];
            // Only open producers are written. On load, the others are rebuilt fresh by
            // OpenProducemList.
            if (p.IsOpen)
            {
                string massege = p.Save();
                str = string.Format("{0}\n{1}", str, massege);
            }
        }
        string saveinfo = string.Format("<producelist>{0}\n</producelist>", str);
        return saveinfo;
    }

    void OpenProducemList(XmlElement elm)
    {
        // One fresh producer per type comes first, so each saved element can be opened into the
        // entry at its type's index. A type value at or above ProduceType_Count throws.
        produceInfoList.Clear();
        for (ProduceType type = ProduceType.ProduceType_0; type < ProduceType.ProduceType_Count; type++)
        {
            ProduceInfo tempv = new ProduceInfo(type);
            produceInfoList.Add(tempv);
        }
        XmlNodeList infolist = elm.ChildNodes;

        foreach (XmlElement ele in infolist)
        {
            ProduceType type = (ProduceType)(int.Parse(ele.GetAttribute("type")));
            produceInfoList[(int)type].Open(ele);
        }
    }

    string SaveFileHeader()
    {
        DateTime curTime = DateTime.Now;
        // Every attribute that OpenFile reads must appear here under the same key. The name is
        // escaped so quotes and angle brackets cannot break the tag. lt is network time, not
        // DateTime.Now. sign2 is always written as 0.
        string header = string.Format("<kakaku  官方QQ群=\"{0}\" 郑重声明=\"为了避免存档失效，请勿随意修改存档\" name=\"{1}\" lvl=\"{2}\" money=\"{3}\" sw=\"{4}\" carinfo=\"{5}\" shataninfo=\"{6}\" lt=\"{7}\" dt=\"{8}\" jt=\"{9}\" ljts=\"{10}\" zs=\"{11}\" zs0=\"{12}\" zs1=\"{13}\" zs2=\"{14}\" gj=\"{15}\" sign=\"{16}\" sign2=\"{17}\">"
            , GlobaleData.GetQQString(), System.Security.SecurityElement.Escape(GetPersonName2()), (int)PersonLvl, GetPersionMoney().ToString(), persioninfo.myshengwang, persioninfo.carinfo, persioninfo.shataninfo
            , Game.Instance.NetWorkTime.GetCurrentTime().ToString(), persioninfo.doubleJaiSu, persioninfo.jiuhuiTime, persioninfo.lastTimeJiuHuisw
            , persioninfo.myzhuanshi, persioninfo.zs0, persioninfo.zs1, persioninfo.zs2, persioninfo.isadsgj, persioninfo.signinday, 0);
        return header;
    }

    string SaveFileTail()
    {
        //文件结尾,判断是否修改过该文件
        string tail = string.Format("<tail/>");
        return tail;
    }
     
}
