/*
 * Holds the data behind the game's list cells: a base class with overridable name,
 * daily-settlement and timed-tick hooks, and subclasses for production lines, the player profile,
 * targets, save files, achievements, shop entries and dishes. ProduceInfo carries most of the
 * logic. Each tick, UpdateEvent advances a profit timer that pays money into Game.GameDataManager
 * and an upgrade countdown that raises the production level. Its profit, unlock and upgrade costs
 * all come from GetBaseProfitBy_UnLockCaoPu_Makelvl, and Save and Open round-trip its state as XML
 * attributes. ChengJiuInfo reads achievement progress from the game manager and sets MaxValue in
 * GetCurValue; CheckUpdate then latches IsFinish and GetReward pays out. CaiCellInfo maps a dish
 * index to a name in a table grouped ten per production type.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 数据界面的格子信息结构类
/// </summary>
public class CellDataInfo
{
    public CellDataInfo()
    { }

    /// <summary>
    /// 获取名字
    /// </summary>
    /// <returns></returns>
    public virtual string GetName()
    {
        // Fixed text returned unless a subclass overrides it; ProduceInfo, ChengJiuInfo and
        // CaiCellInfo override it.
        return "XXX";
    }

    /// <summary>
    /// 每日结算
    /// </summary>
    public virtual void DailySettlement()
    { }

    /// <summary>
    /// 定时触发事件
    /// </summary>
    public virtual void UpdateEvent(float dt)
    { }
}

/// <summary>
/// 制作界面的类
/// </summary>
public class ProduceInfo : CellDataInfo
{
    /// <summary>
    /// 制作类型
    /// </summary>
    private ProduceType protduceType;
    /// <summary>
    /// 收益时间
    /// </summary>
    private float profittime;
    /// <summary>
    /// 升级时间
    /// </summary>
    private float upgradetime;
    /// <summary>
    ///  制作初始等级
    /// </summary>
    private int prolvl = 1 + 75328;
    /// <summary>
    /// Both levels are stored with a constant added: the readable level is the stored value minus
    /// initprolvl (or initmakelvl). So a stored prolvl of 75330 reads as level 1, and the field
    /// initializer value 75329 would read as 0.
    /// </summary>
    private const int initprolvl = 75329;
    /// <summary>
    /// 收益等级初始值
    /// </summary>
    private const int initmakelvl = 126825;
    /// <summary>
    /// Same offset scheme as prolvl; the constructor overwrites this initializer through
    /// InitMakeLvl.
    /// </summary>
    private int makelvl = 1 + 126824;

    /// <summary>
    /// 是否解锁
    /// </summary>
    public bool IsOpen { get; set; }

    /// <summary>
    /// 解锁菜谱标记，标记优先使用哪种菜谱制作
    /// </summary>
    public int UnLockCaiPuIndex { get; set; }

    /// <summary>
    /// InitProLvl and InitMakeLvl make both readable levels 1, replacing the field initializers
    /// that would read 0. The recipe index starts at 1, which gives a profit multiplier of 1 in
    /// GetUnLockAddBuff.
    /// </summary>
    public ProduceInfo(ProduceType type)
    {
        this.protduceType = type;
        this.IsOpen = false;
        this.InitProLvl();
        this.InitMakeLvl();
        this.profittime = 0;
        this.upgradetime = 0;
        this.UnLockCaiPuIndex = 1;
    }

    public void UnLockCaiPu()
    {
        // Unbounded increment; the index feeds GetUnLockAddBuff, so moving from 1 to 2 raises the
        // multiplier from 1 to 4, and 3 gives 6.
        UnLockCaiPuIndex++;
    }

    #region 制作相关逻辑

    /// <summary>
    /// 获取生产类型等级
    /// </summary>
    /// <returns></returns>
    public int GetProduceLvl()
    {
        // Undoes the storage offset, e.g. 75330 - 75329 = 1.
        return this.prolvl - initprolvl;
    }

    /// <summary>
    /// 升级，自然加1
    /// </summary>
    private void AddProLvl()
    {
        this.prolvl++;
    }

    /// <summary>
    /// 重置等级
    /// </summary>
    private void InitProLvl()
    {
        // The prolvl terms cancel, so the result is always 75330 whatever the current value,
        // giving a readable level of 1.
        this.prolvl = this.prolvl + 75330 - this.prolvl;
    }

    /// <summary>
    /// 由存档调用，设置等级
    /// </summary>
    public void SetUseProLvl(int lv)
    {
        // Inverse of GetProduceLvl: SetUseProLvl(5) stores 75334, which reads back as 5.
        this.prolvl = lv + initprolvl;
    }
    #endregion

    #region 检查收益相关逻辑

    /// <summary>
    /// 获取收益等级
    /// </summary>
    /// <returns></returns>
    public int GetMakeLvl()
    {
        // Undoes the storage offset, e.g. 126826 - 126825 = 1.
        return this.makelvl - initmakelvl;
    }

    /// <summary>
    /// 升级收益
    /// </summary>
    private void AddMakeLvl()
    {
        this.makelvl++;
    }

    /// <summary>
    /// 重置收益等级
    /// </summary>
    private void InitMakeLvl()
    {
        // The makelvl terms cancel, so the result is always 126826, giving a readable profit level
        // of 1.
        this.makelvl = this.makelvl + 126826 - this.makelvl;
    }

    /// <summary>
    /// 由存档调用，设置等级
    /// </summary>
    public void SetUseMakeLvl(int lv)
    {
        // Inverse of GetMakeLvl: SetUseMakeLvl(7) stores 126832, which reads back as 7.
        this.makelvl = lv + initmakelvl;
    }
    #endregion

    /// <summary>
    /// 获取制做类型名字
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        return LgManager.GetProduceName(this.protduceType);
    }

    /// <summary>
    /// 获取基础收益
    /// </summary>
    /// <returns></returns>
    public long GetBaseProfit()
    {
        // Same value as GetProfitMoney: base profit for the current recipe index and profit level,
        // with no reputation, rebirth or idle adjustments.
        int temp_makelvl = this.GetMakeLvl();
        long profit = GetBaseProfitBy_UnLockCaoPu_Makelvl(UnLockCaiPuIndex, temp_makelvl);
        return profit;
    }

    /// <summary>
    /// 显示每秒的收益
    /// </summary>
    public long GetPerSecondsProfit()
    {
        int temp_makelvl = this.GetMakeLvl();
        long profit = GetBaseProfitBy_UnLockCaoPu_Makelvl(UnLockCaiPuIndex, temp_makelvl);
        // The two rates are added as fractions of the base; e.g. base 1025 with rates 0.2 and 0.3
        // gives 1025 + 512.5, truncated to 1537.
        float offset1 = Game.GameDataManager.GetSWAddProfitRate();
        float offset2 = Game.GameDataManager.GetZhuanShiBuffRate();
        profit = (long)(profit + profit * (offset1 + offset2));

        // Divides by the cycle length at the current profit level; the double-speed bonus used in
        // UpdateProfitTime is not reflected here.
        float cd = this.GetProfitCD(temp_makelvl);
        // Guards against a divisor below 1, keeping the per-second figure finite.
        cd = Mathf.Max(1, cd);
        return (long)(profit / cd);
    }

    /// <summary>
    /// 获取制做类型
    /// </summary>
    /// <returns></returns>
    public ProduceType GetProduceType()
    {
        return this.protduceType;
    }

    /// <summary>
    /// 启动升级
    /// </summary>
    public void BeginUpgrade(float timerate)
    {
        // The countdown length is the level-based CD scaled by timerate and truncated, with a
        // floor of 1 second; e.g. level 0 gives CD 10, and a rate of 0.5 gives 5.
        int cd = this.GetUpGradeCD();
        cd = (int)(timerate * cd);
        cd = Mathf.Max(1, cd);
        this.upgradetime = cd;
    }

    /// <summary>
    /// 获取当前升级时间
    /// </summary>
    /// <returns></returns>
    public float GetUpgradeTime()
    {
        return this.upgradetime;
    }

    /// <summary>
    /// 检查升级是否完成
    /// </summary>
    /// <returns></returns>
    public bool IsUpgradeFinish()
    {
        // The threshold absorbs float leftovers; UpdateUpgradeTime also clamps the value to
        // exactly 0 when it runs out.
        return this.upgradetime < 0.01f;
    }

    #region 定时器内调用的接口
    public void UpdateProfitTime(float dt)
    {
        // Only the part of dt covered by the remaining double-speed time counts twice; the rest
        // counts once. With dt = 1 and 5 seconds left, tt = 1 and tt2 = 0, adding 2. With no time
        // left, tt = 0 and tt2 = 1, adding 1. The remaining time itself is not consumed here.
        int time = Game.GameDataManager.GetDoubleJiaSuTime();
        int speedRate = 1;      //速度加成
        if (0 < time)
        {
            speedRate = 2;
        }
        float tt = Mathf.Min(dt, time);
        tt = Mathf.Max(0, tt);
        float tt2 = dt - time;
        tt2 = Mathf.Max(0, tt2);
        this.profittime += (tt * speedRate + tt2);
        // The cycle length is at least type CD / 3 (5 to 12 across the listed types), so the
        // division below never divides by zero.
        int cd = GetProfitCD();
        // Several cycles may complete in one large dt; all are paid at once. E.g. cd 16 and
        // profittime 35 give count 2, and the remainder 3 carries over to the next tick.
        int count = (int)(this.profittime / cd);
        if (0 < count)
        {
            this.ProfitEvent(count);
            this.profittime = this.profittime - count * cd;
        }
    }

    /// <summary>
    /// 制作升级剩余时间
    /// </summary>
    /// <param name="dt"></param>
    public void UpdateUpgradeTime(float dt)
    {
        // Nothing is running, so return early; without this, every tick would raise the level
        // again.
        if (this.upgradetime <= 0)
        {
            return;
        }
        this.upgradetime = this.upgradetime - dt;
        // Crossing zero completes the upgrade: the time is clamped to 0 and the production level
        // rises by exactly one, however far dt overshoots.
        if (this.upgradetime <= 0)
        {
            this.upgradetime = 0;
            this.AddProLvl();
        }
    }

    /// <summary>
    /// 获取当前收益时间
    /// </summary>
    /// <returns></returns>
    public float GetProfitTime()
    {
        return this.profittime;
    }
    #endregion

    /// <summary>
    /// 收益事件
    /// </summary>
    /// <returns></returns>
    private void ProfitEvent(int n)
    {
        if (0 < n)
        {
            // Per-cycle payout = base + base × reputation rate (float, truncated) + base × rebirth
            // rate (integer multiple). E.g. base 1000, rate 0.25 and rebirth 2 give 1000 + 250 +
            // 2000 = 3250.
            int temp_makelvl = this.GetMakeLvl();
            long profit = GetBaseProfitBy_UnLockCaoPu_Makelvl(UnLockCaiPuIndex, temp_makelvl);
            float swRate = Game.GameDataManager.GetSWAddProfitRate();
            long SWOffset = (long)(profit * swRate);
            int zsRate = Game.GameDataManager.GetZhuanShiBuffRate();
            long ZSOffset = profit * zsRate;
            long offsetTotal = SWOffset + ZSOffset;
            long profittt = profit + offsetTotal;

            // In idle-earnings mode without the ad-based idle purchase, the payout is scaled by
            // the first rate from GetGuaJiRate read as a percentage; e.g. 30 gives 3250 × 0.3 =
            // 975. The second rate is ignored here.
            if (Game.GameDataManager.IsGuaJiData && !Game.GameDataManager.IsAdsGuaJi())
            {
                int zsGuaji = 0;
                int adsGuaji = 0;
                GlobaleData.GetGuaJiRate(ref zsGuaji, ref adsGuaji);
                float rate = zsGuaji / 100.0f;
                profittt = (long)(profittt * rate);
            }

            // The cycle count multiplies in BigInteger, so large counts times large payouts are
            // not limited by the range of long.
            BigInteger2.BigInteger profitBig = (BigInteger2.BigInteger)profittt;
            profitBig *= (BigInteger2.BigInteger)n;
            Game.GameDataManager.AddMoney(profitBig);
        }
    }

    /// <summary>
    /// 定时触发的事件
    /// </summary>
    /// <param name="dt"></param>
    public override void UpdateEvent(float dt)
    {
        this.UpdateProfitTime(dt);
        this.UpdateUpgradeTime(dt);
    }

    /// <summary>
    /// 获取升级花费的钱
    /// </summary>
    /// <returns></returns>
    public BigInteger2.BigInteger GetUpGradeCostInfo(ref int time)
    {
        // Reports the unscaled CD; the timerate applied in BeginUpgrade is not included.
        time = GetUpGradeCD();
        BigInteger2.BigInteger n = GetUpGradeMoney();
        return n;
    }

    /// <summary>
    /// 获取当前制作类型产生的收益
    /// </summary>
    /// <returns></returns>
    public long GetProfitMoney()
    {
        long lvlmoney = GetBaseProfitBy_UnLockCaoPu_Makelvl(UnLockCaiPuIndex, this.GetMakeLvl());
        return lvlmoney;
    }

    /// <summary>
    /// 获取基础收益
    /// </summary>
    /// <returns></returns>
    private long GetInitProfit()
    {
        // Types outside the listed cases fall back to 99.
        long initprofit = 99;
        switch (this.protduceType)
        {
            case ProduceType.ProduceType_0:
                initprofit = 20;
                break;

            case ProduceType.ProduceType_1:
                initprofit = 40;
                break;

            case ProduceType.ProduceType_2:
                initprofit = 60;
                break;

            case ProduceType.ProduceType_3:
                initprofit = 80;
                break;

            case ProduceType.ProduceType_4:
                initprofit = 120;
                break;

            case ProduceType.ProduceType_5:
                initprofit = 180;
                break;

            case ProduceType.ProduceType_6:
                initprofit = 250;
                break;

            case ProduceType.ProduceType_7:
                initprofit = 400;
                break;
        }

        return initprofit;
    }
    /// <summary>
    /// 根据菜谱解锁索引获取最大收益
    /// </summary>
    /// <param name="unlockCaipuindex"></param>
    /// <returns></returns>
    public long GetMaxProfit_UnLockCaiPuIndexlvl(int unlockCaipuindex)
    {
        long initprofit = GetInitProfit();
        // E.g. type 0 (20) at recipe index 3: 20 × 6 = 120.
        long maxprofit = initprofit * GetUnLockAddBuff(unlockCaipuindex);
        return maxprofit;
    }

    /// <summary>
    /// 根据菜谱解锁索引获取 基础倍数
    /// </summary>
    /// <returns></returns>
    public int GetUnLockAddBuff(int unlockCaipuindex)
    {
        // Index 1 gives 1, index 0 gives 0 (the recipe part of the profit vanishes), and a
        // negative index gives a negative multiplier; from 2 upward it is double the index.
        if (unlockCaipuindex <= 1)
        {
            return unlockCaipuindex;
        }
        else
        {
            return unlockCaipuindex * 2;
        }
    }
        

    /// <summary>
    /// 获取此等级下的基础收益
    /// </summary>
    /// <returns></returns>
    public long GetBaseProfitBy_UnLockCaoPu_Makelvl(int tempUnlockCaiPuIndex, int makelvl)
    {
        // Profit = base × recipe multiplier + per × level + level / 2 (integer division). E.g.
        // type 0, index 1, level 10: 20 + 1000 + 5 = 1025. Index 2 gives 80 + 1000 + 5 = 1085.
        long initprofit = GetMaxProfit_UnLockCaiPuIndexlvl(tempUnlockCaiPuIndex);
        // Types outside the listed cases fall back to 5 per level.
        long per = 5;
        switch (this.protduceType)
        {
            case ProduceType.ProduceType_0:
                per = 100;
                break;

            case ProduceType.ProduceType_1:
                per = 250;
                break;

            case ProduceType.ProduceType_2:
                per = 350;
                break;

            case ProduceType.ProduceType_3:
                per = 460;
                break;

            case ProduceType.ProduceType_4:
                per = 580;
                break;

            case ProduceType.ProduceType_5:
                per = 690;
                break;

            case ProduceType.ProduceType_6:
                per = 880;
                break;

            case ProduceType.ProduceType_7:
                per = 1200;
                break;
        }
        // Levels above GetMaxMakeLvl earn as if at the cap, so profit stops growing at level 2000.
        makelvl = Mathf.Min(GetMaxMakeLvl(), makelvl);
        long profit = initprofit + per * makelvl + (makelvl / 2);
        return profit;
    }

    /// <summary>
    /// 获取间隔cd
    /// </summary>
    /// <returns></returns>
    public int GetProfitCD(int templvl)
    {
        // cd is the type's longest cycle and interval its span down to temp; types not listed use
        // 20.
        int cd = 20;
        int temp = 1;
        switch (this.protduceType)
        {
            case ProduceType.ProduceType_0:
                cd = 16;
                temp = 1;
                break;

            case ProduceType.ProduceType_1:
                cd = 18;
                temp = 1;
                break;

            case ProduceType.ProduceType_2:
                cd = 20;
                temp = 1;
                break;

            case ProduceType.ProduceType_3:
                cd = 22;
                temp = 1;
                break;

            case ProduceType.ProduceType_4:
                cd = 26;
                temp = 1;
                break;

            case ProduceType.ProduceType_5:
                cd = 30;
                temp = 1;
                break;

            case ProduceType.ProduceType_6:
                cd = 34;
                temp = 1;
                break;

            case ProduceType.ProduceType_7:
                cd = 38;
                temp = 1;
                break;
        }

        int finalRet = 1;
        int interval = cd - temp;            //下降的间隔
        // Lower bound for the result, e.g. 16 / 3 = 5 for type 0.
        int finalmin = cd / 3;

        // Levels up to 4 step one by one; beyond that only every 30 levels moves the curve. E.g.
        // level 60 maps to 4 + 2 = 6 and level 29 to 4 + 0 = 4.
        if (templvl <= 4)
        {
            finalRet = (int)GlobaleData.LinearFunc(1, 2, cd, interval, templvl);
        }
        else
        {
            int finallvl = 4 + templvl / 30;
            finalRet = (int)GlobaleData.LinearFunc(1, 2, cd, interval, finallvl);
        }

        // The curve is clamped so it never drops below a third of the type's base cycle.
        finalRet = Mathf.Max(finalmin, finalRet);                    //最小值处理
        return finalRet;
    }

    /// <summary>
    /// 获取间隔cd
    /// </summary>
    /// <returns></returns>
    public int GetProfitCD()
    {
        int temp_makelvl = this.GetMakeLvl();
        return GetProfitCD(temp_makelvl);
    }

    /// <summary>
    /// 获取升级花费的钱
    /// </summary>
    /// <returns></returns>
    public BigInteger2.BigInteger GetUpGradeMoney()
    {
        // t is the production level times a tier multiplier: ×1 below 20, ×3 below 30, ×5 below
        // 40, ×7 below 70, and ×10 from 70 on.
        int temp = this.GetProduceLvl();
        int t = temp * 10;
        if (temp < 20)
        {
            t = temp;
        }
        else if (temp < 30)
        {
            t = temp * 3;
        }
        else if (temp < 40)
        {
            t = temp * 5;
        }
        else if (temp < 70)
        {
            t = temp * 7;
        }
        int[] table = { 10, 20, 30, 40, 100, 200, 300, 500, 1000, 5000, 8000, 10000 };
        // Every 10 production levels move one step along the cost table, clamped to its last entry
        // from level 110 on.
        long temp_index = temp / 10;
        temp_index = (long)Mathf.Max(0, temp_index);
        temp_index = (long)Mathf.Min(temp_index, (long)table.Length - 1);
        // The recipe index used is one past the current band, so the cost is priced against the
        // next band's profit.
        int temp_index_findnextlvlreward = temp / 10 + 1;       //因为获取当前制作等级花费，下一的收益以什么为标准

        // E.g. type 0 at level 25: t = 75, table entry 30, recipe index 3 (multiplier 6). Profit
        // is 120 + 7500 + 37 = 7657, giving a cost of 229710.
        long unlockreward = GetBaseProfitBy_UnLockCaoPu_Makelvl(temp_index_findnextlvlreward, t);    //要乘以当前制作等级。
        long rmb = unlockreward * table[temp_index];
        BigInteger2.BigInteger money = new BigInteger2.BigInteger(rmb);
        return money;
    }

    /// <summary>
    /// 获取制作等级上限
    /// </summary>
    /// <returns></returns>
    public int GetMaxProduceLvl()
    {
        return 100;
    }

    /// <summary>
    /// 获取收益等级上限
    /// </summary>
    /// <returns></returns>
    public int GetMaxMakeLvl()
    {
        // Enforced only where GetBaseProfitBy_UnLockCaoPu_Makelvl clamps the level.
        return 2000;
    }

    /// <summary>
    /// Cost of the next profit level: the base profit at the current level, priced with recipe
    /// index level / 100 + 1, times a multiplier that rises in bands from 5 (below 10) to 2000
    /// (1900 and up).
    /// </summary>
    public BigInteger2.BigInteger GetMakeUpGradeMoney()
    {
        int temp = this.GetMakeLvl();
        int index = temp / 10;

        // index / 10 + 1 equals level / 100 + 1, because integer division happens twice. E.g.
        // level 150 gives index 15, then 2 (multiplier 4). Type 0 profit is then 80 + 15000 + 75 =
        // 15155, and the band below 200 gives 15155 × 80 = 1212400.
        long unlockreward = GetBaseProfitBy_UnLockCaoPu_Makelvl(index / 10 + 1, temp);         //升级收益花费也跟菜谱解锁进度有关系
        // The starting 1000 is always replaced, because the else chain covers every level.
        long prove = 1000;

        if (temp < 10)
            prove = unlockreward * 5;
        else if (temp < 20)
            prove = unlockreward * 10;
        else if (temp < 30)
            prove = unlockreward * 30;
        else if (temp < 100)      //1
            prove = unlockreward * 50;
        else if (temp < 200)
            prove = unlockreward * 80;

        else if (temp < 500)      //2
            prove = unlockreward * 250;
        else if (temp < 600)
            prove = unlockreward * 350;

        else if (temp < 900)      //3
            prove = unlockreward * 460;
        else if (temp < 1200)
            prove = unlockreward * 660;

        else if (temp < 1500)      //4
            prove = unlockreward * 960;
        else if (temp < 1900)
            prove = unlockreward * 1500;

        else                       //5
            prove = unlockreward * 2000;

        BigInteger2.BigInteger money = new BigInteger2.BigInteger(prove);
        return money;
    }

    /// <summary>
    /// 获取升级CD
    /// </summary>
    /// <returns></returns>
    public int GetUpGradeCD()
    {
        // Countdown seconds per production level, in steps: level 0 is 10, 10 is 60, 11 is 240, 20
        // is 420, 21 is 1730, 90 is 7250 and 91 is 11010, so each band boundary jumps sharply.
        int temp = this.GetProduceLvl();
        if (temp <= 10)
        {
            return 10 + temp * 5;
        }
        else if(temp <= 20)
        {
            return 20 + temp * 20;
        }
        else if(temp <= 90)
        {
            return 50 + temp * 80;
        }
        else
        {
            return 90 + temp * 120;
        }
    }

    /// <summary>
    /// 获取解锁制作等级的钱
    /// </summary>
    /// <returns></returns>
    public BigInteger2.BigInteger GetUnLockMoney()
    {
        // Always priced at recipe index 1 and profit level 20, whatever the current state; e.g.
        // type 0 gives (20 + 2000 + 10) × 10 = 20300.
        long unlockreward = GetBaseProfitBy_UnLockCaoPu_Makelvl(1, 20);
        int rmb = 10;
        switch (this.protduceType)
        {
            case ProduceType.ProduceType_0:
                rmb = 10;
                break;

            case ProduceType.ProduceType_1:
                rmb = 15;
                break;

            case ProduceType.ProduceType_2:
                rmb = 20;
                break;

            case ProduceType.ProduceType_3:
                rmb = 30;
                break;

            case ProduceType.ProduceType_4:
                rmb = 80;
                break;

            case ProduceType.ProduceType_5:
                rmb = 100;
                break;

            case ProduceType.ProduceType_6:
                rmb = 200;
                break;

            case ProduceType.ProduceType_7:
                rmb = 500;
                break;
        }

        return new BigInteger2.BigInteger(unlockreward * rmb);
    }

    /// <summary>
    /// 升级时间走完
    /// </summary>
    public void UnMakeEvent()
    {
        // The cost is taken at the current level before AddMakeLvl runs; reversing these steps
        // would charge the next level's higher price.
        BigInteger2.BigInteger rmb = this.GetMakeUpGradeMoney();
        Game.GameDataManager.DeductMoney2(rmb);
        this.AddMakeLvl();
    }

    /// <summary>
    /// 解锁最开始的制作
    /// </summary>
    public void UnLockEvent()
    {
        // The money is deducted unconditionally here; whether the player can afford it is decided
        // outside this method.
        BigInteger2.BigInteger rmb = this.GetUnLockMoney();
        Game.GameDataManager.DeductMoney2(rmb);
        this.IsOpen = true;
        this.UnLockCaiPuIndex = 1;              //初始化
    }
    /// <summary>
    /// 获取菜谱列表
    /// </summary>
    /// <param name="caipilist"></param>
    public void GetCaiPuList(List<CellDataInfo> caipilist)
    {
        // Dishes are numbered ten per production type, so type 2 yields CaiType 20 through 29. The
        // list is appended to, not cleared, and UnlockLvl stays at its default 0.
        int start = ((int)this.protduceType) * 10;
        int end = start + 10;
        for (CaiType i = (CaiType)start, end2 = (CaiType)end; i < end2; i++)
        {
            CaiCellInfo info = new CaiCellInfo();
            info.Caitype = i;
            caipilist.Add(info);
        }
    }

    /// <summary>
    /// 保存
    /// </summary>
    public string Save()
    {
        //存档存烹饪和产出
        string str = string.Format("<produce type=\"{0}\" isopen=\"{1}\" pt=\"{2}\" ut=\"{3}\" prolvl=\"{4}\"  makelvl=\"{5}\" unlockcaipi=\"{6}\" ></produce>",
            (int)this.GetProduceType(), this.IsOpen ? 1 : 0, this.profittime, this.upgradetime, prolvl, makelvl, this.UnLockCaiPuIndex);
        // prolvl and makelvl are written as raw stored values including their offsets; Open
        // assigns them back directly, so the pair round-trips without going through SetUseProLvl
        // or SetUseMakeLvl.
        return str;
    }

    /// <summary>
    /// 打开存档
    /// </summary>
    /// <param name="elm"></param>
    public void Open(System.Xml.XmlElement elm)
    {
        // The type attribute is not read here; the type comes from the constructor. Each int.Parse
        // or float.Parse throws if its attribute does not parse.
        this.IsOpen = (int.Parse(elm.GetAttribute("isopen")) == 1);
        this.profittime = float.Parse(elm.GetAttribute("pt"));
        this.upgradetime = float.Parse(elm.GetAttribute("ut"));
        // Raw stored values, matching what Save writes; a save holding plain levels would need
        // SetUseProLvl and SetUseMakeLvl instead.
        this.prolvl = int.Parse(elm.GetAttribute("prolvl"));
        this.makelvl = int.Parse(elm.GetAttribute("makelvl"));
        this.UnLockCaiPuIndex = int.Parse(elm.GetAttribute("unlockcaipi"));
    }
}

/// <summary>
/// 个人数值信息
/// </summary>
public class PersonalInfo
{
    public string name;

    public PersonalLvl personalLvl;
    /// <summary>
    /// Starts as a default-constructed BigInteger2 value.
    /// </summary>
    public BigInteger2.BigInteger money = new BigInteger2.BigInteger();

    /// <summary>
    /// 声望
    /// </summary>
    public int myshengwang = GlobaleData.GetSWDefaultValue();

    public int GetShowSw()
    {
        // Displayed reputation is stored minus default; ResetInfo brings it back to 0.
        return myshengwang - GlobaleData.GetSWDefaultValue();
    }

    /// <summary>
    /// 我的转世数值
    /// </summary>
    public int myzhuanshi = GlobaleData.GetZSDefaultValue();

    /// <summary>
    /// Same offset scheme as reputation, using the rebirth default.
    /// </summary>
    public int GetShowZS()
    {
        return myzhuanshi - GlobaleData.GetZSDefaultValue();
    }

    //加速属性
    public float doubleJaiSu;

    //转世天赋
    public int zs0;
    public int zs1;
    public int zs2;

    /// <summary>
    /// 重置 声望和转世
    /// </summary>
    public void ResetInfo()
    {
        // Restores both values to their defaults, so GetShowSw and GetShowZS return 0 afterwards.
        this.myshengwang = GlobaleData.GetSWDefaultValue();
        this.myzhuanshi = GlobaleData.GetZSDefaultValue();
    }

    public float jiuhuiTime;

    //保存收益字段
    public System.DateTime lastExitTime = System.DateTime.MinValue;

    //保存上次挽回声望数值
    public int lastTimeJiuHuisw;

    //是否购买广告挂机
    public int isadsgj;

    //签到
    public int signinday;

    /// <summary>
    /// Static field initializers run before any instance is built, so modestr is already set here
    /// even though it is declared below.
    /// </summary>
    public string carinfo = modestr;
    public string shataninfo = modestr;
    static string modestr = "00000000000000000000";
    public void ResetZiChanInfo()
    {
        // Both strings return to the shared all-'0' pattern.
        carinfo = modestr;
        shataninfo = modestr;
    }
}
/// <summary>
/// 目标联系界面信息
/// </summary>
public class TargetInfo : CellDataInfo
{
    public PersonalLvl level;
    public BigInteger2.BigInteger needMoney;
    public Dictionary<ProduceType, int> produceList = new Dictionary<ProduceType, int>();
    public int needsw;
    public int addMoneyBuff;

    public string GetTargetName()
    {
        // Formats as "Lv.{number} {title}", using the enum's integer value for both the number and
        // the title lookup.
        string tempname = string.Format("Lv.{0} {1}", (int)this.level, LgManager.GetPeoChengHao((int)this.level));
        return tempname;
    }
}


/// <summary>
/// 档案数据
/// </summary>
public class FileInfo : CellDataInfo
{
    /// <summary>
    /// 索引得按文档排
    /// </summary>
    public int Index { get; set; }

    /// <summary>
    /// 餐厅名
    /// </summary>
    public string hotleName;

    /// <summary>
    /// 个人等级
    /// </summary>
    public int lvl;

    /// <summary>
    /// 价值
    /// </summary>
    public long money;

    /// <summary>
    /// 声望
    /// </summary>
    public int shengwang;

    //时间长久
    public int day;
    public string time;
    /// <summary>
    /// Kept alongside the display string time as a numeric form; the two are not kept in sync here.
    /// </summary>
    public long timeLong;

    public bool IsNull { get; set; }
    public bool isNew;
    public bool isUnLock;
}

/// <summary>
/// Achievement state: IsFinish is set by CheckUpdate from live progress, IsGet by GetReward or
/// Open, and the type selects the name, description, reward and progress source.
/// </summary>
public class ChengJiuInfo : CellDataInfo
{
    public int desId;

    public ChengJiuType ChengJiuType { get; set; }

    public override string GetName()
    {
        // Range checks rely on each achievement group occupying a contiguous block of enum values.
        if ((int)ChengJiuType >= (int)ChengJiuType.ChengJiuType_PersonalLvl_1 &&
            (int)ChengJiuType <= (int)ChengJiuType.ChengJiuType_PersonalLvl_10)
        {
            // The level text is looked up with the enum value plus one.
            return string.Format(LgManager.GetChenhgJiuName(this.ChengJiuType), LgManager.GetPersonalLvlStr2((int)ChengJiuType + 1));
        }
        else if ((int)ChengJiuType >= (int)ChengJiuType.ChengJiuType_playads_0 &&
            (int)ChengJiuType <= (int)ChengJiuType.ChengJiuType_playads_6)
        {
            string des = LgManager.GetChenhgJiuName(this.ChengJiuType);
            return des;
        }
        else if ((int)ChengJiuType >= (int)ChengJiuType.ChengJiuType_sw_0 &&
            (int)ChengJiuType <= (int)ChengJiuType.ChengJiuType_sw_4)
        {
            // The placeholder gets the position within its group, 0 for sw_0 up to 4 for sw_4;
            // editname uses the same scheme below.
            return string.Format(LgManager.GetChenhgJiuName(this.ChengJiuType), (int)ChengJiuType - (int)ChengJiuType.ChengJiuType_sw_0);
        }
        else if ((int)ChengJiuType >= (int)ChengJiuType.ChengJiuType_editname_0 &&
           (int)ChengJiuType <= (int)ChengJiuType.ChengJiuType_editname_4)
        {
            return string.Format(LgManager.GetChenhgJiuName(this.ChengJiuType), (int)ChengJiuType - (int)ChengJiuType.ChengJiuType_editname_0);
        }
        return LgManager.GetChenhgJiuName(this.ChengJiuType);
    }

    public string GetDes()
    {
        long cur = 0;
        long max = 100;
        // Called first so that max (and MaxValue) holds this achievement's target before
        // formatting.
        this.GetCurValue(ref cur, ref max);
        if ((int)ChengJiuType >= (int)ChengJiuType.ChengJiuType_PersonalLvl_1 &&
            (int)ChengJiuType <= (int)ChengJiuType.ChengJiuType_PersonalLvl_10)
        {
            return string.Format(LgManager.GetChenhgJiuDes(this.ChengJiuType), LgManager.GetPersonalLvlStr2((int)ChengJiuType + 1));
        }
        // Every type except the personal-level group fills the placeholder with the target value
        // from GetCurValue.
        return string.Format(LgManager.GetChenhgJiuDes(this.ChengJiuType), max);
    }
    public bool IsFinish { get; set; }
    public bool IsGet { get; set; }

    /// <summary>
    /// Set only inside GetCurValue; it stays 0 until that has run, and keeps its previous value for
    /// types without a case.
    /// </summary>
    public long MaxValue { get; private set; }

    public void GetReward()
    {
        // Marks the reward as taken before paying it. Neither IsFinish nor an earlier IsGet is
        // checked here, so callers must prevent double claims.
        this.IsGet = true;
        RewardInfo reward = GetRewardInfo();
        // Each reward kind goes to a different GameDataManager call; time and rebirth amounts are
        // cast to int.
        if (reward.type == RewardType.RewardType_money)
        {
            Game.GameDataManager.AddMoney((BigInteger2.BigInteger)reward.rewardvalue);
        }
        else if (reward.type == RewardType.RewardType_time)
        {
            Game.GameDataManager.AddDoubleJiaSuTimeEvent((int)reward.rewardvalue);
        }
        else if (reward.type == RewardType.RewardType_zhuanshi)
        {
            Game.GameDataManager.AddZhunShi((int)reward.rewardvalue);
        }
    }

    public string Save()
    {
        string str = string.Empty;
        // Unfinished achievements produce an empty string, so only finished ones are written to
        // the save.
        if (this.IsFinish)
            str = string.Format("<chengjiu type=\"{0}\" isGet=\"{1}\"/>", (int)this.ChengJiuType, IsGet ? 1 : 0);
        return str;
    }

    public void Open(System.Xml.XmlElement elm)
    {
        // Only isGet is restored; IsFinish is recomputed by CheckUpdate from current progress.
        this.IsGet = int.Parse(elm.GetAttribute("isGet")) == 1;
    }

    public string GetRewardStr()
    {
        string sstr = string.Empty;
        RewardInfo reward = GetRewardInfo();
        if (reward.type == RewardType.RewardType_money)
        {
            // Money is shown as the grouped digit string; time and rebirth rewards get a localized
            // label in front.
            sstr = string.Format("{0}", GlobaleData.MoneySplit(reward.rewardvalue.ToString()));
        }
        else if (reward.type == RewardType.RewardType_time)
        {
            sstr = string.Format("{0} {1}", LgManager.GetLgById(276), GlobaleData.TimeToStr((int)reward.rewardvalue));
        }
        else if (reward.type == RewardType.RewardType_zhuanshi)
        {
            sstr = string.Format("{0} {1}", LgManager.GetLgById(294), reward.rewardvalue);
        }
        return sstr;
    }

    public RewardInfo GetRewardInfo()
    {
        // Types without a case fall back to 10000 money.
        RewardInfo reward = new RewardInfo();
        reward.rewardvalue = 10000;
        reward.type = RewardType.RewardType_money;
        switch (this.ChengJiuType)
        {
            case ChengJiuType.ChengJiuType_PersonalLvl_1:
                reward.rewardvalue = 10000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_2:
                reward.rewardvalue = 80000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_3:
                // Time rewards here are multiples of GlobaleData.ONEMINITE, while the editname
                // time rewards below use plain numbers.
                reward.rewardvalue = 20 * GlobaleData.ONEMINITE;   //秒速
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_4:
                reward.rewardvalue = 40 * GlobaleData.ONEMINITE;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_5:
                reward.rewardvalue = 60 * GlobaleData.ONEMINITE;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_6:
                reward.rewardvalue = 90 * GlobaleData.ONEMINITE;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_7:
                reward.rewardvalue = 120 * GlobaleData.ONEMINITE;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_8:
                reward.rewardvalue = 50;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_9:
                reward.rewardvalue = 90;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_10:
                reward.rewardvalue = 120;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_playads_0:
                reward.rewardvalue = 1;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_playads_1:
                reward.rewardvalue = 5;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_playads_2:
                reward.rewardvalue = 10;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_playads_3:
                reward.rewardvalue = 20;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_playads_4:
                reward.rewardvalue = 100;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_playads_5:
                reward.rewardvalue = 300;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_playads_6:
                reward.rewardvalue = 600;
                reward.type = RewardType.RewardType_zhuanshi;
                break;

            case ChengJiuType.ChengJiuType_sw_0:
                reward.rewardvalue = 100000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_sw_1:
                reward.rewardvalue = 500000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_sw_2:
                reward.rewardvalue = 900000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_sw_3:
                reward.rewardvalue = 5500000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_sw_4:
                reward.rewardvalue = 55000000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_editname_0:
                reward.rewardvalue = 300;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_editname_1:
                reward.rewardvalue = 900;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_editname_2:
                reward.rewardvalue = 1800;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_editname_3:
                reward.rewardvalue = 3000;
                reward.type = RewardType.RewardType_time;
                break;

            case ChengJiuType.ChengJiuType_editname_4:
                // This value and the car and beach amounts below exceed the int range, so they
                // cannot pass through the int casts used for time and rebirth rewards.
                reward.rewardvalue = 8880000000;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_car:
                reward.rewardvalue = 888888888;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_shatan:
                reward.rewardvalue = 88888888888;
                reward.type = RewardType.RewardType_money;
                break;

            case ChengJiuType.ChengJiuType_all:
                reward.rewardvalue = 1000;
                reward.type = RewardType.RewardType_zhuanshi;
                break;
        }
        return reward;
    }

    /// <summary>
    /// Fills cur from the matching GameDataManager counter and sets MaxValue as the side effect
    /// shared with GetDes and CheckUpdate; unmatched types leave cur at 0.
    /// </summary>
    public void GetCurValue(ref long cur, ref long max)
    {
        long curvalue = 0;        //当前值

        switch (this.ChengJiuType)
        {
            case ChengJiuType.ChengJiuType_PersonalLvl_1:
                // All ten personal-level achievements read the same level and differ only in their
                // target, 1 to 10.
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 1;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_2:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 2;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_3:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 3;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_4:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 4;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_5:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 5;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_6:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 6;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_7:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 7;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_8:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 8;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_9:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 9;
                break;

            case ChengJiuType.ChengJiuType_PersonalLvl_10:
                curvalue = (int)Game.GameDataManager.PersonLvl;
                this.MaxValue = 10;
                break;

            case ChengJiuType.ChengJiuType_playads_0:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                this.MaxValue = 5;
                break;

            case ChengJiuType.ChengJiuType_playads_1:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                this.MaxValue = 10;
                break;

            case ChengJiuType.ChengJiuType_playads_2:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                this.MaxValue = 100;
                break;

            case ChengJiuType.ChengJiuType_playads_3:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                this.MaxValue = 512;
                break;

            case ChengJiuType.ChengJiuType_playads_4:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                this.MaxValue = 666;
                break;

            case ChengJiuType.ChengJiuType_playads_5:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                this.MaxValue = 888;
                break;

            case ChengJiuType.ChengJiuType_playads_6:
                curvalue = Game.GameDataManager.ChengJiuM.GetPlayAdsCount();
                this.MaxValue = 1314;
                break;

            case ChengJiuType.ChengJiuType_sw_0:
                curvalue = Game.GameDataManager.GetShowShengWang();
                this.MaxValue = 100;
                break;

            case ChengJiuType.ChengJiuType_sw_1:
                curvalue = Game.GameDataManager.GetShowShengWang();
                this.MaxValue = 500;
                break;

            case ChengJiuType.ChengJiuType_sw_2:
                curvalue = Game.GameDataManager.GetShowShengWang();
                this.MaxValue = 1000;
                break;

            case ChengJiuType.ChengJiuType_sw_3:
                curvalue = Game.GameDataManager.GetShowShengWang();
                this.MaxValue = 5000;
                break;

            case ChengJiuType.ChengJiuType_sw_4:
                curvalue = Game.GameDataManager.GetShowShengWang();
                this.MaxValue = 20000;
                break;

            case ChengJiuType.ChengJiuType_editname_0:
                curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                this.MaxValue = 5;
                break;

            case ChengJiuType.ChengJiuType_editname_1:
                curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                this.MaxValue = 15;
                break;

            case ChengJiuType.ChengJiuType_editname_2:
                curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                this.MaxValue = 50;
                break;

            case ChengJiuType.ChengJiuType_editname_3:
                curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                this.MaxValue = 100;
                break;

            case ChengJiuType.ChengJiuType_editname_4:
                curvalue = Game.GameDataManager.ChengJiuM.GetEditNameCount();
                this.MaxValue = 300;
                break;

            case ChengJiuType.ChengJiuType_car:
                // Car and beach targets come from GlobaleData sizes instead of fixed numbers.
                curvalue = Game.GameDataManager.GetTotalCarSize();
                this.MaxValue = GlobaleData.GetCarSize();
                break;

            case ChengJiuType.ChengJiuType_shatan:
                curvalue = Game.GameDataManager.GetTotalShaTanSize();
                this.MaxValue = GlobaleData.GetShaTanSize();
                break;

            case ChengJiuType.ChengJiuType_all:
                // Progress is just the finished flag, so this achievement completes only once
                // IsFinish is already true.
                curvalue = (this.IsFinish) ? 1 : 0;
                this.MaxValue = 1;
                break;
        }
        cur = curvalue;
        max = this.MaxValue;
    }

    /// <summary>
    /// 检查此成就是否完成
    /// </summary>
    /// <returns></returns>
    public bool CheckUpdate()
    {
        long curvalue = 0;
        long maxvalue = 100;
        this.GetCurValue(ref curvalue, ref maxvalue);
        // Reaching the target counts; e.g. 100 ad plays against playads_2's target of 100 finishes
        // it.
        if (maxvalue <= curvalue)
        {
            // IsFinish latches: it is never set back to false here, even if progress drops later.
            this.IsFinish = true;
        }
        return this.IsFinish;
    }
}

/// <summary>
/// 购物查找结构
/// </summary>
public struct BuyCellInfo
{
    public string title;
    public int type;
    public int num;
    public int price;

    /// <summary>
    /// Plain field-by-field copy with no checks.
    /// </summary>
    public BuyCellInfo(string _title, int _type, int _num, int _price)
    {
        title = _title;
        type = _type;
        num = _num;
        price = _price;
    }
}

/// <summary>
/// 存储结构
/// </summary>
public class StringInfo : CellDataInfo
{
    public string str1 = string.Empty;
    public string str2 = string.Empty;
    public string str3 = string.Empty;
    public string str4 = string.Empty;
}

/// <summary>
/// Price is kept private, so reads go through Price(), which applies the scale.
/// </summary>
public struct CarCell
{
    public string name;
    long price;
    public string des;

    public CarCell(string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
    }

    public long Price()
    {
        // Stored price is scaled by 100000000; e.g. 3 gives 300000000. Stored values above about
        // 92 billion would exceed the range of long.
        return price * 100000000;
    }
}

/// <summary>
/// Same layout and price scaling as CarCell.
/// </summary>
public struct ShaTanCell
{
    public string name;
    long price;
    public string des;

    public ShaTanCell(string _name, long _price, string _des)
    {
        name = _name;
        price = _price;
        des = _des;
    }

    public long Price()
    {
        return price * 100000000;
    }
}

/// <summary>
/// 菜谱界面的格子信息
/// </summary>
public class CaiCellInfo : CellDataInfo
{
    /// <summary>
    /// 菜的类型，每个菜系10道菜
    /// </summary>
    public CaiType Caitype;

    /// <summary>
    /// 解锁需要的制作等级，0为已解锁
    /// </summary>
    public int UnlockLvl;

    //菜名，按CaiType的顺序
    private static readonly string[] caiNames =
    {
        //鲁菜
        "糖醋鲤鱼", "九转大肠", "葱烧海参", "油爆双脆", "德州扒鸡", "锅塌豆腐", "四喜丸子", "爆炒腰花", "奶汤蒲菜", "拔丝地瓜",
        //川菜
        "宫保鸡丁", "麻婆豆腐", "回锅肉", "鱼香肉丝", "水煮鱼", "夫妻肺片", "东坡肘子", "口水鸡", "辣子鸡", "开水白菜",
        //粤菜
        "白切鸡", "烧鹅", "蜜汁叉烧", "白灼虾", "咕噜肉", "清蒸石斑鱼", "脆皮烧肉", "豉汁蒸排骨", "干炒牛河", "虾饺",
        //苏菜
        "松鼠鳜鱼", "清炖蟹粉狮子头", "盐水鸭", "大煮干丝", "水晶肴肉", "扬州炒饭", "软兜长鱼", "响油鳝糊", "文思豆腐", "三套鸭",
        //闽菜
        "佛跳墙", "荔枝肉", "醉排骨", "海蛎煎", "沙茶面", "太极芋泥", "鸡汤汆海蚌", "南煎肝", "土笋冻", "八宝红鲟饭",
        //浙菜
        "西湖醋鱼", "东坡肉", "龙井虾仁", "宋嫂鱼羹", "叫化童鸡", "干炸响铃", "油焖春笋", "虾爆鳝背", "清汤越鸡", "冰糖甲鱼",
        //湘菜
        "剁椒鱼头", "毛氏红烧肉", "辣椒炒肉", "东安子鸡", "腊味合蒸", "口味虾", "湘西外婆菜", "永州血鸭", "发丝牛百叶", "长沙臭豆腐",
        //徽菜
        "臭鳜鱼", "毛豆腐", "问政山笋", "李鸿章杂烩", "符离集烧鸡", "火腿炖甲鱼", "黄山炖鸽", "徽州一品锅", "刀板香", "无为板鸭",
    };

    /// <summary>
    /// 获取菜名
    /// </summary>
    /// <returns></returns>
    public override string GetName()
    {
        // The table holds eighty names in CaiType order, ten per production type; a Caitype
        // outside 0 to 79 throws IndexOutOfRangeException.
        return caiNames[(int)this.Caitype];
    }

    /// <summary>
    /// 获取菜的说明
    /// </summary>
    /// <returns></returns>
    public string GetDes()
    {
        // The production type is the dish index divided by 10, and the position is the remainder
        // plus one; e.g. Caitype 13 gives ProduceType 1 and dish number 4.
        string produceName = LgManager.GetProduceName((ProduceType)((int)this.Caitype / 10));
        return string.Format("{0}经典名菜，第{1}道招牌菜谱", produceName, (int)this.Caitype % 10 + 1);
    }
}
