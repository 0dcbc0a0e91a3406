/*
 * Singleton system that initializes its log helper on startup and exposes it statically as Log.
 */
using UnityEngine;

public class HelperSystem : SU_SingletonSystem<HelperSystem>
{
    [SerializeField]
    HelperLog log;

    public static HelperLog Log
    {
        get
        {
            return Instance.log;
        }
    }

    public override void StartSystem()
    {
        base.StartSystem();
        log.Init();
    }
}
