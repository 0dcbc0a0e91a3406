namespace ENET.API
{
    /// <summary>
    /// Called once when an API call ends, with the parsed response or a failed transport.
    /// </summary>
    public delegate void OnWWWCallback(MessageWrapper wrapper);
}
