using System;
using Xunit;
using Xunit.Abstractions;

public class ScratchTmp : GameTest
{
    readonly ITestOutputHelper o;
    public ScratchTmp(ITestOutputHelper o) { this.o = o; }

    [Fact]
    public void Dump()
    {
        Environment.SetEnvironmentVariable("UNITY_WEB_HOST", "http://127.0.0.1:1");
        var sw = System.Diagnostics.Stopwatch.StartNew();
        Until(() => Game.Instance.PopBox.IsShowIng());
        o.WriteLine("popup after " + sw.Elapsed);
        o.WriteLine(Screen);
        Environment.SetEnvironmentVariable("UNITY_WEB_HOST", Server.Url);
        Do("call PopBox.BtnClickEvent 0");
        Load();
        o.WriteLine("loaded after " + sw.Elapsed);
        o.WriteLine(Screen);
        Do("call LoadUI.GoToGame");
        o.WriteLine("=== game");
        o.WriteLine(Screen);
    }
}
