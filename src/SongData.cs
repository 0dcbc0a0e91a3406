using UnityEngine;

/// <summary>
/// Shape of the JSON the Java helper returns; data holds the file path.
/// </summary>
[System.Serializable]
public class SongData
{
    public Song[] songs;

    [System.Serializable]
    public class Song
    {
        public string title;
        public string artist;
        public string data;
    }
}
