namespace ENET.API
{
    /// <summary>
    /// The social sign-in the player used.
    /// </summary>
    public interface ISocial
    {
        void Logout();
    }
}
