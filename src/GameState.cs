/*
 * Runs the game phases in a fixed order and raises the matching events around them. Init must run
 * first to fetch the player and camera from GameSystem. SetupGame resets both before raising
 * setup. StartGame raises pre-start, starts the player and camera, then raises post-start. EndGame
 * raises pre-end, then end with the win flag, then post-end. Each event is checked for null, so
 * every phase still runs when it has no subscribers.
 */
using UnityEngine;


public class GameState : MonoBehaviour
{
    #region Event

    // Action is setup call
    public event action onGameSetup;
    // Action call before start
    public event action onGamePrestart;
    // Action call after start
    public event action onGamePostStart;
    // Action call before end
    public event action onGamePreEnd;
    // Action call when game end
    public event action<bool> onGameEnd;
    // Action call after end
    public event action onGamePostEnd;

    #endregion

    GamePlayer player;
    GameCamera cam;

    // Init reference of gameplay
    public void Init()
    {
        player = GameSystem.Player;
        cam = GameSystem.Cam;
    }

    public void SetupGame()
    {
        _Setup();
        if (onGameSetup != null)
        {
            onGameSetup();
        }
    }

    private void _Setup()
    {
        player.Setup();
        cam.Setup();
    }

    public void StartGame()
    {
        if (onGamePrestart != null)
        {
            onGamePrestart();
        }

        _StartGame();

        if (onGamePostStart != null)
        {
            onGamePostStart();
        }
    }

    private void _StartGame()
    {
        player.StartGame();
        cam.StartGame();
    }

    /// <summary>
    /// isWin defaults to false, so a call with no argument reports a loss.
    /// </summary>
    public void EndGame(bool isWin = false)
    {
        if (onGamePreEnd != null)
        {
            onGamePreEnd();
        }
        _EndGame();

        if (onGameEnd != null)
        {
            onGameEnd(isWin);
        }

        if (onGamePostEnd != null)
        {
            onGamePostEnd();
        }
    }

    private void _EndGame()
    {

    }
}
