using Xunit;

public class EnterGameTests : GameTest
{
    [Fact]
    public void NewGameShowsTheMainScreen()
    {
        Enter();
        Assert.Equal("88888", Data.GetPersionMoney().ToString());
        Assert.Equal(PersonalLvl.PersonalLvl_0, Data.PersonLvl);
        Assert.Equal(4, Data.GetShowZhunshiNum());
        string screen = Screen;
        Assert.Contains("funcUI/top/totalMoney: \"" + Lg(46, Lg(19), "¥88,888"), screen);
        Assert.Contains(Lg(273, LgManager.GetProduceName(ProduceType.ProduceType_0)), screen);
    }
}
