/*
 * The player: the part of the engine that Unity would play and no more. It builds the scene,
 * runs frames in real time (about 30 a second) and turns typed commands into what a player's
 * taps would do: the public handlers of the scene's components, buttons, input fields, toggles.
 * One command a line, run between two frames; the commands are listed in README.md.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Main starts a background thread that reads console lines into a blocking queue, then loops: run
/// one frame, take every queued line, echo it, pass it to Execute, and sleep. Execute dispatches on
/// the first word. The click, type, toggle and call commands reach objects through TryFind, which
/// walks a slash-separated path down from Engine.Roots, and call picks its component type and
/// method by reflection. Show walks the same tree to print what is displayed, using the same [n]
/// sibling indexes that TryFind accepts. Both the main loop and RunFor stop as soon as
/// Engine.HasQuit is true.
/// </summary>
public static class Player
{
    /// <summary>
    /// The sleep comes after each frame's own work, so the real frame rate is somewhat below
    /// 1000/33.
    /// </summary>
    const int FrameMs = 33;

    //搭建场景：游戏对象、广告管理器和"更多游戏"面板，其余由引擎替身的占位对象补上
    public static void BuildScene()
    {
        new GameObject("AdsManager").AddComponent<AdsManager>();
        new GameObject("Game").AddComponent<Game>();
        new GameObject("OtherGame").AddComponent<OtherGame>();
    }

    //按真实时间运行若干秒的帧
    public static void RunFor(float seconds)
    {
        // The do-while runs at least one frame even for zero or negative seconds; for example,
        // "wait 1" runs about thirty frames.
        Stopwatch sw = Stopwatch.StartNew();
        do
        {
            Engine.RunFrame();
            if (Engine.HasQuit) { return; }
            Thread.Sleep(FrameMs);
        } while (sw.Elapsed.TotalSeconds < seconds);
    }

    //执行一条命令，返回要打印的内容
    public static string Execute(string line)
    {
        // At most two pieces come back, the command word and everything after it, so text with
        // inner spaces reaches the type command whole.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // An empty result is never printed by Main, so blank lines are silent.
        if (words.Length == 0) { return string.Empty; }
        string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
        try
        {
            switch (words[0])
            {
                case "call": return Call(rest);
                case "click":
                    Button btn = Get<Button>(Find(rest));
                    // The button is selected before onClick runs, so handlers that ask the event
                    // system which object is selected see the clicked button, as with a real tap.
                    EventSystem.current.SetSelectedGameObject(btn.gameObject);
                    btn.onClick.Invoke();
                    return string.Empty;
                case "type":
                    SplitPath(rest, out GameObject field, out string text);
                    Get<InputField>(field).text = text;
                    return string.Empty;
                case "toggle":
                    SplitPath(rest, out GameObject toggle, out string state);
                    // Any word other than "on", including no word at all, switches the toggle off.
                    Get<Toggle>(toggle).isOn = state == "on";
                    return string.Empty;
                case "wait":
                    // The invariant culture makes "0.5" parse the same on every locale; a bad
                    // number throws and comes back as an error line.
                    RunFor(float.Parse(rest, System.Globalization.CultureInfo.InvariantCulture));
                    return string.Empty;
                case "show": return Show();
                case "quit":
                    Application.Quit();
                    return string.Empty;
            }
            return "unknown command: " + words[0];
        }
        catch (Exception e)
        {
            // Methods run through reflection wrap their exceptions in TargetInvocationException,
            // so unwrapping shows the handler's own message rather than the wrapper's.
            while (e is TargetInvocationException && e.InnerException != null) { e = e.InnerException; }
            return "error: " + e.Message;
        }
    }

    //call [路径] 组件.方法 [参数...]
    static string Call(string rest)
    {
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The first word that contains a dot and whose prefix names a Component type marks the
        // target; the words before it form the path, and the words after it are the arguments. For
        // example, "call Canvas/Panel Game.X 5" gives at = 1, path "Canvas/Panel" and args ["5"].
        int at = Array.FindIndex(words, w => w.Contains('.') && TypeOf(w.Split('.')[0]) != null);
        if (at < 0) { throw new Exception("no Component.Method in: " + rest); }
        string[] target = words[at].Split('.');
        Type type = TypeOf(target[0]);
        Component comp;
        if (at == 0)
        {
            // With no path, every active object in the scene is searched, and exactly one must
            // carry the component; otherwise the error reports how many were found.
            List<Component> found = Objects(Engine.Roots).Where(o => o.activeInHierarchy)
                .Select(o => o.TryGetComponent(type, out Component c) ? c : null).Where(c => c).ToList();
            if (found.Count != 1) { throw new Exception(string.Format("{0} active {1}: give its path", found.Count, target[0])); }
            comp = found[0];
        }
        else
        {
            // Path words are rejoined with single spaces, so names containing one space still
            // resolve.
            if (!Find(string.Join(" ", words, 0, at)).TryGetComponent(type, out comp)) { throw new Exception("no " + target[0] + " there"); }
        }
        string[] args = words.Skip(at + 1).ToArray();
        // Overloads are told apart only by name and parameter count; if several share both, the
        // first one returned by GetMethods wins.
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == args.Length);
        if (method == null) { throw new Exception(string.Format("no public {0} with {1} arguments", words[at], args.Length)); }
        // Each argument string goes through Convert.ChangeType, so parameters must be of types it
        // can convert to; a failed conversion throws and Execute reports it.
        object[] values = method.GetParameters()
            .Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
        object result = method.Invoke(comp, values);
        // A null return prints as just "= ".
        return method.ReturnType == typeof(void) ? string.Empty : "= " + result;
    }

    //只找不加：场景替身的 GetComponent 找不到时会添加占位组件
    static T Get<T>(GameObject obj) where T : Component
    {
        if (!obj.TryGetComponent(out T comp)) { throw new Exception("no " + typeof(T).Name + " on " + obj.name); }
        return comp;
    }

    static Type TypeOf(string name)
    {
        // Matching is on the simple type name within Game's assembly, and only Component
        // subclasses count.
        return typeof(Game).Assembly.GetTypes().FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
    }

    //路径在前，其后是文本：取能找到对象的最长路径
    static void SplitPath(string rest, out GameObject obj, out string text)
    {
        // Cuts are tried from the whole string downward, so the longest prefix that resolves to an
        // object wins. For "Panel/Name Field hello", the path "Panel/Name Field" is tried before
        // "Panel/Name", and the text becomes "hello".
        for (int i = rest.Length; 0 < i; i--)
        {
            // Only cut points at a space, plus the full length, are tried; i stays above zero, so
            // an empty path is never tried.
            if (i < rest.Length && rest[i] != ' ') { continue; }
            obj = TryFind(rest.Substring(0, i));
            if (obj != null)
            {
                // Exactly one space after the path is dropped; any further spaces stay in the
                // text.
                text = i < rest.Length ? rest.Substring(i + 1) : string.Empty;
                return;
            }
        }
        throw new Exception("no object at the start of: " + rest);
    }

    static GameObject Find(string path)
    {
        GameObject obj = TryFind(path);
        if (obj == null) { throw new Exception("no object " + path); }
        return obj;
    }

    //路径：名字以 / 相连，同名兄弟用 [n] 区分（从 0 起）
    static GameObject TryFind(string path)
    {
        IEnumerable<Transform> level = Engine.Roots.Select(o => o.transform);
        Transform cur = null;
        foreach (string part in path.Split('/'))
        {
            string name = part;
            int n = 0;
            int open = part.LastIndexOf('[');
            // Requiring open > 0 means a part such as "[2]" is taken as a literal name. A failed
            // int.TryParse leaves n at 0 and the name unchanged, so the whole part is then matched
            // literally.
            if (part.EndsWith("]") && 0 < open && int.TryParse(part.Substring(open + 1, part.Length - open - 2), out n))
            {
                name = part.Substring(0, open);
            }
            // Inactive siblings are counted too, and a negative index is treated by Skip as 0. For
            // example, "Panel/Button[1]" selects the second child named Button under the first
            // root named Panel.
            cur = level.Where(t => t.name == name).Skip(n).FirstOrDefault();
            if (cur == null) { return null; }
            level = Children(cur);
        }
        return cur == null ? null : cur.gameObject;
    }

    static IEnumerable<Transform> Children(Transform t)
    {
        for (int i = 0; i < t.childCount; i++) { yield return t.GetChild(i); }
    }

    static IEnumerable<GameObject> Objects(IEnumerable<GameObject> level)
    {
        foreach (GameObject o in level)
        {
            yield return o;
            // The traversal is depth-first, with each object yielded before its children; the
            // children are copied into a list before recursing.
            foreach (GameObject c in Objects(Children(o.transform).Select(t => t.gameObject).ToList())) { yield return c; }
        }
    }

    //打印屏幕：每个显示中的对象，路径和它显示的内容
    static string Show()
    {
        StringBuilder sb = new StringBuilder();
        Print(sb, Engine.Roots.Select(o => o.transform).ToList(), string.Empty);
        // Trimming the final newline leaves an empty string for an empty scene, which Main then
        // skips.
        return sb.ToString().TrimEnd('\n');
    }

    static void Print(StringBuilder sb, List<Transform> level, string parent)
    {
        foreach (Transform t in level)
        {
            // Skipping an inactive object also skips its whole subtree, because the recursion
            // happens inside the loop.
            if (!t.gameObject.activeSelf) { continue; }
            // The index counts all same-named siblings, inactive ones included, so the printed [n]
            // is the one TryFind expects.
            List<Transform> same = level.Where(s => s.name == t.name).ToList();
            string path = parent + t.name + (same.Count > 1 ? "[" + same.IndexOf(t) + "]" : string.Empty);
            List<string> shows = new List<string>();
            if (t.TryGetComponent(out Text text)) { shows.Add("\"" + text.text + "\""); }
            if (t.TryGetComponent(out InputField input)) { shows.Add("input \"" + input.text + "\""); }
            if (t.TryGetComponent(out Toggle toggle)) { shows.Add(toggle.isOn ? "on" : "off"); }
            // The format keeps at most two decimals; for example, 0.5 prints "0.5" and 1 prints
            // "1".
            if (t.TryGetComponent(out Image image)) { shows.Add("fill " + image.fillAmount.ToString("0.##")); }
            if (t.TryGetComponent(out Button button)) { shows.Add(button.interactable ? "button" : "button (disabled)"); }
            sb.Append(path);
            // Escaping newlines keeps each object on one output line.
            if (0 < shows.Count) { sb.Append(": ").Append(string.Join(", ", shows).Replace("\n", "\\n")); }
            sb.Append('\n');
            Print(sb, Children(t).ToList(), path + "/");
        }
    }

    static void Main()
    {
        BlockingCollection<string> input = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) { input.Add(line); }
            // The null added after end of input tells the main loop to quit.
            input.Add(null);
        });
        // Marking the thread as background lets the process exit while it is still blocked in
        // ReadLine.
        reader.IsBackground = true;
        reader.Start();

        BuildScene();
        while (!Engine.HasQuit)
        {
            Engine.RunFrame();
            // All queued lines run between two frames; checking HasQuit again stops the remaining
            // lines once a command has quit.
            while (!Engine.HasQuit && input.TryTake(out string line))
            {
                if (line == null)
                {
                    Application.Quit();
                    break;
                }
                // Echoing the command keeps each output below the line that produced it.
                Console.WriteLine("> " + line);
                string output = Execute(line);
                if (output != string.Empty) { Console.WriteLine(output); }
            }
            Thread.Sleep(FrameMs);
        }
    }
}
