/*
 * Brings up the game's systems. StartSystemAsync, called from Start when startSystemAtStartup is
 * set, clones each prefab in systemObjects, keeps the clones that carry an ISystem and starts them
 * in order. The static isInitSystem flag lets this happen once per run, even with several
 * generators. GetLoadingProgress averages the systems' progress values, and IsLoadingDone treats
 * an average of one or more as finished.
 */
using System.Collections.Generic;
using UnityEngine;

public class SystemGenerator : MonoBehaviour
{
    public static bool isInitSystem;
    [SerializeField]
    GameObject[] systemObjects;

    List<ISystem> systems = new List<ISystem>();

    public bool startSystemAtStartup;

    void Start()
    {
        Application.targetFrameRate = 60;

        if (startSystemAtStartup)
        {
            StartSystemAsync();
        }
    }

    public void StartSystemAsync()
    {
        if (!isInitSystem)
        {
            isInitSystem = true;
            ISystem system;
            foreach (GameObject go in systemObjects)
            {
                GameObject g = Instantiate(go);
                system = g.GetComponent<ISystem>();
                if (system != null)
                {
                    systems.Add(system);
                }
                else
                {
                    // A clone without an ISystem component is destroyed at once.
                    Destroy(g);
                }
            }

            for (int i = 0; i < systems.Count; i++)
            {
                systems[i].StartSystem();
            }
            
        }
    }

    public float GetLoadingProgress()
    {
        if (systems == null || systems.Count == 0)
        {
            // Having no systems counts as fully loaded.
            return 1;
        }

        float progress = 0f;
        for (int i = 0; i < systems.Count; i++)
        {
            progress += systems[i].progress;
        }

        // For example, progress values of 1 and 0.5 from two systems give 0.75.
        return progress / systems.Count;
    }

    public bool IsLoadingDone()
    {
        if (GetLoadingProgress() >= 1f)
        {
            return true;
        }

        return false;
    }
}
