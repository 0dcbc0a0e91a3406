// The host: does Unity's part for the game's scripts. It registers the scene builders, runs the
// frame loop of the engine stand-in, and runs typed commands (see Execute).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using ENET.API;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    // How many frames login and api wait for their answer.
    public const int AnswerFrameLimit = 600;

    private readonly TextWriter output;
    private bool paused;

    public Host(TextWriter writer)
    {
        // A null writer falls back to the console. Debug output goes to the same writer, so game
        // logs and command results come out in order.
        output = writer ?? Console.Out;
        Debug.Output = output;
        // Once the game quits, Execute ignores every line and no frame runs.
        Application.quitting += OnQuit;
        EngineLoop.RegisterScene("scn_login", SceneLogin.Build);
        EngineLoop.RegisterScene("scn_main", SceneMain.Build);
        EngineLoop.RegisterScene("scn_game", SceneGame.Build);
        EngineLoop.RegisterScene("scn_game_flapy", SceneGameFlapy.Build);
    }

    // True once the game called Application.Quit.
    public bool Stopped { get; private set; }

    private void OnQuit()
    {
        Stopped = true;
    }

    public void RunFrames(int count)
    {
        // Stops early once the game quits or the app is paused. A count of zero or less runs no
        // frame.
        for (int i = 0; i < count && !Stopped && !paused; i++)
        {
            EngineLoop.Step();
        }
    }

    public void Execute(string line)
    {
        if (Stopped || line == null)
        {
            return;
        }
        line = line.Trim();
        // Blank lines and lines starting with # are the comments of a command script.
        if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal))
        {
            return;
        }
        // Words, or "text in double quotes" that may hold spaces.
        List<string> words = new List<string>();
        // Quotes are dropped: set a "b c" gives set, a and b c. A quote that is never closed stays
        // part of its word, and "" gives an empty word.
        foreach (Match m in Regex.Matches(line, "\"([^\"]*)\"|\\S+"))
        {
            words.Add(m.Groups[1].Success ? m.Groups[1].Value : m.Value);
        }
        string[] parts = words.ToArray();
        // The trimmed line is not empty, so the regex finds at least one word and args is never of
        // negative length.
        string[] args = new string[parts.Length - 1];
        Array.Copy(parts, 1, args, 0, args.Length);
        try
        {
            // Command names ignore case; arguments keep theirs.
            Run(parts[0].ToLowerInvariant(), args, line);
        }
        catch (Exception e)
        {
            // Reflection wraps the game's exception in TargetInvocationException, so the inner one
            // is printed. Errors never leave Execute, so a script goes on after a failing line.
            Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
            output.WriteLine("error: " + inner.GetType().Name + ": " + inner.Message);
        }
    }

    private void Run(string command, string[] args, string line)
    {
        switch (command)
        {
            case "scene":
                Need(args, 1, "scene NAME");
                SceneManager.LoadSceneAsync(args[0]);
                // Each command that feeds the game runs one frame, so the game sees it before the
                // next line.
                RunFrames(1);
                break;
            case "login":
                Need(args, 2, "login EMAIL PASSWORD");
                Login(args[0], args[1]);
                break;
            case "api":
                Need(args, 1, "api METHOD ARG...");
                CallApi(args);
                break;
            case "set":
                Need(args, 2, "set NAME VALUE");
                // The value is every word after NAME joined by one space, so set X a b sets "a b".
                SetConst(args[0], string.Join(" ", args, 1, args.Length - 1));
                break;
            case "click":
                Need(args, 1, "click TYPE.METHOD ARG...");
                Click(args);
                break;
            case "wait":
                Need(args, 1, "wait SECONDS");
                // With the invariant culture, 0.5 reads the same on any machine.
                Wait(float.Parse(args[0], CultureInfo.InvariantCulture));
                break;
            case "touch":
                Need(args, 2, "touch X Y");
                Input.PointerAt(float.Parse(args[0], CultureInfo.InvariantCulture), float.Parse(args[1], CultureInfo.InvariantCulture));
                RunFrames(1);
                break;
            case "release":
                Input.ReleasePointer();
                RunFrames(1);
                break;
            case "key":
                Need(args, 1, "key NAME");
                // Key names ignore case. An unknown name throws and is printed as an error.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[0], true));
                RunFrames(1);
                break;
            case "pause":
                // RunFrames runs nothing while paused. Login and api step the engine directly, so
                // their frames still run.
                paused = true;
                EngineLoop.SendApplicationPause(true);
                break;
            case "resume":
                paused = false;
                EngineLoop.SendApplicationPause(false);
                break;
            case "screen":
                output.Write(Screen());
                break;
            default:
                output.WriteLine("error: unknown command '" + line + "'");
                break;
        }
    }

    /// <summary>
    /// Throws ArgumentException, which Execute prints as "error: ArgumentException: usage: ...".
    /// </summary>
    private static void Need(string[] args, int count, string usage)
    {
        if (args.Length < count)
        {
            throw new ArgumentException("usage: " + usage);
        }
    }

    // 60 frames a second of game time. While the app is paused no frame runs; only the real-time
    // clock goes on, as on a phone.
    private void Wait(float seconds)
    {
        if (paused)
        {
            EngineLoop.AdvanceRealtime(seconds);
            return;
        }
        // At 60 frames a second, wait 0.5 runs 30 frames; anything under 1/120 second rounds to
        // none.
        RunFrames((int)Math.Round(seconds * 60f));
    }

    /// <summary>
    /// Starts the call, then steps frames until its callback runs, for at most AnswerFrameLimit
    /// frames (10 seconds at 60 a second). An answer given inside the call itself runs no frame. If
    /// the game quits, the wait ends with TimeoutException.
    /// </summary>
    private MessageWrapper RunUntilAnswer(Action<OnWWWCallback> call)
    {
        MessageWrapper answer = null;
        bool called = false;
        call(delegate(MessageWrapper wrapper)
        {
            answer = wrapper;
            called = true;
        });
        for (int i = 0; i < AnswerFrameLimit && !called && !Stopped; i++)
        {
            EngineLoop.Step();
        }
        if (!called)
        {
            throw new TimeoutException("no answer after " + AnswerFrameLimit + " frames");
        }
        return answer;
    }

    // The sign-in screen's part, which is not in the sources.
    private void Login(string email, string password)
    {
        MessageWrapper answer = RunUntilAnswer(callback => APIConnector.Post_Login(email, password, callback));
        // On success this sets what the sign-in screen would: the user's data and GameConst's
        // login state.
        if (answer.IsSuccess)
        {
            POST_Login.Response response = (POST_Login.Response)answer.Message;
            UserInformation.Instance.SetUserData(response.data);
            GameConst.username = email;
            GameConst.isLogin = true;
            GameConst.loginType = LoginType.Email;
            output.WriteLine("login ok: " + email + ", coins " + UserInformation.Instance.Coins);
            return;
        }
        output.WriteLine("login refused: " + RefusalText(answer));
    }

    // What the player is told of a failed call: no connection, or the first error's text.
    private static string RefusalText(MessageWrapper answer)
    {
        if (answer.IsError || answer.Message == null)
        {
            return Localization.Get(2122);
        }
        BaseResponse refusal = answer.Message;
        // The first error code is looked up in Localization. With no codes, the server's message
        // is used.
        return refusal.errors != null && refusal.errors.Length > 0 ? Localization.Get(refusal.errors[0]) : refusal.message;
    }

    private void CallApi(string[] args)
    {
        string name = args[0];
        int count = args.Length - 1;
        MethodInfo method = null;
        // Takes the first public static method whose name matches, ignoring case, and that takes
        // count arguments and then an OnWWWCallback. GetMethods has no set order, so among
        // overloads with the same count any one may be chosen.
        foreach (MethodInfo m in typeof(APIConnector).GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            ParameterInfo[] ps = m.GetParameters();
            if (string.Equals(m.Name, name, StringComparison.OrdinalIgnoreCase) && ps.Length == count + 1
                && ps[count].ParameterType == typeof(OnWWWCallback))
            {
                method = m;
                break;
            }
        }
        if (method == null)
        {
            throw new ArgumentException("no APIConnector." + name + " taking " + count + " argument(s) and a callback");
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[count + 1];
        for (int i = 0; i < count; i++)
        {
            values[i] = Convert(args[i + 1], parameters[i].ParameterType);
        }
        MessageWrapper answer = RunUntilAnswer(callback =>
        {
            // The callback goes in the last slot inside the call, so it is the one RunUntilAnswer
            // waits on.
            values[count] = callback;
            method.Invoke(null, values);
        });
        string json = answer.Message == null ? "null" : JsonUtility.ToJson(answer.Message);
        output.WriteLine("IsSuccess=" + answer.IsSuccess + ", IsError=" + answer.IsError + ", Message=" + json);
        if (!answer.IsSuccess)
        {
            output.WriteLine("refused: " + RefusalText(answer));
        }
    }

    // A static field of GameConst, or dataGame.NAME on GameConst.dataGame.
    private void SetConst(string name, string value)
    {
        object target = null;
        Type type = typeof(GameConst);
        string fieldName = name;
        // Only one level deep: dataGame.NAME is an instance field of GameConst.dataGame. Any other
        // name is a static field of GameConst, private ones included.
        if (name.StartsWith("dataGame.", StringComparison.Ordinal))
        {
            target = GameConst.dataGame;
            type = target.GetType();
            fieldName = name.Substring("dataGame.".Length);
        }
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
        FieldInfo field = type.GetField(fieldName, flags);
        if (field == null)
        {
            throw new ArgumentException("no field " + name);
        }
        field.SetValue(target, Convert(value, field.FieldType));
        // Echoes the text given, not the converted value.
        output.WriteLine(name + " = " + value);
    }

    // Calls a public method of the component TYPE or TYPE#N (see FindComponent).
    private void Click(string[] args)
    {
        string target = args[0];
        int dot = target.LastIndexOf('.');
        // Needs at least one character before the last dot. The method name is whatever follows
        // that dot.
        if (dot <= 0)
        {
            throw new ArgumentException("usage: click TYPE.METHOD ARG...");
        }
        string methodName = target.Substring(dot + 1);
        Component component = FindComponent(target.Substring(0, dot));
        string typeName = component.GetType().Name;
        int count = args.Length - 1;
        MethodInfo method = null;
        foreach (MethodInfo m in component.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
        {
            // Method names match case-sensitively here, unlike api. The first method with the
            // right count is taken.
            if (m.Name == methodName && m.GetParameters().Length == count)
            {
                method = m;
                break;
            }
        }
        if (method == null)
        {
            throw new ArgumentException("no public " + typeName + "." + methodName + " taking " + count + " argument(s)");
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] values = new object[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = Convert(args[i + 1], parameters[i].ParameterType);
        }
        try
        {
            method.Invoke(component, values);
        }
        catch (TargetInvocationException e)
        {
            // As when a button's handler throws in Unity: logged, and the game goes on.
            Debug.LogException(e.InnerException ?? e);
        }
    }

    // The N-th component (from 1; TYPE alone is the first) whose type's simple name is TYPE, in
    // the order screen lists objects. When none is active, one of an inactive scene object, as a
    // wired Unity button reaches it.
    private static Component FindComponent(string name)
    {
        int hash = name.IndexOf('#');
        string typeName = hash < 0 ? name : name.Substring(0, hash);
        // Button#2 is the second Button. A part after # that is not a number throws
        // FormatException.
        int index = hash < 0 ? 1 : int.Parse(name.Substring(hash + 1), CultureInfo.InvariantCulture);
        List<Component> found = new List<Component>();
        // Inactive objects are searched only when no active one matches, so an active match always
        // wins.
        for (int pass = 0; pass < 2 && found.Count == 0; pass++)
        {
            foreach (Component c in UnityEngine.Object.FindObjectsOfType<Component>(pass == 1))
            {
                if (c.GetType().Name == typeName)
                {
                    found.Add(c);
                }
            }
        }
        if (index < 1 || index > found.Count)
        {
            throw new ArgumentException("no " + name + " (" + found.Count + " found)");
        }
        return found[index - 1];
    }

    private static object Convert(string text, Type type)
    {
        if (type == typeof(string))
        {
            return text;
        }
        // Component arguments use FindComponent's TYPE#N form.
        if (typeof(Component).IsAssignableFrom(type))
        {
            return FindComponent(text);
        }
        if (type == typeof(string[]))
        {
            // Splits on commas with no trimming: "a, b" gives "a" and " b".
            return text.Split(',');
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, text, true);
        }
        // Anything else goes through ChangeType with the invariant culture, e.g. "1.5" for a float
        // or "true" for a bool.
        return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    // The path and text of every active Text, then the active popups.
    public string Screen()
    {
        StringBuilder screen = new StringBuilder();
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // FindObjectsOfType gives only active objects; disabled Text components are skipped
            // here as well.
            if (!text.enabled)
            {
                continue;
            }
            // Line breaks become \n, so each Text takes one output line.
            screen.Append(PathOf(text.transform)).Append(": ")
                .Append(text.text.Replace("\r", string.Empty).Replace("\n", "\\n")).AppendLine();
        }
        List<string> popups = new List<string>();
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            string typeName = b.GetType().Name;
            // The holders PopupControl and PopupMainControl end in Control and stay out. Each type
            // is listed once.
            if (b.enabled && typeName.StartsWith("Popup", StringComparison.Ordinal)
                && !typeName.EndsWith("Control", StringComparison.Ordinal) && !popups.Contains(typeName))
            {
                popups.Add(typeName);
            }
        }
        screen.Append("popups: ").Append(popups.Count == 0 ? "none" : string.Join(", ", popups)).AppendLine();
        return screen.ToString();
    }

    private static string PathOf(Transform t)
    {
        // Names run from the root down, joined by /, e.g. Canvas/Panel/Title.
        string path = t.name;
        for (Transform p = t.parent; p != null; p = p.parent)
        {
            path = p.name + "/" + path;
        }
        return path;
    }
}
