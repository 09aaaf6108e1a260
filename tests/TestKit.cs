/*
 * Test helpers: a time server on this machine (an HTTP listener on 127.0.0.1 that sends a Date
 * header, pointed at by UNITY_WEB_HOST; its clock can run ahead to give offline time), a
 * temporary save folder, and the scene built and driven as the player builds and drives it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each GameTest owns a fresh TimeServer and save folder, sets the environment variables to them,
/// then clears the engine and builds the scene. Tests drive the game by running frames until the
/// screen matches and by sending player commands. Because environment variables are process-wide,
/// the assembly attribute that turns off parallel tests keeps each test's server and folder
/// separate. Changing Ahead shifts every later Date header without restarting the server.
/// </summary>
public sealed class TimeServer : IDisposable
{
    readonly HttpListener listener = new HttpListener();

    public string Url { get; }

    //时钟超前的时间
    public TimeSpan Ahead { get; set; }

    public TimeServer()
    {
        // Binding to port 0 lets the OS pick a free loopback port, and the probe is stopped so
        // that HttpListener can take it.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Url = "http://127.0.0.1:" + port;
        listener.Prefixes.Add(Url + "/");
        listener.Start();
        // A background thread cannot keep the test process alive after the tests finish.
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            // GetContext blocks until a request arrives; once Dispose closes the listener it
            // throws, which ends this thread.
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            // Format "r" writes an RFC 1123 date, so with Ahead set to two hours the header reads
            // two hours past real UTC.
            context.Response.Headers["Date"] = (DateTime.UtcNow + Ahead).ToString("r");
            context.Response.Close();
        }
    }

    public void Dispose()
    {
        listener.Close();
    }
}

public abstract class GameTest : IDisposable
{
    protected readonly TimeServer Server = new TimeServer();
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "makemoney-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Directory.CreateDirectory(SaveDir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", SaveDir);
        Environment.SetEnvironmentVariable("UNITY_WEB_HOST", Server.Url);
        Engine.Clear();
        Player.BuildScene();
    }

    protected static GameDataManager Data => Game.GameDataManager;

    //运行帧直到条件成立
    protected static void Until(Func<bool> done, float seconds = 15f)
    {
        Stopwatch sw = Stopwatch.StartNew();
        while (!done())
        {
            // The condition is checked before each frame, so one that already holds passes at
            // once; otherwise the test fails once the time budget runs out.
            Assert.True(sw.Elapsed.TotalSeconds < seconds, "timed out");
            Engine.RunFrame();
            Thread.Sleep(5);
        }
    }

    protected static string Do(string command)
    {
        string output = Player.Execute(command);
        // Any output starting with "error" or "unknown" fails the test, and the message shows both
        // the command and the output.
        Assert.False(output.StartsWith("error") || output.StartsWith("unknown"), command + ": " + output);
        return output;
    }

    protected static string Screen => Player.Execute("show");

    protected static bool Shows(string text) => Screen.Contains(text);

    //载入界面跑到 100% 并出现进入按钮
    protected static void Load()
    {
        Until(() => Shows("loadui/processText: \"100%\"") && Shows("loadui/gotogamebtn"));
    }

    protected static void Enter()
    {
        Load();
        Do("call LoadUI.GoToGame");
    }

    //退出（存档）后重新开始
    protected static void Restart()
    {
        Do("quit");
        Engine.Clear();
        Player.BuildScene();
    }

    protected static string Lg(int id, params object[] args) => string.Format(LgManager.GetLgById(id), args);

    protected static long Money => long.Parse(Data.GetPersionMoney().ToString());

    protected static ProduceInfo Cuisine(int i) => Data.GetProduceInfo((ProduceType)i);

    //界面上某个对象显示的文字（没有显示时为 null）
    protected static string TextAt(string path)
    {
        string line = Screen.Split('\n').FirstOrDefault(l => l.StartsWith(path + ": \""));
        // Skips the path plus colon, space and quote, and drops the closing quote: the line a:
        // "hi" with path "a" gives hi.
        return line == null ? null : line.Substring(path.Length + 3, line.Length - path.Length - 4).Replace("\\n", "\n");
    }

    protected static string Toast => TextAt("Game/logTextUI/des");

    //按存档的写法解开、重新加密（DES 的密文两半交错）
    protected static string ReadSave(string path)
    {
        string f = File.ReadAllText(path);
        // A saved file holds the even cipher characters first and the odd ones after, so "acbd" is
        // paired back into "abcd".
        string text = string.Concat(Enumerable.Range(0, f.Length / 2).Select(i => $"{f[i]}{f[i + f.Length / 2]}"));
        return StrHadle.DecryptDES(text, GlobaleData.GetFileKey());
    }

    protected static void WriteSave(string path, string xml)
    {
        string e = StrHadle.EncryptDES(xml, GlobaleData.GetFileKey());
        // This is the inverse of ReadSave: "abcd" is written as "acbd".
        File.WriteAllText(path, string.Concat(e.Where((c, i) => i % 2 == 0).Concat(e.Where((c, i) => i % 2 == 1))));
    }

    public void Dispose()
    {
        Engine.Clear();
        Server.Dispose();
        Directory.Delete(SaveDir, true);
    }
}
