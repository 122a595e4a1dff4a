// Stand-in for the Play Games plugin's basic API: the configuration, the client interface that
// PlayGamesPlatform hands its calls to, and DummyClient, the editor's client, where nobody signs in
// and every call answers failure.
using System;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.OurUtils;

namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,
        ReadNetworkOnly
    }

    public struct PlayGamesClientConfiguration
    {
        public bool SavedGamesEnabled { get; private set; }

        public class Builder
        {
            private bool savedGames;

            public Builder EnableSavedGames()
            {
                savedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration { SavedGamesEnabled = savedGames };
            }
        }
    }

    public interface IPlayGamesClient
    {
        void Authenticate(Action<bool> callback);
        bool IsAuthenticated();
        void ReportScore(long score, string board, Action<bool> callback);
        void UnlockAchievement(string achievementId, Action<bool> callback);
        void RevealAchievement(string achievementId, Action<bool> callback);
        void IncrementAchievement(string achievementId, int steps, Action<bool> callback);
        void ShowLeaderboardUI(string leaderboardId);
        void ShowAchievementsUI();
        ISavedGameClient GetSavedGameClient();
    }

    public class DummyClient : IPlayGamesClient
    {
        public void Authenticate(Action<bool> callback)
        {
            Logger.d("DummyClient: nobody signs in");
            callback(false);
        }

        public bool IsAuthenticated()
        {
            return false;
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            callback(false);
        }

        public void UnlockAchievement(string achievementId, Action<bool> callback)
        {
            callback(false);
        }

        public void RevealAchievement(string achievementId, Action<bool> callback)
        {
            callback(false);
        }

        public void IncrementAchievement(string achievementId, int steps, Action<bool> callback)
        {
            callback(false);
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
        }

        public void ShowAchievementsUI()
        {
        }

        public ISavedGameClient GetSavedGameClient()
        {
            return null;
        }
    }
}

namespace GooglePlayGames.BasicApi.SavedGame
{
    /// <summary>
    /// The plugin's status also has TimeoutError and InternalError, which this stub leaves out, so
    /// no code here can receive them.
    /// </summary>
    public enum SavedGameRequestStatus
    {
        Success,
        AuthenticationError,
        BadInputError
    }

    public interface ISavedGameMetadata
    {
    }

    public interface IConflictResolver
    {
        void ChooseMetadata(ISavedGameMetadata chosenMetadata);
    }

    public delegate void ConflictCallback(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData);

    public struct SavedGameMetadataUpdate
    {
        public class Builder
        {
            /// <summary>
            /// This builder has no setters, so it only gives an empty update; the plugin's builder
            /// can also set the description, the cover image and the played time.
            /// </summary>
            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate();
            }
        }
    }

    public interface ISavedGameClient
    {
        void OpenWithManualConflictResolution(string filename, DataSource source, bool prefetchDataOnConflict, ConflictCallback conflictCallback, Action<SavedGameRequestStatus, ISavedGameMetadata> completedCallback);
        void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData, Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
        void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
    }
}
