/*
 * One row of a song list: LoadSong shows the title and artist and stores the row's index, and a
 * click passes the row to its PopupMusic caller.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISongItem : MonoBehaviour
{
    [SerializeField]
    private Text title;

    [SerializeField]
    private Text artist;
    [SerializeField]
    private Image background;

    private PopupMusic caller;

    [SerializeField]
    private GameObject iconPlayed;
    [SerializeField]
    private int index;

    static Color col_enable = new Color(0, 0, 0, 100f / 255f);

    static Color col_disable = new Color(0, 0, 0, 10f / 255f);

    public int Index { get { return index; } }

    public void LoadSong(int index, SongData.Song data)
    {
        this.gameObject.SetActive(true);
        title.text = data.title;
        artist.text = data.artist;
        this.index = index;
    }

    public void SetCaller(PopupMusic caller)
    {
        this.caller = caller;
    }

    public void OnClick()
    {
        // SetCaller must have run before a click, or caller is null here.
        caller.Play(this);
    }

    public void OnPlay()
    {

    }

    public void OnSelected(bool selected)
    {
    }

    public void OnPlayed(bool played)
    {
        iconPlayed.SetActive(played);
        // Played rows get a black background at alpha 100/255, other rows 10/255.
        background.color = played ? col_enable : col_disable;
    }
}
