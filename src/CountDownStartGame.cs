/*
 * Shows a pulsing 3, 2, 1 countdown and then invokes a callback supplied by the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;

public class CountDownStartGame : MonoBehaviour
{
    [SerializeField]
    private TweenScale tween;
    [SerializeField]
    private Text textTime;


    UnityAction callback;
    int iCoundown;

    public void OnStartCountDown(UnityAction callback)
    {
        this.callback = callback;
        textTime.gameObject.SetActive(true);
        // Resetting to 3 here lets a later call run the full sequence again.
        iCoundown = 3;
        StartCoroutine(CountDownGame());
    }

    /// <summary>
    /// Each number stays for 1.5 seconds, so the callback runs about 4.5 seconds after the start;
    /// meanwhile the tween pulses the scale between 0.8 and 1.2 each second.
    /// </summary>
    IEnumerator CountDownGame()
    {
        textTime.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
        tween.enabled = true;
        tween.from = new Vector3(0.8f, 0.8f, 1f);
        tween.to = new Vector3(1.2f, 1.2f, 1f);
        tween.duration = 1f;
        tween.style = UITweener.Style.PingPong;
        tween.PlayForward();
        while (iCoundown > 0)
        {
            textTime.text = iCoundown.ToString();
            iCoundown--;
            yield return new WaitForSeconds(1.5f);
        }
        textTime.gameObject.SetActive(false);
        if (callback != null)
        {
            callback();
        }
    }
}
