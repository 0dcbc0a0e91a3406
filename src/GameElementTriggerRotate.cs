/*
 * Spins the object about z at spd degrees per second while the component is enabled. Activation
 * enables it, and reset disables it and restores the rotation saved in InitTrigger.
 */
using UnityEngine;

public class GameElementTriggerRotate : GameElementTrigger
{
    [SerializeField] private float spd;
    Quaternion originalRotation;
    public override void InitTrigger()
    {
        originalRotation = transform.rotation;
    }

    public override void ResetTrigger()
    {
        this.enabled = false;
        transform.rotation = originalRotation;
    }

    public override void ActiveTrigger()
    {
        this.enabled = true;
    }

    private void Update()
    {
        transform.Rotate(0, 0, spd * Time.deltaTime);
    }
}
