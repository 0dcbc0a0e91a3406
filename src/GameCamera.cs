/*
 * Keeps the camera at the player's height plus a fixed offset. Init takes the player from
 * GameSystem, Setup snaps the camera to the player plus the offset, and Update follows the player
 * until EndGame is called.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour {
    [SerializeField] private Vector3 v3Offset;
    [SerializeField] private Rigidbody2D rigid2D;

    GamePlayer player;
    bool isGameEnd;

    public void Init()
    {
        player = GameSystem.Player;
        Application.targetFrameRate = 60;
    }

    public void Setup()
    {
        // Move camera to player
        transform.position = player.transform.position + v3Offset;
    }

    public void StartGame()
    {
        isGameEnd = false;
    }

    public void EndGame()
    {
        isGameEnd = true;
    }

    private void Update()
    {
        if (player != null && !isGameEnd)
        {
            // Only y follows the player; x and z stay where Setup left them.
            Vector3 pos = transform.position;
            pos.y = player.transform.position.y + v3Offset.y;
            transform.position = pos;
        }
    }
}
