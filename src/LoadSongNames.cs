/*
 * Lists the device's songs in a pool of UI rows and plays a chosen song through an AudioSource.
 * GetSongData calls a Java helper for a JSON string, hides all existing rows, parses the JSON into
 * SongData and fills reused or new rows, giving each its index and the PopupMusic on this object.
 * PlaySong loads a song's file path as an audio clip. Status and errors go to the text field.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class LoadSongNames : MonoBehaviour
{
    [SerializeField]
    private Text txt;

    /// <summary>
    /// Null until GetSongData parses a non-empty result, so reading Songs before then throws.
    /// </summary>
    private SongData datas;

    [SerializeField]
    private GameObject songTemplate;

    [SerializeField]
    private Transform root;

    [SerializeField]
    private AudioSource source;

    private List<UISongItem> songItems;

    public SongData.Song[] Songs
    {
        get { return datas.songs; }
    }

    private void Start()
    {
        // Must run before GetSongData; otherwise the pool calls hit a null list and fall into the
        // catch.
        songItems = new List<UISongItem>();
    }

    public void GetSongData()
    {
        try
        {
            string songData = string.Empty;
            using (AndroidJavaObject musicHelper = new AndroidJavaObject("enet.utils.musicplayer.MusicHelper"))
            {
                //Call any Java function from the class:
                songData = musicHelper.Call<string>("getAllSongsInfo");
            }

            //json to object
            DeactiveAllSongItems();
            if (!string.IsNullOrEmpty(songData))
            {
                datas = JsonUtility.FromJson<SongData>(songData);
                foreach (var song in datas.songs)
                {
                    var songItem = getItem();
                    // Song does not override Equals, so IndexOf matches by reference and returns
                    // the loop position.
                    songItem.LoadSong(System.Array.IndexOf(datas.songs, song), song);
                    songItem.SetCaller(GetComponent<PopupMusic>());
                }

                txt.text += "load " + datas.songs.Length + " item(s)";
            }
        }
        catch (System.Exception ex)
        {
            txt.text = "error " + ex.Message + " - " + ex.StackTrace;
        }
    }

    public void PlaySong(SongData.Song song)
    {
        txt.text = string.Format("file://{0}", song.data);
        var www = new WWW(string.Format("file://{0}", song.data));
        AudioClip matchingAudioClip = www.GetAudioClip(false, true);

        source.clip = matchingAudioClip;
        source.Play();
    }

    private UISongItem getItem()
    {
        // Reuses the first row that is inactive in the hierarchy; a new row is instantiated under
        // root only when every row is active.
        for (int i = 0; i < songItems.Count; i++)
        {
            if (!songItems[i].gameObject.activeInHierarchy)
            {
                return songItems[i];
            }
        }

        var obj = Instantiate(songTemplate);
        obj.transform.SetParent(root);
        obj.transform.localScale = Vector3.one;
        var comp = obj.GetComponent<UISongItem>();
        songItems.Add(comp);

        return comp;
    }

    private void DeactiveAllSongItems()
    {
        for (int i = 0; i < songItems.Count; i++)
        {
            if (songItems[i].gameObject.activeInHierarchy)
            {
                songItems[i].gameObject.SetActive(false);
            }
        }
    }
}
