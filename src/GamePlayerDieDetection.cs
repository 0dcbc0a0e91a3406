/*
 * Calls Die on this object's GamePlayer when it collides with a collider tagged Die.
 */
using UnityEngine;

public class GamePlayerDieDetection : MonoBehaviour {
    private GamePlayer player;
    private readonly string DIE = "Die";

    private void Start()
    {
        player = GetComponent<GamePlayer>();
    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        if(col.collider.CompareTag(DIE))
        {
            player.Die();
        }
    }
}
