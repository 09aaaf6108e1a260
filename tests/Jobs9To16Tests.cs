/*
 * Xunit tests that play the party, assets, dice, achievements, settings, rename, sign-in and
 * double-speed screens. Each test starts with Enter(), sends "call", "click", "type" and "toggle"
 * commands to scene paths, and then checks screen lines, Money, reputation, toasts and popup
 * state. Screen text is matched as `path: "text"` lines built by Line, with newlines escaped so
 * that a multi-line label stays on one line. Steps that play an ad wait in AdReady for the
 * reward-video load line before confirming, and then poll until the popup closes.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//工作 9-16：酒会、资产、骰子、成就、设置、改名、签到、双倍加速
public class Jobs9To16Tests : GameTest
{
    //广告载入完成（载入约 0.5 秒）
    static void AdReady() => Until(() => Shows("AdsManager/information: \"OnRewardVideoAdLoad\""));

    //路径显示的文字
    static string Line(string path, string text) => path + ": \"" + text.Replace("\n", "\\n") + "\"";

    /// <summary>
    /// Returns a bool instead of asserting, so it can be polled inside Until or used as a branch;
    /// for example, Has("a/b", "x\ny") looks for the line a/b: "x\ny" with the backslash-n written
    /// out literally.
    /// </summary>
    static bool Has(string path, string text) => Shows(Line(path, text));

    /// <summary>
    /// Asserts at once without waiting, so use it only after the text is known to have settled.
    /// </summary>
    static void See(string path, string text)
    {
        // Screen is read once so that the check and the failure message both use the same
        // snapshot.
        string screen = Screen;
        Assert.True(screen.Contains(Line(path, text)), "want " + Line(path, text) + " in\n" + screen);
    }

    /// <summary>
    /// Formats a plain number as money text, for example 1300 becomes "¥1,300" (see
    /// RuleTests.MoneyFormat).
    /// </summary>
    static string Yuan(long v) => GlobaleData.MoneySplit(v.ToString());

    [Fact]
    public void JiuHuiPaysAndRaisesReputation()
    {
        Enter();
        Do("call FuncUI.ClickFunc 1");
        long cost = 1300, before = Money; // 20000 / 15, 取整百
        See("Game/jiuhuiUI/jiuhuicostText", Yuan(cost));
        Do("call JiuHuiUI.JiuHuiClick");
        // The description contains the cost, a 1080-second duration, the number 90 and 108
        // seconds; 1080 is the same party length that SaveRoundTrip reads back from GetJiuHuiTime.
        See("Game/popBox/plane/des", Lg(288, Yuan(cost), GlobaleData.TimeToStr(1080), 90, GlobaleData.TimeToStr(108)));
        Do("call PopBox.BtnClickEvent 1");
        Assert.False(Game.Instance.PopBox.IsShowIng());
        Assert.Equal(before - cost, Money);
        // Polls until the title switches to text 287, so the party is known to be running before
        // reputation is checked.
        Until(() => Has("Game/jiuhuiUI/jiuhuiTitle", Lg(287)));
        Assert.Equal(0, Data.GetShowShengWang());
        // Advancing 1081 seconds, one second past the 1080-second party, is what credits the 10
        // reputation; before that the value stays at 0.
        Game.Instance.UpdateEvent(1081);
        Assert.Equal(10, Data.GetShowShengWang());
        Until(() => Has("Game/jiuhuiUI/resultText", Lg(291, 10)));
        See("Game/funcUI/top/shengwang", Lg(46, Lg(112), 10));
        //钱不够：不弹窗
        Data.DeductMoney(Money - cost + 1);
        Do("call JiuHuiUI.JiuHuiClick");
        // When the money is too low, no confirmation popup opens and nothing is charged, so the
        // balance stays at 1299.
        Assert.False(Game.Instance.PopBox.IsShowIng());
        Assert.Equal(cost - 1, Money);
    }

    [Fact]
    public void AssetsAreBoughtForReputation()
    {
        Enter();
        Do("call FuncUI.ClickFunc 2");
        // Index [0] selects the first cloned cell in each asset list.
        string car = "Game/zichanUI/listContent/car/Panel/zichancellPrefab(Clone)[0]";
        string beach = "Game/zichanUI/listContent/shatan/Panel/zichancellPrefab(Clone)[0]";
        long carPrice = 100000000, beachPrice = 1000000000;
        Do("call " + car + " ZiChanCell.ClickEvent");
        Assert.Contains(Lg(253) + ":" + Yuan(carPrice), Screen);
        //钱不够：提示 69，弹窗不关
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(Lg(69), Toast);
        Assert.True(Game.Instance.PopBox.IsShowIng());
        Assert.Equal(88888, Money);

        // Adds both prices at once; after the car, the balance is 88888 + beachPrice, and after
        // the beach it is back to 88888.
        Data.AddMoney(carPrice + beachPrice);
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(88888 + beachPrice, Money);
        Assert.Equal(Lg(257, "追风者"), Toast);
        Assert.True(Shows(car + "/get"));
        See("Game/zichanUI/listContent/car/text", Lg(255, 1, 11));
        // The car gives 100 reputation; the beach takes the total to 300, which means it adds 200.
        Assert.Equal(100, Data.GetShowShengWang());
        See("Game/zichanUI/swtext", Lg(284, 100));
        See("Game/zichanUI/swbufftext", Lg(285, "100.00%"));
        //已拥有：再买不扣钱
        Do("call " + car + " ZiChanCell.ClickEvent");
        // For an asset already owned, the popup button shows text 258 and confirming does not
        // charge again.
        See("Game/popBox/plane/btnlist/0/Text", Lg(258));
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(88888 + beachPrice, Money);

        Do("call " + beach + " ZiChanCell.ClickEvent");
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(88888, Money);
        Assert.Equal(Lg(257, "金沙湾"), Toast);
        Assert.True(Shows(beach + "/get"));
        Assert.Equal(300, Data.GetShowShengWang());
        See("Game/funcUI/top/shengwang", Lg(46, Lg(112), 300));
    }

    [Fact]
    public void DiceRollsWinOrLose()
    {
        Enter();
        Do("call FuncUI.ClickFunc 2");
        Do("call ZiChanUI.DuBoClick 0");
        string input = "Game/duboUI/inputfield";
        // A bare "type" with no value leaves the field empty, and an empty stake is answered with
        // toast 261.
        Do("type " + input);
        Do("call DuBoUI.BtnClick 0");
        Assert.Equal(Lg(261), Toast);
        // 88889 is one more than the 88888 balance, so the stake is refused with toast 69.
        Do("type " + input + " 88889");
        Do("call DuBoUI.BtnClick 0");
        Assert.Equal(Lg(69), Toast);
        // 5000 can be paid, yet it is still answered with toast 261 and the money stays the same;
        // the roll below only starts after SetSelPoint.
        Do("type " + input + " 5000");
        Do("call DuBoUI.BtnClick 0");
        Assert.Equal(Lg(261), Toast);
        Assert.Equal(88888, Money);

        //随机押注：身上钱的 5%-10%
        Data.AddMoney(1000000 - 88888);
        Do("call DuBoUI.RandomMoney");
        long stake = long.Parse(Game.Instance.DuBoUI.transform.Find("inputfield").GetComponent<InputField>().text);
        Assert.InRange(stake, 50000, 100000);
        Assert.Equal(0, stake % 100);
        Do("call DuBoUI.SetSelPoint 3");
        Do("call DuBoUI.BtnClick 0");
        // The begin button stays disabled while the dice roll, and resText stays empty until the
        // result is in.
        Assert.True(Shows("Game/duboUI/beginBtn: button (disabled)"));
        Until(() => Game.Instance.DuBoUI.transform.Find("resText").GetComponent<Text>().text != string.Empty);
        Assert.True(Shows("Game/duboUI/beginBtn: button\n"));
        // A win pays four times the stake on top of the balance and a loss removes the stake; with
        // a stake of 60000, that gives 1,240,000 or 940,000.
        bool hit = Has("Game/duboUI/pointText", Lg(262, 3));
        if (hit)
        {
            See("Game/duboUI/resText", Lg(263, LgManager.GetMoneyStr(stake) + " X 4"));
            Assert.Equal(1000000 + stake * 4, Money);
        }
        else
        {
            See("Game/duboUI/resText", Lg(264, LgManager.GetMoneyStr(stake)));
            Assert.Equal(1000000 - stake, Money);
        }
        See("Game/duboUI/moneyText", Lg(46, Lg(19), Yuan(Money)));
    }

    [Fact]
    public void AchievementPaysOnce()
    {
        Enter();
        //买一辆车：声望 100，完成"声望勋章No.0"
        Data.AddMoney(100000000);
        Do("call FuncUI.ClickFunc 2");
        Do("call Game/zichanUI/listContent/car/Panel/zichancellPrefab(Clone)[0] ZiChanCell.ClickEvent");
        Do("call PopBox.BtnClickEvent 0");
        Assert.Equal(88888, Money);
        ChengJiuInfo sw0 = Data.ChengJiuM.GetChengJiuInfo(ChengJiuType.ChengJiuType_sw_0);
        Until(() => sw0.IsFinish);

        Do("call FuncUI.ClickFunc 4");
        // Cell 17 is the sw_0 row; cell [29] exists and the counter reads 1/30, so the list has 30
        // rows.
        string cell = "Game/chengjiuUI/list/content/cellPrefab(Clone)[17]";
        Assert.True(Shows("Game/chengjiuUI/list/content/cellPrefab(Clone)[29]"));
        See("Game/chengjiuUI/num", Lg(148) + ":1/30");
        // text1 holds two lines joined by a newline: the description and the progress, which reads
        // 100/100.
        See(cell + "/text1", Lg(46, Lg(145), sw0.GetDes()) + "\n" + Lg(46, Lg(150), "100/100"));
        See(cell + "/text2", Lg(293, Yuan(100000)));
        Assert.True(Shows(cell + "/get: button"));
        // The neighbouring unfinished row has no get button.
        Assert.False(Shows("cellPrefab(Clone)[16]/get"));

        // Claiming pays the 100,000 shown in text2, shows toast 292 and removes the button.
        Do("click " + cell + "/get");
        Assert.Equal(88888 + 100000, Money);
        Assert.Equal(Lg(292, sw0.GetName()), Toast);
        Assert.False(Shows(cell + "/get"));
        //再按一次：不再发奖
        Do("click " + cell + "/get");
        Assert.Equal(88888 + 100000, Money);
    }

    [Fact]
    public void SettingsKeepMusicAndCheckCdk()
    {
        // The audio source is looked up again on each call instead of being kept in a variable.
        AudioSource Bgm() => Game.Instance.transform.Find("bgmSource").GetComponent<AudioSource>();
        Enter();
        Do("call FuncUI.ClickFunc 5");
        See("Game/setUI/versionText", GlobaleData.GetGameVersion());
        Assert.Contains(LgManager.GetJoinQQStr(), Screen);
        Assert.True(Shows("Game/setUI/bgmToggle: on"));
        Assert.True(Bgm().isPlaying);
        Do("toggle Game/setUI/bgmToggle off");
        // The toggle command is followed by an explicit call to SetBGMState; the music stops only
        // after that.
        Do("call SetUI.SetBGMState false");
        Assert.False(Bgm().isPlaying);

        //CDK：长度不对显示 error，对了显示服务器的回答
        Do("type Game/setUI/cdkInputfield cdk123");
        Do("call SetUI.CDKSureClick");
        See("Game/setUI/cdkText", "error");
        Do("type Game/setUI/cdkInputfield cdk12345678");
        Do("call SetUI.CDKSureClick");
        See("Game/setUI/cdkText", GlobaleData.GetServerStr("12345678"));

        // After Restart the music is still off and the toggle reads off, so the setting outlives
        // the restart.
        Restart();
        Assert.False(Bgm().isPlaying);
        Enter();
        Do("call FuncUI.ClickFunc 5");
        Assert.True(Shows("Game/setUI/bgmToggle: off"));
        Do("toggle Game/setUI/bgmToggle on");
        Do("call SetUI.SetBGMState true");
        Assert.True(Bgm().isPlaying);
    }

    [Fact]
    public void EditNameAfterAd()
    {
        Enter();
        string input = "Game/inputUI/plane/inputNode/InputField";
        Do("call FuncUI.EditNameClick");
        // The field is prefilled with the current name.
        Assert.True(Shows(input + ": input \"不倒闭大\""));
        //空名字：什么也不做
        Do("type " + input);
        Do("call InputUI.BtnClickEvent 0");
        Assert.True(Game.Instance.InputUI.IsShowIng());
        Assert.False(Game.Instance.PopBox.IsShowIng());
        //同名：关闭
        Do("type " + input + " 不倒闭大");
        Do("call InputUI.BtnClickEvent 0");
        Assert.False(Game.Instance.InputUI.IsShowIng());
        Assert.False(Game.Instance.PopBox.IsShowIng());

        Do("call FuncUI.EditNameClick");
        // A new name goes through popup 156 and an ad; afterwards the word filter has masked its
        // first two characters.
        Do("type " + input + " 混蛋大厨");
        Do("call InputUI.BtnClickEvent 0");
        See("Game/popBox/plane/des", Lg(156));
        AdReady();
        Do("call PopBox.BtnClickEvent 0");
        // Uses Until with a second argument of 20 to wait for the ad to finish and the popup to
        // close.
        Until(() => !Game.Instance.PopBox.IsShowIng(), 20);
        Assert.False(Game.Instance.InputUI.IsShowIng());
        Assert.Equal("**大厨", Data.PersonalName);
        See("Game/funcUI/top/hotel", "**大厨" + Lg(327));
        // The empty name and the unchanged name earlier made no change, so only this rename is
        // counted.
        Assert.Equal(1, Data.ChengJiuM.GetEditNameCount());
    }

    [Fact]
    public void SignInOnceADay()
    {
        Enter();
        Do("call FuncUI.SignInClick");
        Assert.True(Game.Instance.SignInUI.IsShowIng());
        // With the ad option on, the reward shown is 2500, five times the 500 shown without the
        // ad.
        See("Game/signinUI/moenyNode/text", Yuan(2500));
        Do("toggle Game/signinUI/isSelAdsNode off");
        Do("call SignInUI.IsSelPlayAds false");
        See("Game/signinUI/moenyNode/text", Yuan(500)); // 20000 / 40
        // The diamond reward node is hidden when the ad is turned off.
        Assert.False(Shows("Game/signinUI/zhuanshiNode"));
        Do("call SignInUI.SureClick");
        Assert.Equal(88888 + 500, Money);
        Assert.Equal(Lg(311), Toast);
        Assert.False(Game.Instance.SignInUI.IsShowIng());
        Until(() => !Shows("Game/funcUI/signinNode"));
        //同一天第二次：不打开
        Do("call FuncUI.SignInClick");
        Assert.False(Game.Instance.SignInUI.IsShowIng());

        //第二天，看广告签到：钱 x5、钻石、双倍时间
        Server.Ahead = System.TimeSpan.FromDays(1);
        Restart();
        Enter();
        Do("call FuncUI.SignInClick");
        Assert.True(Shows("Game/signinUI/isSelAdsNode: on"));
        AdReady();
        Do("call SignInUI.SureClick");
        Until(() => !Game.Instance.SignInUI.IsShowIng(), 20);
        Assert.Equal(88888 + 500 + 2500, Money);
        Assert.Equal(4 + 5, Data.GetShowZhunshiNum());
        // The ad sign-in grants about 600 seconds of double time; the lower bound allows a few
        // seconds to pass while the ad plays.
        Assert.InRange(Data.GetDoubleJiaSuTime(), 595, 600);
        Assert.Equal(Lg(312), Toast);
    }

    [Fact]
    public void DoubleSpeedAfterAd()
    {
        Enter();
        string btn = "Game/funcUI/jiasuBtn";
        See(btn + "/Text", Lg(276));
        // With no double time, the time label is empty and the button shows text 276.
        See(btn + "/time", "");
        //已有 4.5 小时，看广告 +1 小时，上限 5 小时
        Data.AddDoubleJiaSuTimeEvent(4 * 3600 + 1800);
        Do("call FuncUI.DoubleJiaSuClick");
        See("Game/popBox/plane/des", Lg(275));
        AdReady();
        Do("call PopBox.BtnClickEvent 0");
        Until(() => !Game.Instance.PopBox.IsShowIng(), 20);
        Assert.InRange(Data.GetDoubleJiaSuTime(), 5 * 3600 - 5, 5 * 3600);
        //按钮倒计时
        Game.Instance.UpdateEvent(3600);
        int left = Data.GetDoubleJiaSuTime();
        Assert.InRange(left, 4 * 3600 - 5, 4 * 3600);
        See(btn + "/Text", Lg(277));
        See(btn + "/time", GlobaleData.TimeToStr(left));
    }
}
