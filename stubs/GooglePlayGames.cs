// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi), no part of the game: no sign-in
// service here, so it only keeps what it is given.
using GooglePlayGames.BasicApi;

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool requestIdToken { get; private set; }

        public class Builder
        {
            bool idToken;

            public Builder RequestIdToken()
            {
                idToken = true;
                return this;
            }

            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration { requestIdToken = idToken };
        }
    }
}

namespace GooglePlayGames
{
    public static class PlayGamesPlatform
    {
        public static PlayGamesClientConfiguration configuration { get; private set; }
        public static bool activated { get; private set; }

        public static void InitializeInstance(PlayGamesClientConfiguration config) => configuration = config;

        public static void Activate() => activated = true;
    }
}
