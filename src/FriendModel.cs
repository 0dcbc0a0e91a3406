/// <summary>
/// A friend as the social network lists it, with the address of the picture.
/// </summary>
[System.Serializable]
public class FriendModel
{
    public string name;
    public FriendPicture picture;

    [System.Serializable]
    public class FriendPicture
    {
        public FriendPictureData data;
    }

    [System.Serializable]
    public class FriendPictureData
    {
        public string url;
    }
}
