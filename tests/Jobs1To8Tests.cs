/*
 * Tests the loading screen and the first steps of play by calling UI handlers, reading the text on
 * screen and moving time with Game.UpdateEvent. The steps covered are loading, entering,
 * unlocking, income, both kinds of upgrade, recipes, and player levels with their targets. Each
 * test starts from the GameTest base. Restarts clear the engine and rebuild the scene, and two
 * tests rewrite the save file to check that it is rejected.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

//工作 1-8：载入、进入游戏、解锁菜系、收益、升级菜系、升级收益、菜谱、升级与目标
public class Jobs1To8Tests : GameTest
{
    const string Cells = "Game/funcUI/Scroll View/content/cellPrefab(Clone)";

    /// <summary>
    /// The cell's ClickEvent type selects the action: -1 unlocks, 1 raises the income level, 2
    /// starts a cuisine upgrade, and 3 opens the recipes.
    /// </summary>
    static void Click(int cell, int type) => Do("call " + Cells + "[" + cell + "] ScroViewCell.ClickEvent " + type);

    static void Pass(float seconds) => Game.Instance.UpdateEvent(seconds);

    /// <summary>
    /// Newlines are replaced with a literal backslash-n, so the expected text matches how the
    /// screen dump writes multi-line text.
    /// </summary>
    static bool Popup(int id, params object[] args) => Shows("popBox/plane/des: \"" + Lg(id, args).Replace("\n", "\\n") + "\"");

    //用 313 弹窗逐级升级（每级不到 60 秒）
    static void UpgradeTo(int cell, int level)
    {
        while (Cuisine(cell).GetProduceLvl() < level)
        {
            Click(cell, 2);
            Do("call PopBox.BtnClickEvent 0");
            // Checks that confirming really started the upgrade before moving time by exactly its
            // duration.
            Assert.False(Cuisine(cell).IsUpgradeFinish());
            Pass(Cuisine(cell).GetUpgradeTime());
        }
    }

    /// <summary>
    /// Unlike SavePath in Jobs17To25Tests, this uses SaveDir rather than
    /// Application.persistentDataPath.
    /// </summary>
    string SavePath => Path.Combine(SaveDir, "makemoney.xml");

    [Fact]
    public void LoadingRetriesWithoutTimeServer()
    {
        // Port 1 on the loopback address is not expected to accept connections, so the time
        // request fails and the retry popup 265 appears.
        Environment.SetEnvironmentVariable("UNITY_WEB_HOST", "http://127.0.0.1:1");
        Until(() => Popup(265));
        Assert.True(Shows("btnlist/0/Text: \"" + Lg(266) + "\""));
        Assert.False(Shows("loadui/gotogamebtn"));

        // Moves the time server 3 days ahead and sends requests to it. The retry button then lets
        // loading finish at 100%.
        Server.Ahead = TimeSpan.FromDays(3);
        Environment.SetEnvironmentVariable("UNITY_WEB_HOST", Server.Url);
        Do("call PopBox.BtnClickEvent 0");
        Until(() => Shows("loadui/gotogamebtn: button"));
        Assert.True(Shows("loadui/processText: \"100%\""));
        Assert.False(Game.Instance.PopBox.IsShowIng());
        //时间取自时间服务器（北京时间）
        TimeSpan off = Game.Instance.NetWorkTime.GetCurrentTime() - DateTime.UtcNow.AddHours(8).AddDays(3);
        // Worked out: the expected time is UTC + 8 hours + 3 days, and the game's clock must be
        // within 5 seconds of it.
        Assert.InRange(off.TotalSeconds, -5, 5);
    }

    [Fact]
    public void EnterNewGameOrSave()
    {
        Enter();
        Assert.Equal(88888, Money);
        Assert.Equal(PersonalLvl.PersonalLvl_0, Data.PersonLvl);
        string s = Screen;
        Assert.Contains("funcUI/top/hotel: \"不倒闭大" + Lg(327) + "\"", s);
        Assert.Contains("funcUI/top/totalMoney: \"" + Lg(46, Lg(19), "¥88,888") + "\"", s);
        Assert.Contains("funcUI/top/level: \"" + LgManager.GetPersonalLvlStr(0) + "\"", s);
        Assert.Contains("funcUI/top/shengwang: \"" + Lg(46, Lg(112), 0) + "\"", s);
        Assert.Contains("funcUI/top/zhuanshi: \"" + Lg(46, Lg(294), 4) + "\"", s);
        Assert.Contains(Cells + "/Panel/unlock/title: \"" + Lg(273, Cuisine(0).GetName()) + "\"", s);

        //有存档：载入
        Click(0, -1);
        Restart();
        Enter();
        Assert.Equal(68588, Money);
        Assert.True(Cuisine(0).IsOpen);
        Assert.True(Shows("totalMoney: \"" + Lg(46, Lg(19), "¥68,588") + "\""));

        //手改过的存档（金钱）被拒绝，开始新游戏
        Do("quit");
        string xml = ReadSave(SavePath);
        Assert.Contains("money=\"68588\"", xml);
        // Only the money attribute is changed. The game must then ignore the whole save and start
        // with 88888 again.
        WriteSave(SavePath, xml.Replace("money=\"68588\"", "money=\"99999999\""));
        EnterFreshGame();
    }

    //重开：存档不被认，开始新游戏
    static void EnterFreshGame()
    {
        Engine.Clear();
        Player.BuildScene();
        Enter();
        Assert.Equal(88888, Money);
        Assert.False(Cuisine(0).IsOpen);
    }

    //改了一个字、解不开的存档：同样开始新游戏
    [Fact]
    public void GarbledSaveStartsNewGame()
    {
        Enter();
        Click(0, -1);
        Do("quit");
        // Replaces only the first character of the save with '#'. The file can then no longer be
        // read, and the game falls back to a new game.
        File.WriteAllText(SavePath, "#" + File.ReadAllText(SavePath).Substring(1));
        EnterFreshGame();
    }

    [Fact]
    public void UnlockCuisine()
    {
        Enter();
        Assert.True(Shows(Cells + "/Panel/unlock/cost: \"¥20,300\""));
        Click(0, -1);
        Assert.Equal(88888 - 20300, Money);
        Assert.True(Cuisine(0).IsOpen);
        string s = Screen;
        Assert.Contains(Cells + "[0]/name: \"" + Cuisine(0).GetName() + " (Lv.1)\"", s);
        Assert.Contains(Cells + "[1]/Panel/unlock/title: \"" + Lg(273, Cuisine(1).GetName()) + "\"", s);
        // After the first cuisine is unlocked, only two cells are listed: the open one and the
        // next one to unlock.
        Assert.DoesNotContain(Cells + "[2]", s);
    }

    [Fact]
    public void IncomeEveryCd()
    {
        Enter();
        Click(0, -1);
        long m = Money;
        //鲁菜 Lv.1：每 16 秒 ¥120
        Pass(15);
        // After 15 of the 16 seconds, no income has arrived yet.
        Assert.Equal(m, Money);
        Pass(1);
        Assert.Equal(m + 120, Money);
        //帧（TurnBased）推进时间
        Pass(15.5f);
        Until(() => Money > m + 120);
        Assert.Equal(m + 240, Money);
        //双倍加速：8 秒一轮
        Data.DoubleJiaSuTimeEvent();
        Pass(8);
        Assert.Equal(m + 360, Money);
        //声望 100（+100%）和钻石加成 0（+1000%）
        Data.AddShengWang(100);
        Data.SetZhunshiState(0);
        Pass(8);
        // Worked out: the base, +100% and +1000% make 12 times the base, so 120 × 12 = 1440 in one
        // 8-second round.
        Assert.Equal(m + 360 + 120 * 12, Money);
    }

    [Fact]
    public void UpgradeCuisineLevel()
    {
        Enter();
        Click(0, -1);
        string name = Cuisine(0).GetName();
        long m = Money;
        Click(0, 2);
        // The first upgrade costs ¥1,200 and takes 15 seconds.
        Assert.True(Popup(313, name, "¥1,200", "00:00:15"));
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(m - 1200, Money);
        Assert.True(Shows(Cells + "[0]/upgrade/cost: \"00:00:15\""));
        //剩下不到 0.001 秒时也要升完
        Pass(14.9995f);
        // With 0.0005 seconds left, the level is still 1; the next step completes it.
        Assert.Equal(1, Cuisine(0).GetProduceLvl());
        Pass(1);
        Assert.Equal(2, Cuisine(0).GetProduceLvl());

        //Lv.10 升级要 60 秒：268，看广告缩短 90%
        UpgradeTo(0, 10);
        m = Money;
        Click(0, 2);
        // At level 10 the popup shows the cost, the 60-second time, the 90% cut and the 6-second
        // result.
        Assert.True(Popup(268, name, "¥21,700", "00:01:00", 90, "00:00:06"));
        Do("call PopBox.BtnClickEvent 0");
        Until(() => !Game.Instance.PopBox.IsShowIng(), 20);
        Assert.InRange(m - Money, 21700 - 120, 21700); //看广告时最多进账一轮 ¥120
        //弹窗说 6 秒；BeginUpgrade 把 0.1f * 60 截成 5 秒（见报告）
        Assert.InRange(Cuisine(0).GetUpgradeTime(), 5f, 6f);
        // Six seconds is enough for the upgrade to finish, whether its time is 5 or 6 seconds.
        Pass(6);
        Assert.Equal(11, Cuisine(0).GetProduceLvl());

        //钱不够：提示 69，不扣钱也不开始升级
        m = Money;
        Click(0, 2);
        // Button 1 goes the money route, which fails here.
        Do("call PopBox.BtnClickEvent 1");
        Assert.Equal(Lg(69), Toast);
        Assert.Equal(m, Money);
        Assert.True(Cuisine(0).IsUpgradeFinish());

        //满级 Lv.100：升级按钮消失
        Cuisine(0).SetUseProLvl(100);
        // A zero-length step is enough for the list to refresh and drop the upgrade button.
        Pass(0);
        Assert.False(Shows(Cells + "[0]/upgrade: button"));
    }

    [Fact]
    public void UpgradeIncomeLevel()
    {
        Enter();
        Click(0, -1);
        string name = Cuisine(0).GetName();
        long m = Money;
        Click(0, 1);
        // Raising the income level from 1 to 2 costs ¥600 and asks for confirmation.
        Assert.True(Popup(324, name, "¥600"));
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(m - 600, Money);
        Assert.Equal(2, Cuisine(0).GetMakeLvl());
        Assert.Equal(Lg(330), Toast);
        Until(() => Shows(Cells + "[0]/make/title: \"" + Lg(323) + "Lv.2\""), 2); //下一轮刷新列表
        //Lv.2、Lv.3 仍要确认
        for (int lv = 2; lv <= 3; lv++)
        {
            Click(0, 1);
            Assert.True(Game.Instance.PopBox.IsShowIng());
            Do("call PopBox.BtnClickEvent 0");
        }
        //Lv.4 起直接升级
        m = Money;
        Click(0, 1);
        Assert.False(Game.Instance.PopBox.IsShowIng());
        // From level 4 on there is no popup: the money drops by 2110 at once, and the level
        // becomes 5.
        Assert.Equal(m - 2110, Money);
        Assert.Equal(5, Cuisine(0).GetMakeLvl());
    }

    [Fact]
    public void Recipes()
    {
        const string R = "Game/caipuUI/list/content/cellPrefab(Clone)";
        Enter();
        Click(0, -1);
        string name = Cuisine(0).GetName();
        // Type 3 opens the recipe list for this cuisine.
        Click(0, 3);
        string s = Screen;
        Assert.Contains("caipuUI/titleText: \"" + Lg(325, name) + "\"", s);
        Assert.Contains("caipuUI/destitleText: \"" + Lg(329, 1) + "\"", s);
        Assert.Contains(R + "[0]/name: \"糖醋鲤鱼\"", s);
        Assert.Contains(R + "[0]/geticon", s);
        Assert.Contains(R + "[1]/name: \"九转大肠\"", s);
        Assert.Contains(R + "[1]/lock: \"" + Lg(326, name, 10) + "\"", s);
        Assert.DoesNotContain(R + "[1]/ublockcaipu", s);
        Assert.DoesNotContain(R + "[2]", s);
        Do("call CaiPuUI.BackClick");

        //菜系到 Lv.10：解锁第二道菜，收益 ¥120 -> ¥180
        UpgradeTo(0, 10);
        Click(0, 3);
        Assert.True(Shows(R + "[1]/ublockcaipu"));
        // Clicking type 1 on the second recipe unlocks it. The list then shows recipe 3 locked
        // until level 20.
        Do("call " + R + "[1] ScroViewCell.ClickEvent 1");
        s = Screen;
        Assert.Contains(R + "[1]/geticon", s);
        Assert.Contains(R + "[2]/lock: \"" + Lg(326, name, 20) + "\"", s);
        Assert.Contains("caipuUI/destitleText: \"" + Lg(329, 4) + "\"", s);
        long m = Money;
        Pass(16);
        // With the second dish, one 16-second round pays 180 instead of 120.
        Assert.Equal(m + 180, Money);
    }

    [Fact]
    public void LevelUpAndTargets()
    {
        const string T = "Game/targetUI/Scroll View/content/cellPrefab(Clone)";
        Enter();
        Click(0, -1);
        // One long step builds up money for unlocking and upgrading cuisines 1 and 2 in the loop
        // below.
        Pass(40000);
        for (int i = 0; i < 3; i++)
        {
            if (0 < i) { Click(i, -1); }
            UpgradeTo(i, 2);
        }
        Do("call FuncUI.ClickFunc 3");
        string s = Screen;
        // The expected target text lists money, reputation and each cuisine's level, joined with
        // literal backslash-n just as the screen dump writes them.
        string des = Lg(280, 1, "¥20,000") + "\\n" + Lg(297, 2, 10);
        for (int i = 0; i < 3; i++) { des += "\\n" + Lg(278, 3 + i, Cuisine(i).GetName(), 2); }
        Assert.Contains(T + "[0]/lvl: \"" + LgManager.GetPersonalLvlStr(1) + "\"", s);
        Assert.Contains(T + "[0]/des: \"" + des + "\"", s);
        Assert.Contains(T + "[0]/reward: \"" + Lg(279, 2) + "\"", s);
        Assert.Contains(T + "[9]/lvl: \"" + LgManager.GetPersonalLvlStr(10) + "\"", s);
        Assert.DoesNotContain("finishicon", s);

        //钱和菜系够了，声望还差：不升级
        Pass(0);
        Assert.Equal(PersonalLvl.PersonalLvl_0, Data.PersonLvl);
        //声望到 10：升到 Lv.1，奖励当前金钱的 2 倍
        Data.AddShengWang(10);
        long m = Money;
        Pass(0);
        Assert.Equal(PersonalLvl.PersonalLvl_1, Data.PersonLvl);
        // The reward is twice the money held at that moment, so the total becomes m + 2m = 3m.
        Assert.Equal(3 * m, Money);
        Until(() => Game.Instance.PopBox.IsShowIng());
        Assert.True(Shows("popBox/plane/title: \"" + Lg(295) + "\""));
        Assert.True(Popup(296, LgManager.GetPersonalLvlStr2(1), GlobaleData.MoneySplit((2 * m).ToString())));
        Do("call PopBox.BtnClickEvent 0");

        Do("call FuncUI.ClickFunc 3");
        Assert.True(Shows(T + "[0]/finishicon"));
        Assert.False(Shows(T + "[1]/finishicon"));
    }
}
