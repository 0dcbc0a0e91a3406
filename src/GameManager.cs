using ENET.API;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Ends a level: reports the result to the server and goes back to the main scene.
/// </summary>
public class GameManager
{
    private static GameManager instance;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameManager();
            }
            return instance;
        }
    }

    public void WinGame()
    {
        EndLevel(1);
    }

    public void LoseGame()
    {
        EndLevel(0);
    }

    /// <summary>
    /// status is 1 for a win and 0 for a loss; a failed report does not stop the return.
    /// </summary>
    void EndLevel(int status)
    {
        int level = GameConst.dataGame.iLevelChoose;
        APIConnector.Action_EndGame(level, status, delegate (MessageWrapper wrapper)
        {
            Debug.Log("Level " + level + (status == 1 ? " won" : " lost") + (wrapper.IsSuccess ? ", reported" : ", not reported"));
            SceneManager.LoadSceneAsync(GameConst.NAME_SCENE_MAIN);
        });
    }

    public void QuitApp()
    {
        Application.Quit();
    }
}
