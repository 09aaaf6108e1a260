//规则测试：各工作主路径之下的分支和出错路径
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BigInteger2;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{

    /// <summary>
    /// The achievement save file that HandEditedAchievementsRejected corrupts.
    /// </summary>
    string CjPath => Path.Combine(SaveDir, "makemoney_chengjiu.xml");

    [Fact]
    public void MoneyFormat()
    {
        // Numbers of up to 10 digits are grouped with commas.
        Assert.Equal("¥999", GlobaleData.MoneySplit("999"));
        Assert.Equal("¥1,000", GlobaleData.MoneySplit("1000"));
        Assert.Equal("¥123,456", GlobaleData.MoneySplit("123456"));
        Assert.Equal("¥1,234,567,890", GlobaleData.MoneySplit("1234567890"));
        //超过 10 位：前五位加单位
        Assert.Equal("¥12.345 十亿", GlobaleData.MoneySplit("12345678901"));
        Assert.Equal("¥98.765 百亿", GlobaleData.MoneySplit("987654321098"));
        // The second argument lowers the threshold, so even a six-digit value gets a unit.
        Assert.Equal("¥12.345 万", GlobaleData.MoneySplit("123456", 5));
        Assert.Equal("¥12.345 千极", GlobaleData.MoneySplit("12345" + new string('0', 48)));
        // One digit more than the 53-digit value above is written with a power of ten instead of a
        // named unit.
        Assert.Equal("¥12.345 ×10^52", GlobaleData.MoneySplit("12345" + new string('0', 49)));
    }

    [Fact]
    public void CuisineNumbers()
    {
        ProduceInfo p0 = new ProduceInfo(ProduceType.ProduceType_0);
        ProduceInfo p7 = new ProduceInfo(ProduceType.ProduceType_7);
        //收益间隔：1-4 级每级减 1，之后每 30 级减 1，不低于三分之一
        int[] cd = { 1, 16, 4, 13, 29, 13, 30, 12, 2000, 5 };
        // The pairs are (level, interval); level 1 gives 16 and each level up to 4 subtracts one,
        // giving 13. At 30 the interval drops to 12, and at 2000 it reaches the floor of 5, which
        // is 16/3 truncated.
        for (int i = 0; i < cd.Length; i += 2) { Assert.Equal(cd[i + 1], p0.GetProfitCD(cd[i])); }
        Assert.Equal(38, p7.GetProfitCD(1));
        // For p7 the floor is 38/3 = 12.67, truncated to 12.
        Assert.Equal(12, p7.GetProfitCD(2000));
        //基础收益：初始 x 菜谱倍数 + 每级 + 级/2，收益等级封顶 2000
        Assert.Equal(1085, p0.GetBaseProfitBy_UnLockCaoPu_Makelvl(2, 10));
        // A make level of 2500 is past the 2000 cap and is computed as 2000.
        Assert.Equal(201020, p0.GetBaseProfitBy_UnLockCaoPu_Makelvl(1, 2500));
        Assert.Equal(32412, p7.GetBaseProfitBy_UnLockCaoPu_Makelvl(3, 25));
        // Unlock costs are BigInteger, so they are compared as strings.
        Assert.Equal("75750", new ProduceInfo(ProduceType.ProduceType_1).GetUnLockMoney().ToString());
        Assert.Equal("12205000", p7.GetUnLockMoney().ToString());
        //制作等级：升级时间、花费；收益等级：升级花费
        int[] up = { 10, 60, 11, 240, 20, 420, 21, 1730, 90, 7250, 91, 11010 };
        for (int i = 0; i < up.Length; i += 2)
        {
            p0.SetUseProLvl(up[i]);
            Assert.Equal(up[i + 1], p0.GetUpGradeCD());
        }
        long[] cost = { 1, 1200, 19, 39780, 20, 184500, 70, 35335000, 100, 807520000 };
        long[] make = { 1, 600, 9, 4620, 10, 10250, 99, 498450, 100, 810400, 2000, 403680000 };
        // make has six pairs and cost has five; the i < cost.Length guard skips the cost check on
        // the last pass, when i is 10.
        for (int i = 0; i < make.Length; i += 2)
        {
            if (i < cost.Length)
            {
                p0.SetUseProLvl((int)cost[i]);
                Assert.Equal(cost[i + 1].ToString(), p0.GetUpGradeMoney().ToString());
            }
            p0.SetUseMakeLvl((int)make[i]);
            Assert.Equal(make[i + 1].ToString(), p0.GetMakeUpGradeMoney().ToString());
        }
    }

    [Fact]
    public void LevelUpConditions()
    {
        Enter();
        ProduceInfo[] p = Enumerable.Range(0, 3).Select(i => Data.GetProduceInfo((ProduceType)i)).ToArray();
        //Lv.1 要 20000 元、声望 10、前三个菜系 2 级
        Data.AddShengWang(10);
        p[0].SetUseProLvl(2);
        p[1].SetUseProLvl(2);
        Assert.False(Data.CheckPersonalUpGrade());
        p[2].SetUseProLvl(2);
        // Leaves a balance of 19999 so that the money is one short.
        Data.DeductMoney(new BigInteger(88888 - 19999));
        Assert.False(Data.CheckPersonalUpGrade());
        Data.AddMoney(new BigInteger(1));
        // Now the money is enough but reputation falls to 9, so the check fails again.
        Data.AddShengWang(-1);
        Assert.False(Data.CheckPersonalUpGrade());
        Assert.Equal(PersonalLvl.PersonalLvl_0, Data.PersonLvl);
        Assert.Equal("20000", Data.GetPersionMoney().ToString());
        Data.AddShengWang(1);
        Assert.True(Data.CheckPersonalUpGrade());
        // A second check right after the level-up fails, because the next level's conditions are
        // not met.
        Assert.False(Data.CheckPersonalUpGrade());
        Assert.Equal(PersonalLvl.PersonalLvl_1, Data.PersonLvl);
        Assert.Equal("60000", Data.GetPersionMoney().ToString());
        //最高级：不再查、不再升
        for (int i = 1; i < 10; i++) { Data.PersonUpLvl(); }
        Assert.False(Data.CheckPersonalUpGrade());
        Assert.Equal(PersonalLvl.PersonalLvl_10, Data.PersonLvl);
    }

    [Fact]
    public void SaveRoundTrip()
    {
        Enter();
        // The name is saved as written; the filter is applied only when it is loaded.
        Data.PersonalName = "屌丝傻逼";
        Data.SetZhunshiState(0);
        Data.SetZhunshiState(2);
        Data.SetGetCar(3);
        Data.SetGetShaTan(9);
        Data.SetSignInDay(true);
        Data.SetIsAdsGuaJi(true);
        // 3000 seconds, plus 300 from the editname_0 reward claimed below, is what makes the
        // expected 3295 to 3300 after loading.
        Data.AddDoubleJiaSuTimeEvent(3000);
        Data.BeginJiuHuiEvent(1f);
        ProduceInfo p2 = Data.GetProduceInfo(ProduceType.ProduceType_2);
        p2.UnLockEvent();
        p2.SetUseProLvl(12);
        p2.SetUseMakeLvl(40);
        p2.UnLockCaiPu();
        p2.UnLockCaiPu();
        // This one-second upgrade is read back as an upgrade time of 255 to 260.
        p2.BeginUpgrade(1f);
        ChengJiuManager cj = Data.ChengJiuM;
        for (int i = 0; i < 5; i++) { cj.AddEditNameCount(); }
        for (int i = 0; i < 3; i++) { cj.AddPlayAdsCount(); }
        cj.GetChengJiuInfo(ChengJiuType.ChengJiuType_editname_0).CheckUpdate();
        cj.GetChengJiuInfo(ChengJiuType.ChengJiuType_editname_0).GetReward();
        Data.AddShengWang(100);
        // Runs the achievement update so that the 100 reputation marks sw_0 as finished before
        // saving.
        cj.UpdateEvent(0);
        int key = cj.GetKeyIndex();
        Data.SaveGame();

        // Clears the engine and rebuilds the scene so that Enter loads everything from disk.
        Engine.Clear();
        Player.BuildScene();
        Enter();
        //名字载入时过滤两字以上的敏感词
        Assert.Equal("屌丝**", Data.PersonalName);
        Assert.Equal(70, Data.GetZhuanShiBuffRate());
        Assert.True(Data.IsGetCar(3) && !Data.IsGetCar(2) && Data.IsGetShaTan(9));
        Assert.False(Data.IsCanSignIn());
        //载入后广告挂机标记清掉，只留给离线弹窗
        Assert.False(Data.IsAdsGuaJi());
        Assert.True(Data.IsAdsGuaJi_Temp);
        Assert.InRange(Data.GetDoubleJiaSuTime(), 3295, 3300);
        Assert.InRange(Data.GetJiuHuiTime(), 1075, 1080);
        p2 = Data.GetProduceInfo(ProduceType.ProduceType_2);
        Assert.True(p2.IsOpen);
        Assert.Equal(12, p2.GetProduceLvl());
        Assert.Equal(40, p2.GetMakeLvl());
        // Two calls to UnLockCaiPu leave the index at 3.
        Assert.Equal(3, p2.UnLockCaiPuIndex);
        Assert.InRange(p2.GetUpgradeTime(), 255f, 260f);
        cj = Data.ChengJiuM;
        Assert.Equal(3, cj.GetPlayAdsCount());
        Assert.Equal(5, cj.GetEditNameCount());
        Assert.Equal(key, cj.GetKeyIndex());
        ChengJiuInfo e0 = cj.GetChengJiuInfo(ChengJiuType.ChengJiuType_editname_0);
        ChengJiuInfo sw0 = cj.GetChengJiuInfo(ChengJiuType.ChengJiuType_sw_0);
        Assert.True(e0.IsFinish && e0.IsGet);
        Assert.True(sw0.IsFinish && !sw0.IsGet);
    }

    //游戏存档手改见 Jobs1To8Tests.GarbledSaveStartsNewGame；这里是成就存档
    [Fact]
    public void HandEditedAchievementsRejected()
    {
        Enter();
        Data.ChengJiuM.AddPlayAdsCount();
        Data.SaveGame();
        string s = File.ReadAllText(CjPath);
        // Changes one character at a third of the way through, to A or B, so the text always
        // differs from the original.
        int at = s.Length / 3;
        File.WriteAllText(CjPath, s.Substring(0, at) + (s[at] == 'A' ? 'B' : 'A') + s.Substring(at + 1));
        Engine.Clear();
        Player.BuildScene();
        Enter();
        // The edited achievement file is thrown away and the count is 0, yet the game still
        // starts.
        Assert.Equal(0, Data.ChengJiuM.GetPlayAdsCount());
        Assert.True(Shows("funcUI/top/totalMoney"));
    }

    [Fact]
    public void NameWithBracesOrQuotesSaves()
    {
        Enter();
        // Braces, a quote, an ampersand and angle brackets must survive SaveFile and OpenFile
        // unchanged.
        Data.EditPersonName("老{王}\"&<店>");
        Data.SaveFile();
        Assert.True(Data.OpenFile());
        Assert.Equal("老{王}\"&<店>", Data.PersonalName);
    }

    //数据校验的 key 不改动游戏的随机数
    [Fact]
    public void DateKeyKeepsRandom()
    {
        // After reseeding with 7, GetDateKey is called before the next draw; getting the same draw
        // proves it leaves Unity's shared random state untouched, and a second call gives the same
        // key.
        UnityEngine.Random.InitState(7);
        int draw = UnityEngine.Random.Range(0, 1000000);
        UnityEngine.Random.InitState(7);
        int key = GlobaleData.GetDateKey(5);
        Assert.Equal(draw, UnityEngine.Random.Range(0, 1000000));
        Assert.Equal(key, GlobaleData.GetDateKey(5));
    }

    [Fact]
    public void AchievementRewardsOnce()
    {
        Enter();
        ChengJiuManager cj = Data.ChengJiuM;
        for (int i = 0; i < 4; i++) { cj.AddEditNameCount(); }
        // Four renames do not finish editname_0; the fifth one below does.
        Assert.False(cj.GetChengJiuInfo(ChengJiuType.ChengJiuType_editname_0).CheckUpdate());
        cj.AddEditNameCount();
        for (int i = 0; i < 5; i++) { cj.AddPlayAdsCount(); }
        Data.PersonUpLvl();
        cj.UpdateEvent(0);
        Do("call FuncUI.ClickFunc 4");
        void Get(int n) => Do("click Game/chengjiuUI/list/content/cellPrefab(Clone)[" + n + "]/get");
        //金钱（晋升 Lv.1）、双倍时间（改名 5 次）、钻石（广告 5 次）
        Get(0);
        // 98888 is 10000 above the 88888 balance the other tests start from.
        Assert.Equal("98888", Data.GetPersionMoney().ToString());
        Get(22);
        Assert.True(Shows(Lg(292, cj.GetChengJiuInfo(ChengJiuType.ChengJiuType_editname_0).GetName())));
        Assert.Equal(300, Data.GetDoubleJiaSuTime());
        Get(10);
        Assert.Equal(5, Data.GetShowZhunshiNum());
        //再领、领未完成的：都不给
        foreach (int n in new[] { 0, 22, 10, 23, 1 }) { Get(n); }
        Assert.Equal("98888", Data.GetPersionMoney().ToString());
        Assert.Equal(300, Data.GetDoubleJiaSuTime());
        Assert.Equal(5, Data.GetShowZhunshiNum());
        Assert.Equal(3, cj.GetChengJiuList(new List<CellDataInfo>()));
    }

    /// <summary>
    /// A test event that logs its name, marks itself done only when finish is set, and reports
    /// handled as its result.
    /// </summary>
    class Ev(List<string> log, string name, float delay, bool finish = true, bool handled = true) : GameEvent(delay)
    {
        public override bool Run()
        {
            log.Add(name);
            if (finish) { IsDone = true; }
            return handled;
        }
    }

    [Fact]
    public void EventQueue()
    {
        GameEventManager q = new GameEventManager();
        List<string> log = new List<string>();
        //按顺序，每次更新只跑一个；没做完的（等弹窗）挡住后面的
        Ev a = new Ev(log, "a", 0.1f), p = new Ev(log, "p", 0.1f, finish: false), b = new Ev(log, "b", 0.1f);
        q.AddGameEvent(a);
        q.AddGameEvent(p);
        q.AddGameEvent(b);
        // Each update runs one event: a finishes, and p runs twice without finishing, which blocks
        // b.
        for (int i = 0; i < 3; i++) { Assert.True(q.UpdateEvent(0.2f)); }
        Assert.Equal("a p p", string.Join(" ", log));
        Assert.Same(p, q.TopGameEvent());
        // Stopping p lets b run on the next update and empties the queue.
        p.Stop();
        Assert.True(q.UpdateEvent(0.2f));
        Assert.Equal("a p p b", string.Join(" ", log));
        Assert.Null(q.TopGameEvent());
        //延时
        Ev c = new Ev(log, "c", 1f);
        q.AddGameEvent(c);
        // c's 1-second delay is not reached at 0.5 seconds, so nothing runs and the result is
        // false; the second 0.5 reaches it.
        Assert.False(q.UpdateEvent(0.5f));
        Assert.True(q.UpdateEvent(0.5f));
        Assert.Equal("c", log.Last());
        //跑了但没处理（如无收益的广告奖励）：同一次更新接着跑下一个
        Ev s = new Ev(log, "s", 0.1f, finish: false, handled: false), d = new Ev(log, "d", 0.1f);
        q.AddGameEvent(s);
        q.AddGameEvent(d);
        // s is not handled, so d runs in the same update; s is not done and stays at the top.
        Assert.True(q.UpdateEvent(0.2f));
        // Skips the five earlier entries: a, p, p, b and c.
        Assert.Equal("s d", string.Join(" ", log.Skip(5)));
        Assert.Same(s, q.TopGameEvent());
        q.RemoveAllEvent();
        Assert.Null(q.TopGameEvent());
        // An empty queue runs nothing and returns false.
        Assert.False(q.UpdateEvent(1f));
    }

    [Fact]
    public void NetworkTimeParsing()
    {
        Func<string, DateTime> bj = Game.Instance.NetWorkTime.GMT2Local;
        DateTime t = new DateTime(2026, 12, 18, 19, 50, 47);
        // The times are converted to UTC+8, so 11:50:47 GMT becomes 19:50:47.
        Assert.Equal(t, bj("Fri, 18 Dec 2026 11:50:47 GMT"));
        // Adding eight hours to 20:00 GMT moves the result to 04:00 on the following day.
        Assert.Equal(new DateTime(2026, 12, 19, 4, 0, 0), bj("Fri, 18 Dec 2026 20:00:00 GMT"));
        // A value that already carries +0800 keeps its clock time, and +0000 is treated like GMT.
        Assert.Equal(t, bj("Fri, 18 Dec 2026 19:50:47 +0800"));
        Assert.Equal(t, bj("Fri, 18 Dec 2026 11:50:47 +0000"));
        Assert.Equal(t, bj("Fri, 18 Dec 2026 19:50:47 GMT+0800"));
        // Unparsable text and an impossible day both give DateTime.MinValue.
        Assert.Equal(DateTime.MinValue, bj("not a date"));
        Assert.Equal(DateTime.MinValue, bj("Fri, 32 Dec 2026 11:50:47 GMT"));
    }

    [Fact]
    public void WordFilterRules()
    {
        // A wrapper that returns only the filtered text, with the filter's default options unless
        // they are overridden.
        string F(string text, int limitlen = 1, bool ignoreCase = false, bool skipSpace = false, string rep = "*")
        {
            WordFilter.filter(text, out string r, limitlen, ignoreCase, skipSpace, rep);
            return r;
        }
        Assert.True(WordFilter.filter("你是傻逼吧", out string r));
        Assert.Equal("你是**吧", r);
        Assert.False(WordFilter.filter("好人", out r));
        Assert.Equal("好人", r);
        // A null input gives an empty string.
        Assert.Equal("", F(null));
        //短于 limitlen 的词不查
        Assert.Equal("*丝", F("屌丝"));
        Assert.False(WordFilter.filter("屌丝", out r, limitlen: 2));
        // With limit 3, the leading two-character word is left alone and only the trailing
        // three-character word is masked.
        Assert.Equal("傻逼***", F("傻逼他妈的", 3));
        //大小写、夹空白、替换串
        Assert.Equal("FuCk you", F("FuCk you"));
        // Matching is case-sensitive unless ignoreCase is set, in which case all four letters are
        // masked.
        Assert.Equal("**** you", F("FuCk you", ignoreCase: true));
        Assert.Equal("傻 逼", F("傻 逼"));
        // With skipSpace, a word split by a space still matches; the space itself is kept.
        Assert.Equal("* *", F("傻 逼", skipSpace: true));
        // The replacement string is inserted once for each masked character, giving five copies
        // here, and the "!" is kept.
        Assert.Equal("[x][x][x][x][x]!", F("王八蛋混蛋!", rep: "[x]"));
    }
}
