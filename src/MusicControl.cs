using UnityEngine;

/// <summary>
/// Plays the game's sound effect, such as the new-winner sound.
/// </summary>
public class MusicControl : MonoBehaviour
{
    private static MusicControl instance;

    public static MusicControl Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<MusicControl>();
            }
            return instance;
        }
    }

    [SerializeField]
    private AudioSource source;

    public void PlaySound()
    {
        source.Play();
    }
}
