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
