/*
 * Initializes Google Play Games once per app run and keeps one instance alive across scene loads.
 * The first Awake builds a config that requires Google Plus, activates the platform and marks its
 * object persistent; any later copy destroys itself.
 */
using UnityEngine;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class GooglePlusInit : MonoBehaviour
{
    public static GooglePlusInit Instance;
    private static bool inited = false;

    private void _Init()
    {
        PlayGamesClientConfiguration config = new
            PlayGamesClientConfiguration.Builder()
           .RequireGooglePlus()
            .Build();
        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();
    }

    void Awake()
    {
        if (!inited)
        {
            inited = true;
            _Init();
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
