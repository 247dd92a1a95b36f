// Stand-in for the Play Games plug-in's client configuration: records whether saved games are enabled.
namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        private PlayGamesClientConfiguration(Builder builder)
        {
            EnableSavedGames = builder.savedGames;
        }

        public bool EnableSavedGames { get; private set; }

        public class Builder
        {
            internal bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration(this);
            }
        }
    }
}
