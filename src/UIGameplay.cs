/*
 * Runs the in-game clock and the pause budget for one play scene. Game setup from GameSystem.State
 * starts the game countdown. Pausing stops it and starts a second countdown of at most
 * GameConst.maxTimeStop real seconds; whichever countdown reaches zero first ends the game, as a
 * win for the game clock and as a loss for the pause. Each countdown step starts the next one as a
 * new coroutine, stored so that pause, play and game end can stop it.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using ENET.API;

public class UIGameplay : MonoBehaviour
{
    [SerializeField]
    private Text textTimeRemaining;
    [SerializeField]
    private Text textCountDown;
    [SerializeField]
    private GameObject objPause;

    int countDownGame;
    int countDownResume;

    Coroutine coroutineMain;
    Coroutine coroutineResume;

    bool isBlock;

    bool isPaused;

    float pauseTime = 0f;


    void Awake()
    {
        PopupControl.Instance.ShowPopupLoading(false);
        // start game
        GameSystem.State.onGameSetup += onGameSetUp;
        GameSystem.State.onGameEnd += State_onGameEnd;
        countDownResume = GameConst.maxTimeStop;
        textTimeRemaining.text = countDownResume.ToString("00");
    }

    private void State_onGameEnd(bool value)
    {
        if (coroutineMain != null)
        {
            StopCoroutine(coroutineMain);
        }
        if (coroutineResume != null)
        {
            StopCoroutine(coroutineResume);
        }
    }

    private void onGameSetUp()
    {
        objPause.SetActive(false);
        // iLevelChoose is 1-based, so level 2 gives 90 seconds, unless the level is not blocked,
        // in which case timePassa (30) is used.
        countDownGame = GameConst.arrTimeLevel[GameConst.dataGame.iLevelChoose - 1];
        if (!GameConst.dataGame.isLevelBlock)
        {
            //fix time game for free
            countDownGame = GameConst.timePassa;
        }
        textCountDown.text = countDownGame.ToString();
        coroutineMain = StartCoroutine(CountDownGame());
    }

    public void OnClickStop()
    {
        CountDownResumeGame(false);
    }

    public void CountDownResumeGame(bool isContinues)
    {
        if (GamePlayer.isDie)
        {
            return;
        }
        GamePlayer.isPause = true;
        if (coroutineMain != null)
        {
            StopCoroutine(coroutineMain);
        }
        // A new pause refills the budget; a continued pause keeps what is left unless it is spent.
        if (!isContinues || (isContinues && countDownResume <= 0))
        {
            countDownResume = GameConst.maxTimeStop;
        }
        if (coroutineResume != null)
        {
            StopCoroutine(coroutineResume);
        }
        textTimeRemaining.text = countDownResume.ToString("00");
        coroutineResume = StartCoroutine(CountDownResume());
        objPause.SetActive(true);
    }

    /// <summary>
    /// Uses scaled time. Example: a count of 3 shows 02 and 01, then at 0 ends the game as a win
    /// after three seconds.
    /// </summary>
    IEnumerator CountDownGame()
    {
        yield return new WaitForSeconds(1f);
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

    /// <summary>
    /// The wait uses real time, so the pause budget still drains when Time.timeScale is 0.
    /// </summary>
    IEnumerator CountDownResume()
    {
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

    void EndGame(bool isWin)
    {
        // isDie is set first, so pause and play clicks are ignored once the game has ended.
        GamePlayer.isDie = true;
        GameSystem.State.EndGame(isWin);
    }

    public void OnClickMusic()
    {
        PopupControl.Instance.ShowPopupMusic();
    }

    /// <summary>
    /// Restarts the game clock from the current countDownGame. The remaining pause budget is kept,
    /// but OnClickStop refills it on the next pause. Does nothing once the player is dead.
    /// </summary>
    public void OnClickPlay()
    {
        if (GamePlayer.isDie)
        {
            return;
        }
        GamePlayer.isPause = false;
        if (coroutineMain != null)
        {
            StopCoroutine(coroutineMain);
        }
        coroutineMain = StartCoroutine(CountDownGame());
        if (coroutineResume != null)
        {
            StopCoroutine(coroutineResume);
        }
        objPause.SetActive(false);
    }

    public void OnClickHome()
    {
        PopupControl.Instance.ShowPopupLoading(true);
        // The scene loads in the background while the loading popup covers the screen.
        SceneManager.LoadSceneAsync(GameConst.NAME_SCENE_MAIN);
    }

    /// <summary>
    /// Resets timeScale to 1 whenever this component is enabled or disabled.
    /// </summary>
    void OnEnable()
    {
        Time.timeScale = 1;
    }

    void OnDisable()
    {
        Time.timeScale = 1;
    }

    public void isEndDemo(bool win)
    {
    }

    void OnApplicationFocus(bool hasFocus)
    {
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only a return from a pause counts, not the call as the object starts, and not once the
        // game has ended.
        if (!pauseStatus && isPaused && !GamePlayer.isDie)
        {
            // Subtracts the whole seconds spent away: a budget of 30 with 12.7 seconds away leaves
            // 18 and resumes the pause countdown. Being away 40 seconds gives -10, which is
            // clamped to 0 and ends in a loss; exactly 0 goes to CountDownResumeGame, which
            // refills the budget to maxTimeStop.
            countDownResume = countDownResume - (int)(Time.realtimeSinceStartup - pauseTime);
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
        // Recorded on every call, so a resume measures the time since the preceding pause.
        pauseTime = Time.realtimeSinceStartup;
    }

    void OnGUI()
    {
        if (isPaused)
        {
        }
    }
}
