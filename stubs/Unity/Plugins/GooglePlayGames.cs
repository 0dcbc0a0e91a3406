// Stand-in for the Google Play Games plugin (old API with PlayGamesClientConfiguration): a plain
// sign-in that records what was called, so a test can see it was initialized, activated or
// signed out.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        private readonly bool requireGooglePlus;

        private PlayGamesClientConfiguration(bool requireGooglePlus)
        {
            this.requireGooglePlus = requireGooglePlus;
        }

        public bool IsRequiringGooglePlus
        {
            get { return requireGooglePlus; }
        }

        public class Builder
        {
            private bool googlePlus;

            public Builder RequireGooglePlus()
            {
                googlePlus = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(googlePlus);
            }
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        private static PlayGamesPlatform instance;

        public static bool DebugLogEnabled { get; set; }

        // The configuration given to InitializeInstance, null before.
        public static PlayGamesClientConfiguration Configuration { get; private set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            Configuration = configuration;
        }

        public static PlayGamesPlatform Activate()
        {
            // Only sets a flag; the plugin's Activate also makes this instance Social.Active.
            Instance.IsActivated = true;
            return Instance;
        }

        public bool IsActivated { get; private set; }

        public int SignOutCount { get; private set; }

        public void SignOut()
        {
            // Only counts calls, where the plugin's SignOut signs the player out.
            SignOutCount++;
        }
    }
}
