/*
 * Moves the player up at a constant speed each frame, moving the camera transform by the same
 * step, and shifts it sideways while the mouse or touch is dragged. Init subscribes to the state
 * events: post-start clears the shared pause flag, and a winning end sets speed to zero and turns
 * off the collider. Setup places the player at the origin and shows it. Die hides it, ends the
 * game as a loss and plays the death effect.
 */
using UnityEngine;

public class GamePlayer : MonoBehaviour {
    [SerializeField] private float speed;
    [SerializeField] private Vector3 direction;
    [SerializeField] private Renderer render;
    [SerializeField] private Collider2D col;
    [SerializeField] private GameObject effect;
    public Transform tranCamera;
    [SerializeField] private AudioSource audioSource;
    [SerializeField] private AudioClip audioClip;

    /// <summary>
    /// Static, so every instance shares it; post-start clears it.
    /// </summary>
    public static bool isPause;

    #region Properties

    public float Speed
    {
        get
        {
            return speed;
        }
    }

    #endregion

    Vector3 lastLocation;
    bool isDrag;

    public static bool isDie;

    public void Init()
    {
        GameSystem.State.onGameEnd += State_onGameEnd;
        GameSystem.State.onGamePostStart += State_onGamePostStart;
        isDie = false;
    }

    private void State_onGamePostStart()
    {
        isPause = false;
    }

    private void State_onGameEnd(bool value)
    {
        if (value == true)
        {
            speed = 0;
            col.enabled = false;
        }
    }

    public void Setup()
    {
        // Move player to tile start position
        transform.position = Vector3.zero;
        // Default direction
        direction = Vector3.up * speed;
        render.enabled = true;
        col.enabled = true;
    }

    public void StartGame()
    {
        isDie = false;
    }

    public void ResetGame()
    {

    }

    public void MoveLeft()
    {
        direction.x = -speed;
    }

    public void MoveRight()
    {
        direction.x = speed;
    }

    public void EndGame()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        if (isPause)
        {
            return;
        }
        // Once the player is dead, neither input nor forward motion runs.
        if (!isDie)
        {
            #region New

            if (Input.GetMouseButtonDown(0))
            {
                isDrag = true;
                lastLocation = Input.mousePosition;
            }
            if (isDrag && Input.GetMouseButton(0))
            {
                Vector3 move = Input.mousePosition - lastLocation;

                // Drag is scaled to 15 world units per screen height: on a screen 1920 pixels
                // tall, a 128-pixel drag moves the player 1 unit.
                float rate = 15f / Screen.height;
                move = move * rate;
                direction.x = move.x * 50f;

                // Clearing y stops the drag from moving the player vertically; forward motion
                // comes from the step below.
                move.y = 0;

                transform.position += move;
                
                lastLocation = Input.mousePosition;
            }
            if (Input.GetMouseButtonUp(0))
            {
                isDrag = false;
            }

            Vector3 dir = Vector3.up * speed * Time.deltaTime;
            transform.position += dir;
            tranCamera.position += dir;
            #endregion
        }

    }

    public void Die()
    {
        // Stops a second hit from ending the game twice.
        if (isDie) return;
        isDie = true;
        render.enabled = false;
        col.enabled = false;
        direction = Vector3.zero;
        GameSystem.State.EndGame(false);
        effect.SetActive(true);
        effect.GetComponent<GamePlayerDeadEffect>().Spawn(transform.position);
    }
}
