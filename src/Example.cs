/*
 * Runs one play session. On start it subscribes to the game state events, loads a map and starts
 * the game, then answers the end event with the win or loss screen. isEnd is set by the pre-end
 * and end events and cleared by pre-start, and while it is set the space key restarts the level in
 * place. The button handlers reload a scene or force a win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Example : MonoBehaviour {

    bool isEnd = false;
    private void Start()
    {
        GameSystem.State.onGameSetup += GameSystem_State_onGameSetup;
        GameSystem.State.onGamePrestart += GameSystem_State_onGamePrestart;
        GameSystem.State.onGamePostStart += GameSystem_State_onGamePostStart;
        GameSystem.State.onGamePreEnd += GameSystem_State_onGamePreEnd;
        GameSystem.State.onGamePostEnd += GameSystem_State_onGamePostEnd;
        GameSystem.State.onGameEnd += State_onGameEnd;

        // When levels are not blocked, map 0 is loaded. Otherwise iLevelChoose is treated as
        // counting from 1, so a choice of 3 loads map 2.
        if (!GameConst.dataGame.isLevelBlock)
        {
             GameSystem.LoadMap(0);
        }
        else
        {
            GameSystem.LoadMap(GameConst.dataGame.iLevelChoose - 1);
        }
        GameSystem.StartGame();
    }

    private void State_onGameEnd(bool value)
    {
        isEnd = true;
        StartCoroutine(EndGameCorountine(value));
    }

    /// <summary>
    /// A win is reported at once. A loss first waits two unscaled seconds, so the wait still ends
    /// when the time scale is zero.
    /// </summary>
    IEnumerator EndGameCorountine(bool isWin)
    {
        if (isWin)
        {
            GameManager.Instance.WinGame();
        }
        else
        {
            yield return new WaitForSecondsRealtime(2f);
            GameManager.Instance.LoseGame();
        }
    }

    private void GameSystem_State_onGamePostEnd()
    {
    }

    private void GameSystem_State_onGamePreEnd()
    {
        isEnd = true;
    }

    private void GameSystem_State_onGamePostStart()
    {
    }

    private void GameSystem_State_onGamePrestart()
    {
        isEnd = false;
    }

    private void GameSystem_State_onGameSetup()
    {
    }

    private void Update()
    {
        if(isEnd == true && Input.GetKeyDown(KeyCode.Space))
        {
            // Restart reruns setup and shows the hidden tiles again, and StartGame then raises the
            // start events again, which clears isEnd.
            GameSystem.Restart();
            GameSystem.StartGame();
        }    
    }

    public void OnClickRePlay()
    {
        SceneManager.LoadSceneAsync(GameConst.NAME_SCENE_GAME);
    }

    public void OnClickMain()
    {
        PopupControl.Instance.ShowPopupLoading(true);
        SceneManager.LoadSceneAsync(GameConst.NAME_SCENE_MAIN);
    }

    public void OnClickWin()
    {
        GameManager.Instance.WinGame();
    }

    private void OnDestroy11()
    {
        GameSystem.State.onGameSetup -= GameSystem_State_onGameSetup;
        GameSystem.State.onGamePrestart -= GameSystem_State_onGamePrestart;
        GameSystem.State.onGamePostStart -= GameSystem_State_onGamePostStart;
        GameSystem.State.onGamePreEnd -= GameSystem_State_onGamePreEnd;
        GameSystem.State.onGamePostEnd -= GameSystem_State_onGamePostEnd;
    }
}
