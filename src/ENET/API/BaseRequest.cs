namespace ENET.API
{
    /// <summary>
    /// Base of the request bodies; requests that need the user's token override UsingToken.
    /// </summary>
    [System.Serializable]
    public class BaseRequest
    {
        public virtual bool UsingToken => false;
    }
}
