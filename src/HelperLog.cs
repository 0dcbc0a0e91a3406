/*
 * Collects Unity log messages into a rich-text buffer and shows them on a panel. Init creates the
 * buffer and subscribes to Unity's threaded log callback, which passes each message by type to one
 * of three colored append methods. ShowLog copies the buffer into the text when the panel opens.
 * Init must run before any logging, because the append methods use the buffer it creates. When
 * activeLog is off, every method returns without recording or showing anything.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class HelperLog : MonoBehaviour
{
    StringBuilder builder;

    [SerializeField]
    Text logText;

    [SerializeField]
    GameObject logPanel;

    [SerializeField]
    bool activeLog;

    public void Init()
    {
        builder = new StringBuilder();
        Application.logMessageReceivedThreaded += Application_logMessageReceivedThreaded;

        if (activeLog)
        {
            transform.GetChild(0).gameObject.SetActive(true);
        }else
        {
            transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void Application_logMessageReceivedThreaded(string condition, string stackTrace, LogType type)
    {
        if (!activeLog) return;

        // Only Log, Warning and Error are recorded; Exception and Assert messages fall through the
        // switch.
        switch (type)
        {
            case LogType.Log:
                LogNormal(condition);
                break;
            case LogType.Error:
                LogError(condition, stackTrace);
                break;
            case LogType.Warning:
                LogWarning(condition);
                break;
        }
    }

    public void LogNormal(string log)
    {
        if (!activeLog) return;
        builder.Append("<color=white>[")
            .Append(System.DateTime.Now.ToString())
            .Append("]")
            .Append(log)
            .Append("</color>")
            .AppendLine();
    }

    public void LogWarning(string log)
    {
        if (!activeLog) return;
        builder.Append("<color=yellow>[")
            .Append(System.DateTime.Now.ToString())
            .Append("]")
            .Append(log)
            .Append("</color>")
            .AppendLine();
    }
    public void LogError(string log,string extras = "")
    {
        if (!activeLog) return;
        // Each entry reads as "[time]message - e : stack", wrapped in a red color tag.
        builder.Append("<color=red>[")
            .Append(System.DateTime.Now.ToString())
            .Append("]")
            .Append(log)
            .Append(" - e : ")
            .Append(extras)
            .Append("</color>")
            .AppendLine();
    }

    public void ShowLog(bool show)
    {
        if (!activeLog) return;
        logPanel.SetActive(show);
        if (show)
        {
            // The text is a snapshot taken when the panel opens; later messages appear only after
            // the next ShowLog(true).
            logText.text = builder.ToString();
        }
    }
}
