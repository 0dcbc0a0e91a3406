/*
 * Opens the log panel when two pointer presses land within doubleClickTime seconds of each other.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class HelperLogPicker : MonoBehaviour, IPointerDownHandler
{
    [SerializeField]
    float doubleClickTime;

    float lastTime;

    HelperLog log;

    // Use this for initialization
    void Start()
    {
        log = HelperSystem.Log;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Time.time - lastTime < doubleClickTime)
        {
            log.ShowLog(true);
        }
        // Every press updates the time, so a third quick press opens the panel again.
        lastTime = Time.time;
    }
}
