using UnityEngine;

/// <summary>
/// The phone's song list; a row clicked plays its song and is marked played.
/// </summary>
public class PopupMusic : MonoBehaviour
{
    [SerializeField]
    private LoadSongNames songLoader;

    private UISongItem played;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void Play(UISongItem item)
    {
        if (played != null)
        {
            played.OnPlayed(false);
        }
        songLoader.PlaySong(songLoader.Songs[item.Index]);
        item.OnPlayed(true);
        played = item;
    }
}
