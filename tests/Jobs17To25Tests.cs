/*
 * Drives the game through its own UI handlers and checks the result on screen, in the save files
 * and in game state. It covers one-key upgrading, the diamond shop, idle mode with offline income,
 * the purchase dialog with activation codes, timed events, the anti-cheat check, ad rotation,
 * saving and restoring, other-game links, and toasts and popups. Each test starts a scene through
 * the GameTest base and often moves time forward by hand with UpdateEvent or the time server's
 * Ahead offset. Some tests restart by clearing the engine and rebuilding the scene. Private ad
 * state is reached through reflection, and opened links are read back from redirected console
 * output.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using BigInteger2;
using UnityEngine;
using Xunit;

public class Jobs17To25Tests : GameTest
{
    /// <summary>
    /// Path to the first cuisine cell in the main list; callers add "[i]" to pick a cell by index.
    /// </summary>
    const string Cell = "Game/funcUI/Scroll View/content/cellPrefab(Clone)";
    const string Other = "Game/otherUI/cellsPlane/othercellPrefab(Clone)";
    /// <summary>
    /// Ends in a slash so that child names such as "title" or "btnlist/0/Text" can be appended
    /// directly.
    /// </summary>
    const string Pop = "Game/popBox/plane/";

    static bool Popup => Game.Instance.PopBox.IsShowIng();
    static string SavePath(string name) => Path.Combine(Application.persistentDataPath, name);

    /// <summary>
    /// Checks that a popup is open and compares its title, its text and the label of its first
    /// button; the two other button slots are not checked here.
    /// </summary>
    static void AssertPopup(string title, string des, string button)
    {
        Assert.True(Popup);
        Assert.Equal(title, TextAt(Pop + "title"));
        Assert.Equal(des, TextAt(Pop + "des"));
        Assert.Equal(button, TextAt(Pop + "btnlist/0/Text"));
    }

    //广告管理器里的广告位：0 激励视频，1 全屏视频，2 第二批全屏视频
    static AdsCellBaseInfo AdCell(int i)
    {
        // GetField returns null if the private field is renamed, so any caller would then fail
        // with a NullReferenceException rather than a clear message.
        FieldInfo f = typeof(AdsManager).GetField("adsCellInfoList", BindingFlags.Instance | BindingFlags.NonPublic);
        return ((List<AdsCellBaseInfo>)f.GetValue(AdsManager.Instance))[i];
    }

    //替身的 Application.OpenURL 打印 "OpenURL: <url>"
    static string[] Urls(Action action)
    {
        // Console.Out is restored in finally, so an action that throws does not leave later output
        // going into the StringWriter.
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try { action(); }
        finally { Console.SetOut(old); }
        // Each match takes the run of non-whitespace characters after the marker, so the array
        // holds the URLs in the order they were opened; it is empty if nothing was opened.
        return Regex.Matches(sw.ToString(), "OpenURL: (\\S+)").Select(m => m.Groups[1].Value).ToArray();
    }

    /// <summary>
    /// ClickEvent type -1 is the unlock click; UnlockCuisine in Jobs1To8Tests shows it taking the
    /// unlock cost and opening the cuisine.
    /// </summary>
    static void Unlock(int i) => Do($"call {Cell}[{i}] ScroViewCell.ClickEvent -1");

    [Fact]
    public void OneKeyUpgrade()
    {
        Enter();
        Assert.False(Shows("Game/funcUI/yijiansjNode"));
        //前提：钱和声望够升到 1 级
        Data.AddMoney(new BigInteger(1000000));
        Data.AddShengWang(10);
        // Unlocks each of the first three cuisines, starts its upgrade (type 2) and confirms the
        // popup. This brings all three to level 2 after the upgrades finish.
        for (int i = 0; i < 3; i++)
        {
            Unlock(i);
            Do($"call {Cell}[{i}] ScroViewCell.ClickEvent 2");
            Do("call PopBox.BtnClickEvent 0");
        }
        // The first upgrade takes 15 seconds (see UpgradeCuisineLevel), so one 16-second step
        // finishes all three upgrades, and the player-level check can then pass.
        Game.Instance.UpdateEvent(16f);
        Assert.Equal(PersonalLvl.PersonalLvl_1, Data.PersonLvl);
        Assert.True(Shows("Game/funcUI/yijiansjNode"));

        //满级的菜系钱够也不再升级
        Cuisine(2).SetUseProLvl(100);
        // t is only there for the ref parameter and is not read afterwards.
        int t = 0;
        Data.AddMoney(Cuisine(2).GetUpGradeCostInfo(ref t));
        // Slot 0 is the rewarded video. The one-key popup offers a 90% time cut, so the test waits
        // for the ad to be ready before it confirms.
        Until(() => AdCell(0).IsReday());
        Do("call FuncUI.YiJianSJClick");
        AssertPopup(Lg(317), Lg(318, 90), Lg(246));
        Do("call PopBox.BtnClickEvent 0");
        Until(() => !Popup, 15);
        Assert.Equal(100, Cuisine(2).GetProduceLvl());
        Assert.True(Cuisine(2).IsUpgradeFinish());
        for (int i = 0; i < 2; i++)
        {
            // Cuisines 0 and 1 were upgraded again by the one-key action, while cuisine 2 at level
            // 100 was skipped even though there was enough money for it.
            Assert.Equal(2, Cuisine(i).GetProduceLvl());
            //2 级升级要 20 秒，缩短 90% 只剩 2 秒
            Assert.InRange(Cuisine(i).GetUpgradeTime(), 0.5f, 2f);
        }
    }

    [Fact]
    public void ZhuanshiShop()
    {
        Enter();
        Unlock(0);
        Do("call FuncUI.OtherClick");
        // With the starting 4 diamonds, buying item 0 is refused with toast 299, and the diamond
        // count stays the same.
        Do($"call {Other}[0] OtherCell.ClickEvent");
        Assert.Equal(Lg(299), Toast);
        Assert.Equal(4, Data.GetShowZhunshiNum());

        // Adds 396 to the starting 4 for a total of 400. Item 0 then leaves 390, so it cost 10;
        // item 3 leaves 90, so it cost 300.
        Data.AddZhunShi(396);
        long perSecond = Data.GetPerSecondProfit();
        long money = Money;
        Do($"call {Other}[0] OtherCell.ClickEvent");
        // Item 0 pays exactly one hour of the current per-second profit: perSecond × 3600.
        Assert.Equal(money + perSecond * 3600, Money);
        Assert.Equal(Lg(301, GlobaleData.MoneySplit((perSecond * 3600).ToString())), Toast);
        Assert.Equal(390, Data.GetShowZhunshiNum());

        Do($"call {Other}[3] OtherCell.ClickEvent");
        Assert.Equal(Lg(300), Toast);
        Assert.Equal(90, Data.GetShowZhunshiNum());
        // After buying item 3, its cell shows "have" instead of "get", and the bonus text reads
        // 1000%.
        Assert.True(Shows(Other + "[3]/have"));
        Assert.False(Shows(Other + "[3]/get"));
        Assert.Equal(Lg(285, "1000%"), TextAt("Game/otherUI/addbufftext"));
        //基础收益 120/16 秒，加成 10 倍
        Assert.Equal(120 * 11 / 16, Data.GetPerSecondProfit());
    }

    [Fact]
    public void IdleModeAndOfflineIncome()
    {
        Enter();
        Unlock(0);
        Do("call FuncUI.GuaJiClick");
        Assert.Equal(Lg(304, 100), TextAt("Game/guajiUI/destext"));
        // Switches off the watch-an-ad option before confirming idle mode.
        Do("toggle Game/guajiUI/isSelAdsNode off");
        Do("call GuaJiUI.SureClick");
        Assert.True(File.Exists(SavePath("makemoney.xml")));
        // The countdown text starts at 3. The test waits for it to reach 1 and then for the engine
        // to quit.
        Assert.Equal(Lg(307, 3), TextAt("Game/guajiUI/destext"));
        Until(() => Shows(Lg(307, 1)));
        Until(() => Engine.HasQuit);

        //离开 60 小时：只算 48 小时，没看广告只有 50%
        Server.Ahead = TimeSpan.FromHours(60);
        // Clearing the engine and rebuilding the scene simulates a relaunch that reads the save
        // written when idle mode was confirmed.
        Engine.Clear();
        Player.BuildScene();
        Enter();
        Assert.Equal(48 * 3600, Data.OffLineTime);
        // Worked out: 48 × 3600 = 172800 seconds; 172800 / 16 = 10800 rounds; 10800 × 60 = 648000.
        long profit = 48 * 3600 / 16 * 60;
        Assert.Equal(profit.ToString(), Data.OffLineProfit.ToString());
        Until(() => Popup);
        AssertPopup(Lg(282), Lg(281, 50, GlobaleData.MoneySplit(profit.ToString())), Lg(309));

        Until(() => AdCell(0).IsReday());
        long money = Money;
        Do("call PopBox.BtnClickEvent 0");
        Until(() => !Popup, 15);
        Assert.Equal(Lg(310), Toast);
        // The upper bound allows for normal income that arrives while the ad plays.
        Assert.InRange(Money - money, profit, profit + 500);
    }

    [Fact]
    public void ShopAndActivationCode()
    {
        Enter();
        Do("call FuncUI.AddMoenyClick");
        // Each shop cell must show its title formatted with its amount, and its price prefixed
        // with ¥.
        for (int i = 0; i < LgManager.GetBuyCellSize(); i++)
        {
            BuyCellInfo item = LgManager.GetBuyCellInfo(i);
            Assert.Contains($"buycellPrefab(Clone)[{i}]/name: \"{string.Format(item.title, item.num)}\"\n", Screen);
            Assert.Contains($"buycellPrefab(Clone)[{i}]/icon/price: \"¥{item.price}\"", Screen);
        }
        // Clicking shop item 1 opens the purchase dialog. Its text is built from the same item's
        // title, amount and price.
        Do("call Game/buyCellUI/cellsPlane/buycellPrefab(Clone)[1] BuyCell.ClickEvent");
        BuyCellInfo info = LgManager.GetBuyCellInfo(1);
        Assert.Equal(Lg(320, string.Format(info.title, info.num), info.price, GlobaleData.GetQQString()), TextAt("Game/removeadsui/desText"));

        //空码：什么都不做
        Do("call RemoveadsUI.BtnClickEvent 0");
        Assert.Null(Toast);
        //错码（长度不对、长度对）都拒绝，对话框留着
        foreach (string code in new[] { GlobaleData.GetServerStr(""), "12345678" })
        {
            Do("type Game/removeadsui/plane/inputNode/InputField " + code);
            Do("call RemoveadsUI.BtnClickEvent 0");
            Assert.Equal("激活码错误！", Toast);
            Assert.True(Game.Instance.RemoveadsUI.IsShowIng());
        }
        // Rejected codes grant nothing, so the starting 4 diamonds are unchanged.
        Assert.Equal(4, Data.GetShowZhunshiNum());
        // Button 1 closes the purchase dialog without entering a code.
        Do("call RemoveadsUI.BtnClickEvent 1");
        Assert.False(Game.Instance.RemoveadsUI.IsShowIng());
    }

    [Fact]
    public void TimedEvents()
    {
        Enter();
        Unlock(0);
        long perSecond = Data.GetPerSecondProfit();
        // The first event fires at exactly 60 seconds: 59 seconds is not enough, and one more
        // second is.
        Data.GameEventM.UpdateEvent(59f);
        Assert.False(Popup);
        Data.GameEventM.UpdateEvent(1f);
        Assert.True(Popup);
        Assert.Equal(Lg(64), TextAt(Pop + "title"));
        Assert.Contains(Lg(302, 32, 1, 3), TextAt(Pop + "des"));
        Assert.Equal(Lg(124), TextAt(Pop + "btnlist/0/Text"));

        //关掉：下一次在 60+70 秒后（看了广告是 60+60）；其间 2 分钟自动存档
        Do("call PopBox.BtnClickEvent -1");
        Assert.False(Popup);
        Data.GameEventM.UpdateEvent(119f);
        Assert.False(File.Exists(SavePath("makemoney.xml")));
        Data.GameEventM.UpdateEvent(10f);
        Assert.True(File.Exists(SavePath("makemoney.xml")));
        Assert.False(Popup);
        // Worked out: 119 + 10 + 1 = 130 seconds after closing, which is 60 + 70.
        Data.GameEventM.UpdateEvent(1f);
        Assert.True(Popup);

        Until(() => AdCell(0).IsReday());
        long money = Money;
        int zs = Data.GetShowZhunshiNum();
        Do("call PopBox.BtnClickEvent 0");
        Until(() => !Popup, 15);
        string pattern = "^" + Regex.Escape(Lg(125, "\u0001")).Replace("\u0001", "¥([0-9,]+)") + "," + Regex.Escape(Lg(294)) + " x([0-9])$";
        Match m = Regex.Match(Toast, pattern);
        Assert.True(m.Success, Toast);
        long add = long.Parse(m.Groups[1].Value.Replace(",", ""));
        //第二次：每秒收益 × 60 × (10+4) ~ (15+4)
        Assert.InRange(add, perSecond * 60 * 14, perSecond * 60 * 19);
        Assert.InRange(Money - money, add, add + 500);
        // The diamond gain shown in the toast must match the change in the diamond count.
        Assert.Equal(zs + int.Parse(m.Groups[2].Value), Data.GetShowZhunshiNum());
    }

    [Fact]
    public void AntiCheatCheck()
    {
        Enter();
        //正常数值：检查跑过一次，不弹窗，之后不再检查
        for (int t = 0; t < 800; t += 10) Data.GameEventM.UpdateEvent(10f);
        Assert.False(Popup);
        // The check has already run during the first 800 seconds, so these 6000 diamonds raise no
        // popup in this session.
        Data.AddZhunShi(6000);
        for (int t = 0; t < 800; t += 10) Data.GameEventM.UpdateEvent(10f);
        Assert.False(Popup);

        //下次进入游戏重新登记：5000 以上钻石却几乎没看广告
        Restart();
        Enter();
        // Worked out: the starting 4 plus 6000 = 6004, kept across the restart.
        Assert.Equal(6004, Data.GetShowZhunshiNum());
        // Stops as soon as the popup appears, so time does not keep running after the check fires.
        for (int t = 0; t < 800 && !Popup; t += 10) Data.GameEventM.UpdateEvent(10f);
        AssertPopup(Lg(316), Lg(314, GlobaleData.GetQQString()), Lg(315));
        // The anti-cheat popup has no close button; its only way out is the button, which opens
        // exactly one page and quits.
        Assert.False(Shows("Game/popBox/closeBtn"));
        Assert.Equal(new[] { GlobaleData.GetGameURl(MyPlatformType.Platform_Tap) }, Urls(() => Do("call PopBox.BtnClickEvent 0")));
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void Ads()
    {
        //前一天播到了全屏广告：新的一天从激励视频重新开始
        int today = (DateTime.Now - DateTime.MinValue).Days;
        PlayerPrefs.SetInt("playDays", today - 1);
        PlayerPrefs.SetInt("curShowType", 1);
        PlayerPrefs.SetInt("curPlayCount", 1);
        Load();
        Until(() => AdCell(0).IsReday());
        Assert.False(AdCell(1).IsReday());
        Assert.Equal(today, PlayerPrefs.GetInt("playDays", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("curShowType", -1));
        Assert.Equal(0, PlayerPrefs.GetInt("curPlayCount", -1));

        //激励视频看了 6 秒就关掉，没有验证奖励：没有奖励
        Do("call LoadUI.GoToGame");
        Do("call FuncUI.DoubleJiaSuClick");
        Do("call PopBox.BtnClickEvent 0");
        Do("wait 6");
        // Reaches the rewarded ad's listener through private fields and calls OnAdClose directly.
        // This simulates a close before any reward is verified.
        BindingFlags field = BindingFlags.Instance | BindingFlags.NonPublic;
        object ad = typeof(AdsCellInfo).GetField("rewardAd", field).GetValue(AdCell(0));
        ((ByteDance.Union.IRewardAdInteractionListener)ad.GetType().GetField("listener", field).GetValue(ad)).OnAdClose();
        Assert.Equal(0, Data.GetDoubleJiaSuTime());
        Assert.Equal(0, Data.ChengJiuM.GetPlayAdsCount());

        //今天第 100 个激励视频之后换成全屏广告
        Engine.Clear();
        // The saved count is set to 99, so one more rewarded video makes 100 for the day and moves
        // the rotation on.
        PlayerPrefs.SetInt("curPlayCount", 99);
        Player.BuildScene();
        Enter();
        Until(() => AdCell(0).IsReday());
        Do("call FuncUI.DoubleJiaSuClick");
        Do("call PopBox.BtnClickEvent 0");
        Until(() => !Popup, 15);
        // The double-speed time is about an hour. The lower bound allows for seconds that pass
        // before the check.
        Assert.InRange(Data.GetDoubleJiaSuTime(), 3500, 3600);
        Assert.Equal(1, Data.ChengJiuM.GetPlayAdsCount());
        Assert.Equal(1, PlayerPrefs.GetInt("curShowType", -1));
        // Switching to the full-screen type resets the day's play count to 0.
        Assert.Equal(0, PlayerPrefs.GetInt("curPlayCount", -1));

        //没有准备好的广告
        Assert.False(AdCell(0).IsReday() || AdCell(1).IsReday());
        int jiasu = Data.GetDoubleJiaSuTime();
        Do("call FuncUI.DoubleJiaSuClick");
        Do("call PopBox.BtnClickEvent 0");
        // With no ad ready in either slot, confirming only shows the load-error message.
        Assert.Equal(LgManager.GetPlayAdsLog(AdsState.AdsState_loadError), Toast);

        //全屏广告播放不到 4 秒就报告播完
        Until(() => AdCell(1).IsReday());
        Do("call PopBox.BtnClickEvent 0");
        // Reports playOk and then close straight away, with no time in between. This gives toast
        // 394, no added double-speed time and no extra counted ad.
        AdCell(1).LoadFinish(AdsState.AdsState_playOk);
        AdCell(1).LoadFinish(AdsState.AdsState_close);
        Assert.Equal(Lg(394), Toast);
        Assert.InRange(Data.GetDoubleJiaSuTime(), jiasu - 5, jiasu);
        Assert.Equal(1, Data.ChengJiuM.GetPlayAdsCount());

        //今天第 2 个全屏广告之后换成第二批全屏广告
        Engine.Clear();
        // A saved count of 2 full-screen ads for the day makes the rebuilt scene load slot 2
        // instead of slots 0 and 1.
        PlayerPrefs.SetInt("curPlayCount", 2);
        Player.BuildScene();
        Load();
        Until(() => AdCell(2).IsReday());
        Assert.False(AdCell(0).IsReday() || AdCell(1).IsReday());
        Assert.Equal(2, PlayerPrefs.GetInt("curShowType", -1));
    }

    [Fact]
    public void SaveAndRestore()
    {
        Enter();
        Unlock(0);
        // ClickEvent type 1 raises the income level. After the confirmation it goes from 1 to 2.
        Do($"call {Cell}[0] ScroViewCell.ClickEvent 1");
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(2, Cuisine(0).GetMakeLvl());
        //改名按下看广告就记一次（成就）
        Do("call FuncUI.EditNameClick");
        Do("type Game/inputUI/plane/inputNode/InputField 新餐厅");
        Do("call InputUI.BtnClickEvent 0");
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(1, Data.ChengJiuM.GetEditNameCount());

        Do("quit");
        string money = Data.GetPersionMoney().ToString();
        // Neither save file contains "<", so neither is written as plain XML text.
        foreach (string file in new[] { "makemoney.xml", "makemoney_chengjiu.xml" })
        {
            string text = File.ReadAllText(SavePath(file));
            Assert.DoesNotContain("kakaku", text);
            Assert.DoesNotContain("<", text);
        }
        Engine.Clear();
        Player.BuildScene();
        Enter();
        Assert.Equal(money, Data.GetPersionMoney().ToString());
        Assert.Equal(2, Cuisine(0).GetMakeLvl());
        Assert.True(Cuisine(0).IsOpen);
        Assert.False(Cuisine(1).IsOpen);
        Assert.Equal(1, Data.ChengJiuM.GetEditNameCount());

        //成就文件被改过（解密、改数、再加密）：不认
        Do("quit");
        string path = SavePath("makemoney_chengjiu.xml");
        string plain = ReadSave(path);
        // Sets the editname count to 99999. The NotEqual check below makes sure the pattern
        // actually matched.
        string changed = Regex.Replace(plain, "editname=\"(\\d+)\"", "editname=\"99999\"");
        Assert.NotEqual(plain, changed);
        WriteSave(path, changed);
        Engine.Clear();
        Player.BuildScene();
        Enter();
        // After the reload, the main save still restores the money while the achievement count
        // falls back to 0. The tampered achievement file is rejected on its own.
        Assert.Equal(money, Data.GetPersionMoney().ToString());
        Assert.Equal(0, Data.ChengJiuM.GetEditNameCount());
    }

    [Fact]
    public void OtherGamesAndLinks()
    {
        Load();
        string[] urls = Urls(() =>
        {
            Do("call LoadUI.GameClick");
            Do("call LoadUI.GameClick2");
            Do("call Game.GamesUrl");
            // InitInfo runs twice. The child count check below then shows that the second call
            // does not add a second set of cells.
            Do("call OtherGame.InitInfo");
            Do("call OtherGame.InitInfo");
            Do("call OtherGame/cellPrefab(Clone)[2] OtherGameCell.ClickEvent");
        });
        // The two InitInfo calls add no entry, so only the two load-screen clicks, the games link
        // and cell 2 open pages, in that order.
        Assert.Equal(new[] { "https://tap.example/app/100001", "https://tap.example/app/100002",
            "https://www.taptap.com/developer/YOUR_DEVELOPER_ID/apps", "https://tap.example/app/100005" }, urls);
        Assert.Equal("一笔消", TextAt("OtherGame/cellPrefab(Clone)[2]/name"));
        int n = (int)GameType.GameType_count;
        Assert.Equal(n, Engine.Roots.First(r => r.name == "OtherGame").transform.childCount);
        //每个游戏打开自己的页面
        urls = Urls(() => { for (int i = 0; i < n; i++) Do($"call OtherGame/cellPrefab(Clone)[{i}] OtherGameCell.ClickEvent"); });
        // With one cell for each game type, all n URLs opened must be different.
        Assert.Equal(n, urls.Distinct().Count());
    }

    [Fact]
    public void ToastsAndPopups()
    {
        Enter();
        //提示 2.5 秒后消失；新的提示重新计时
        Do("call FuncUI.OtherClick");
        Do($"call {Other}[5] OtherCell.ClickEvent");
        // After 1.5 seconds the first toast is still there. Clicking again restarts its 2.5-second
        // timer, which the stopwatch measures from the second click.
        Do("wait 1.5");
        Assert.Equal(Lg(299), Toast);
        Do($"call {Other}[5] OtherCell.ClickEvent");
        Stopwatch sw = Stopwatch.StartNew();
        Until(() => Toast == null, 5);
        Assert.InRange(sw.Elapsed.TotalSeconds, 2.4, 3.2);
        Do("call OtherUI.BackClick");

        //弹窗：标题、文字、有标题的按钮、关闭按钮；按下的按钮交给弹窗的处理
        Do("call FuncUI.DoubleJiaSuClick");
        AssertPopup(Lg(274), Lg(275), Lg(34));
        // This popup has only one button: slots 1 and 2 stay hidden.
        Assert.False(Shows(Pop + "btnlist/1"));
        Assert.False(Shows(Pop + "btnlist/2"));
        Assert.True(Shows("Game/popBox/closeBtn"));
        Do("call PopBox.BtnClickEvent -1");
        Assert.False(Popup);
        // Closing the popup with -1 grants no double-speed time.
        Assert.Equal(0, Data.GetDoubleJiaSuTime());
    }
}
