// The host's scene builder for scn_login: the popups, the systems started at start-up (the log
// viewer) and Google Play Games. The sign-in form is not in the sources; the host's login
// command does its part.
using UnityEngine;

public static class SceneLogin
{
    public static void Build()
    {
        Make.PopupControl();

        // The log system's prefab: HelperLog shows its first child (the double-tap area) when
        // activeLog is on, and the panel with the collected lines on a double tap.
        GameObject system = Make.Prefab("HelperSystem");
        HelperSystem helper = Make.Add<HelperSystem>(system);
        HelperLog log = Make.Add<HelperLog>(system);
        HelperLogPicker picker = Make.Add<HelperLogPicker>(Make.Obj("LogPicker", system.transform));
        Make.Set(picker, "doubleClickTime", 0.3f);
        GameObject panel = Make.Obj("LogPanel", system.transform, false);
        Make.Set(log, "logText", Make.Text("LogText", panel.transform));
        Make.Set(log, "logPanel", panel);
        Make.Set(log, "activeLog", true);
        Make.Set(helper, "log", log);

        SystemGenerator generator = Make.Add<SystemGenerator>(Make.Obj("SystemGenerator"));
        generator.startSystemAtStartup = true;
        Make.Set(generator, "systemObjects", new GameObject[] { system });

        Make.Add<GooglePlusInit>(Make.Obj("GooglePlusInit"));
    }
}
