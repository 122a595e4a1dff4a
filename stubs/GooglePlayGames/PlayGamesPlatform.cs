// Stand-in for the Play Games plugin's platform: it hands each call to the client that the game's
// PlayGamesClientFactory chose (NativeClient on a device, DummyClient in the editor).
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        private static PlayGamesPlatform instance;
        private readonly IPlayGamesClient client;
        private readonly PlayGamesLocalUser user;

        private PlayGamesPlatform(IPlayGamesClient client)
        {
            this.client = client;
            user = new PlayGamesLocalUser(client);
        }

        public static PlayGamesPlatform Instance
        {
            // Null until InitializeInstance runs; the plugin's Instance instead initializes itself
            // with the default configuration.
            get { return instance; }
        }

        public static bool DebugLogEnabled
        {
            get { return Logger.DebugLogEnabled; }
            set { Logger.DebugLogEnabled = value; }
        }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance == null)
                instance = new PlayGamesPlatform(PlayGamesClientFactory.GetPlatformPlayGamesClient(configuration));
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public ISavedGameClient SavedGame
        {
            get { return client.GetSavedGameClient(); }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            client.ReportScore(score, board, callback);
        }

        // 100 unlocks the achievement; anything less reveals it.
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (progress >= 100)
                client.UnlockAchievement(achievementID, callback);
            else
                client.RevealAchievement(achievementID, callback);
        }

        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
        {
            client.IncrementAchievement(achievementID, steps, callback);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            client.ShowLeaderboardUI(leaderboardId);
        }

        public void ShowAchievementsUI()
        {
            client.ShowAchievementsUI();
        }

        private class PlayGamesLocalUser : ILocalUser
        {
            private readonly IPlayGamesClient client;

            public PlayGamesLocalUser(IPlayGamesClient client)
            {
                this.client = client;
            }

            public bool authenticated
            {
                get { return client.IsAuthenticated(); }
            }

            public void Authenticate(Action<bool> callback)
            {
                client.Authenticate(callback);
            }
        }
    }
}
