using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component does no work.
/// </summary>
public class CacheCountry : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
}
