/*
 * Obstacle motion driven by the component's enabled flag. Activation enables Update, which moves
 * the object by direction per second in world space, and reset disables it and restores the
 * position saved in InitTrigger.
 */
using UnityEngine;

public class GameElementTriggerMoveToTarget : GameElementTrigger
{

    [SerializeField] private Vector3 direction;
    Vector3 originalPos;

    public override void InitTrigger()
    {
        originalPos = transform.position;
    }

    public override void ActiveTrigger()
    {
        this.enabled = true;
    }
    public override void ResetTrigger()
    {
        this.enabled = false;
        transform.position = originalPos;
    }

    private void Update()
    {
        transform.Translate(direction * Time.deltaTime, Space.World);
    }
}
