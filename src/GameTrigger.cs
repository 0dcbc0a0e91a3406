using UnityEngine;

public class GameTrigger : MonoBehaviour
{
    [SerializeField] private GameElementTrigger[] triggers;

    /// <summary>
    /// Fills the list from child triggers through the editor context menu.
    /// </summary>
    [ContextMenu("Lazy")]
    public void Lazy()
    {
        triggers = GetComponentsInChildren<GameElementTrigger>();
    }

    /// <summary>
    /// Each listed obstacle records its place before it first moves, and goes back there when
    /// the game is set up again on a restart.
    /// </summary>
    private void Start()
    {
        foreach (var trigger in triggers)
        {
            trigger.InitTrigger();
        }
        GameSystem.State.onGameSetup += GameSystem_State_onGameSetup;
    }

    private void GameSystem_State_onGameSetup()
    {
        foreach (var trigger in triggers)
        {
            trigger.ResetTrigger();
        }
    }

    /// <summary>
    /// Any collider entering activates every listed trigger, with no tag check.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D col)
    {
        foreach(var trigger in triggers)
        {
            trigger.ActiveTrigger();
        }
    }
}
