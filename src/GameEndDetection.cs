/*
 * Ends the game as a win when any collider enters this trigger.
 */
using UnityEngine;

public class GameEndDetection : MonoBehaviour
{

    private void OnTriggerEnter2D(Collider2D col)
    {
        GameSystem.State.EndGame(true);
    }
}
