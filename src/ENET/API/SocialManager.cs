using GooglePlayGames;

namespace ENET.API
{
    /// <summary>
    /// Holds the social sign-in; logging out signs the player out of Google Play Games.
    /// </summary>
    public class SocialManager : ISocial
    {
        private static ISocial social = new SocialManager();

        public static ISocial ISocial
        {
            get { return social; }
        }

        public void Logout()
        {
            PlayGamesPlatform.Instance.SignOut();
        }
    }
}
