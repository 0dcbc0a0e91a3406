/*
 * Base for obstacle behaviours whose init, reset and activate hooks do nothing unless a subclass
 * overrides them.
 */
using UnityEngine;

public class GameElementTrigger : MonoBehaviour
{
    public virtual void InitTrigger()
    {
    }

    public virtual void ResetTrigger()
    {
    }

    public virtual void ActiveTrigger()
    {
    }
}
