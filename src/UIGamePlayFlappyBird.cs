/*
 * Runs the level timer and the pause countdown of a gameplay screen. The level time comes from a
 * per-level table, and CountDownGame ticks once a second until it reaches zero and reports a win.
 * Pausing stops that timer, shows the pause panel and starts a real-time resume countdown that
 * reports a loss when it runs out. Pressing play hands control to gameManager.countDown, which
 * calls ResumeGame to restart the level timer and clear the PlayerController flags. EndGame
 * reports only the first result, and time spent with the app in the background is taken off the
 * resume countdown.
 */
using flapyBird;
using GoogleMobileAds.Api;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIGamePlayFlappyBird : MonoBehaviour
{
    /// <summary>
    /// Set by the first EndGame call so that any later win or loss call returns at once.
    /// </summary>
    bool isEnd;

    [SerializeField]
    Text textTimeRemaining;

    [SerializeField]
    Text textCountDown;

    [SerializeField]
    private GameObject objPause;

    public int countDownGame;

    /// <summary>
    /// Seconds left on the pause screen before the game is lost.
    /// </summary>
    private int countDownResume;

    private Coroutine coroutineMain;
    private Coroutine coroutineResume;

    public flapyBird.GameManager gameManager;

    private void Start()
    {
        PopupControl.Instance.ShowPopupLoading(false);

        isEnd = false;

        countDownResume = GameConst.maxTimeStop;
        textTimeRemaining.text = countDownResume.ToString("00");

        onGameSetUp();
    }
    private void State_onGameEnd(bool value)
    {
        StopCoroutine(coroutineMain);
    }
    void onGameSetUp()
    {
        objPause.SetActive(false);
        // iLevelChoose is one-based, so level 1 reads index 0 of arrTimeLevel.
        countDownGame = GameConst.arrTimeLevel[GameConst.dataGame.iLevelChoose - 1];
        if (GameConst.dataGame.isLevelBlock == false)
        {
            countDownGame = GameConst.timePassa;
        }
        textCountDown.text = countDownGame.ToString();
    }
    public void FirstPlayGameCountDown()
    {
        coroutineMain = StartCoroutine(CountDownGame());
    }

    public void OnClickStop()
    {
        CountDownResumeGame(false);
    }

    public void CountDownResumeGame(bool isContinues)
    {
        // While the countdown before resuming runs, isReady is true and pause requests are
        // ignored.
        if (PlayerController.isReady == true) return;

        PlayerController.isPause = true;

        if (coroutineMain != null)
            StopCoroutine(coroutineMain);

        // A new pause starts the full window again; a continued one keeps the seconds left unless
        // they are used up.
        if (isContinues == false || countDownResume <= 0)
        {
            countDownResume = GameConst.maxTimeStop;
        }
        // Stopping the old chain keeps two resume countdowns from decrementing together.
        if (coroutineResume != null)
            StopCoroutine(coroutineResume);
        textTimeRemaining.text = countDownResume.ToString("00");
        coroutineResume = StartCoroutine(CountDownResume());

        objPause.SetActive(true);
    }
    IEnumerator CountDownGame()
    {
        // Each tick waits one scaled second and starts a new coroutine for the next tick, storing
        // it so a pause can stop the chain. With countDownGame at 3, the text shows 02, then 01,
        // then 00 and a win.
        yield return new WaitForSeconds(1);

        countDownGame--;

        if (countDownGame <= 0)
        {
            countDownGame = 0;
            textCountDown.text = countDownGame.ToString("00");

            EndGame(true);
        }
        else
        {
            textCountDown.text = countDownGame.ToString("00");
            coroutineMain = StartCoroutine(CountDownGame());
        }
    }

    IEnumerator CountDownResume()
    {
        // Real time is used here so the countdown still runs if the time scale is zero.
        yield return new WaitForSecondsRealtime(1f);
        countDownResume--;
        if (countDownResume <= 0)
        {
            textTimeRemaining.text = "00";
            EndGame(false);
        }
        else
        {
            textTimeRemaining.text = countDownResume.ToString("00");
            coroutineResume = StartCoroutine(CountDownResume());
        }
    }
    public void FakeWin()
    {
        EndGame(true);
    }
    /// <summary>
    /// Halts only the level timer and reports no result.
    /// </summary>
    public void InitEndGame()
    {
        if (coroutineMain != null)
            StopCoroutine(coroutineMain);
    }
    bool isBlock = false;
    public void EndGame(bool isWin)
    {
        if (isEnd == false)
        {
            isEnd = true;
        }
        else
        {
            return;
        }

        if (isWin == true)
        {
            GameManager.Instance.WinGame();
        }
        else
        {
            GameManager.Instance.LoseGame();
        }

    }

    #region event click
    public void OnClickMusic()
    {
        PopupControl.Instance.ShowPopupMusic();
    }

    #endregion

    bool isPaused = false;
    public void OnClickPlay()
    {
        if (coroutineResume != null)
            StopCoroutine(coroutineResume);
        // isReady stays true until ResumeGame clears it, so pause clicks are blocked during the
        // countdown.
        PlayerController.isReady = true;
        objPause.SetActive(false);
        gameManager.countDown.OnStartCountDown(ResumeGame);
    }

    public void ResumeGame()
    {
        if (coroutineMain != null)
            StopCoroutine(coroutineMain);
        coroutineMain = StartCoroutine(CountDownGame());

        PlayerController.isPause = false;
        PlayerController.isReady = false;
    }

    public void OnClickHome()
    {
        PopupControl.Instance.ShowPopupLoading(true);
        SceneManager.LoadSceneAsync(GameConst.NAME_SCENE_MAIN);
    }
    private void OnEnable()
    {
        // Restores normal time speed when the screen is enabled or disabled.
        Time.timeScale = 1;
    }

    private void OnDisable()
    {
        Time.timeScale = 1;
    }

    void OnApplicationFocus(bool hasFocus)
    {
    }

    float pauseTime = 0;
    void OnApplicationPause(bool pauseStatus)
    {
        Debug.Log("----------: " + pauseTime);
        Debug.Log(Time.realtimeSinceStartup);
        // Only a return from a pause counts, not the call as the object starts.
        if (pauseStatus == false && isPaused)
        {
            // Background time is cut to whole seconds. With 20 seconds left and 7.6 seconds away,
            // 13 remain, and CountDownResumeGame(true) restarts the pause countdown from 13.
            countDownResume -= (int)(Time.realtimeSinceStartup - pauseTime);
            if (countDownResume < 0)
            {
                countDownResume = 0;
                textTimeRemaining.text = countDownResume.ToString("00");
                EndGame(false);
            }
            else
            {
                CountDownResumeGame(true);
            }
        }
        isPaused = pauseStatus;
        // Recorded on every call, so a return measures from the moment the app left.
        pauseTime = Time.realtimeSinceStartup;
    }

    void OnGUI()
    {
        if (isPaused)
        {
        }
    }
}
