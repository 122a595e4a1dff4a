/*
 * Wraps Google Play Games sign-in, leaderboard, achievements and cloud saves behind a scene
 * singleton. Start enables saved games, activates the platform and authenticates. The
 * authentication callback, whether or not it succeeds, calls SaveGameManager.LoadGame, which reads
 * the cloud snapshot when signed in and local PlayerPrefs otherwise. AchievementsManager turns
 * game events into unlock, reveal or increment calls routed through this singleton.
 * SaveGameManager uses one open-snapshot callback for both loading and saving, and its isSaving
 * flag picks which happens.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using System.Text;

public class SocialManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake. A later duplicate removes only its own component and leaves its
    /// GameObject in place.
    /// </summary>
    private static SocialManager instance;

    /// <summary>
    /// True once Social.localUser has signed in, and Start skips all setup when it already is.
    /// </summary>
    public bool IsAuthenticated
    {
        get
        {
            return Social.localUser.authenticated;
        }
    }

    private void Awake()
    {
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(this);
    }

    private void Start()
    {
        if (!IsAuthenticated)
        {
            // Order matters here. InitializeInstance must run before Activate, and Activate makes
            // PlayGamesPlatform the Social.Active platform that SaveGameManager's GetPGP cast
            // relies on. EnableSavedGames is what lets the snapshot calls work.
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration
                .Builder()
                    .EnableSavedGames()
                        .Build();

            PlayGamesPlatform.InitializeInstance(config);

            PlayGamesPlatform.DebugLogEnabled = true;

            PlayGamesPlatform.Activate();

            Social.localUser.Authenticate(ProcessAuthentication);
        }
    }

    public static SocialManager Instance
    {
        get
        {
            return instance;
        }
    }

    //Kada se zavrsi autentifikacija poziva se ova Callback metoda
    void ProcessAuthentication(bool success)
    {
        if (success)
        {
            Debug.Log("Authenticated, checking achievements");
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }

        // Runs on failure too, so a player who cannot sign in still gets local data loaded.
        SaveGameManager.Instance.LoadGame();
    }

    #region Leaderboard - Score
    public void ReportTopScore(long score)
    {
        ReportScoreAndroid(score, CarsGPGSIds.leaderboard_najlepsze_wyniki);
    }

    void ReportScoreAndroid(long score, string leaderboardID)
    {
        Debug.Log("Reporting score " + score + " on leaderboard " + leaderboardID + ", Android");
        Social.ReportScore(score, leaderboardID, success =>
        {
            Debug.Log(success ? "Reported score successfully" : "Failed to report score");
        });
    }
    #endregion

    #region Achievements
    /// <summary>
    /// Sets an achievement's completion percentage. AchievementsManager passes 100 to unlock and 0,
    /// which the Play Games plugin treats as a reveal of a hidden achievement.
    /// </summary>
    void ReportProgressAndroid(float progress, string achievementID)
    {
        Debug.Log("Reporting progress " + progress + " on achievement " + achievementID);
        Social.ReportProgress(achievementID, progress, success =>
        {
            Debug.Log("ReportProgress: " + success);
        });
    }

    /// <summary>
    /// Adds steps to an incremental achievement through PlayGamesPlatform, since the generic Social
    /// interface has no increment call.
    /// </summary>
    void IncrementAchievementAndroid(int steps, string achievementID)
    {
        Debug.Log("Incrementing achievement " + achievementID + " by " + steps + " steps");
        PlayGamesPlatform.Instance.IncrementAchievement(achievementID, steps, success =>
        {
            Debug.Log("ReportProgress: " + success);
        });
    }
    #endregion

    #region OpenUI
    public void OpenLeaderboardsUI()
    {
        Debug.Log("Android");
        // Does nothing when not signed in. Unlike the achievements UI, this opens this game's one
        // leaderboard directly.
        if (Social.localUser.authenticated)
        {

            PlayGamesPlatform.Instance.ShowLeaderboardUI(CarsGPGSIds.leaderboard_najlepsze_wyniki);
        }
    }

    public void OpenAchievementsUI()
    {
        Debug.Log("Android");
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }
    #endregion

    #region Achievements Manager
    /// <summary>
    /// Lazily created singleton. Its three manager fields are captured once, when the first
    /// Instance call constructs it, so SocialManager, RoadManager and CarManager must already exist
    /// by then or those references stay null.
    /// </summary>
    public class AchievementsManager
    {
        private static AchievementsManager instance;
        public static AchievementsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AchievementsManager();
                }
                return instance;
            }
        }

        private SocialManager socialManager = SocialManager.Instance;
        private RoadManager roadManager = RoadManager.Instance;
        private CarManager carManager = CarManager.Instance;

        /// <summary>
        /// Lifetime total-score thresholds. Each must be at least 100, since the step size is the
        /// limit divided by 100.
        /// </summary>
        private int totalLimit1 = 1000;
        private int totalLimit2 = 10000;
        private int totalLimit3 = 50000;
        private int totalLimit4 = 100000;

        /// <summary>
        /// Unlocks only when the owned-car count is exactly 2; at any other count the call does
        /// nothing.
        /// </summary>
        public void FirstCar()
        {
            if (carManager.BoughtCarsCount == 2)
            {
                UnlockAchievementAndroid(CarsGPGSIds.achievement_autostarter);
                Debug.Log("Achievement Autostarter");
            }
        }

        public void FirstRoad()
        {
            if (roadManager.BoughtRoadsCount == 2)
            {
                UnlockAchievementAndroid(CarsGPGSIds.achievement_dziewicza_droga);
                Debug.Log("Achievement The virgin road");
            }
        }

        /// <summary>
        /// Like AllRoads and UnlockAll, this adds one step per call. The number of steps that
        /// completes the achievement is defined on the Play Games side.
        /// </summary>
        public void AllCars()
        {
            IncrementAchievementAndroid(CarsGPGSIds.achievement_samochodowe_szalestwo, 1);
            Debug.Log("Achievement Car madness");
        }

        public void AllRoads()
        {
            IncrementAchievementAndroid(CarsGPGSIds.achievement_wszystkie_drogi_prowadz_do_, 1);
            Debug.Log("Achievement All the roads lead to...");
        }

        public void UnlockAll()
        {
            IncrementAchievementAndroid(CarsGPGSIds.achievement_pena_moc, 1);
            Debug.Log("Achievement Full power");
        }

        /// <summary>
        /// The four box methods unlock with no condition, so repeated calls just report 100 again.
        /// </summary>
        public void SilverBox()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_zauwaalne_przyspieszenie);
            Debug.Log("Achievement Noticeable speed up");
        }

        public void GoldenBox()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_intensywna_akceleracja);
            Debug.Log("Achievement Intensive acceleration");
        }

        public void TurboBox()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_peen_zryw);
            Debug.Log("Achievement Full upsurge");
        }

        public void NitroBox()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_gaz_do_dechy);
            Debug.Log("Achievement Hit the gas");
        }

        /// <summary>
        /// A reveal fires only on the call that crosses its threshold. Old 900 and new 10500 cross
        /// 1000 and 10000 and reveal two achievements, while a later call from 10500 to 11000
        /// crosses none. Step increments then follow for every limit the old total had not yet
        /// reached.
        /// </summary>
        public void ScorePointsTotal(int oldTotalScore, int newTotalScore)
        {
            if (oldTotalScore < totalLimit1 && newTotalScore >= totalLimit1)
            {
                ScorePoints1K();
            }
            if (oldTotalScore < totalLimit2 && newTotalScore >= totalLimit2)
            {
                ScorePoints10K();
            }
            if (oldTotalScore < totalLimit3 && newTotalScore >= totalLimit3)
            {
                ScorePoints50K();
            }
            if (oldTotalScore < totalLimit4 && newTotalScore >= totalLimit4)
            {
                ScorePoints100K();
            }
            ManageTotalScoreSteps(oldTotalScore, newTotalScore);
        }

        private void ScorePoints1K()
        {
            RevealAchievementAndroid(CarsGPGSIds.achievement_utalentowany_amator);
            Debug.Log("Achievement Driver with potential");
        }

        private void ScorePoints10K()
        {
            RevealAchievementAndroid(CarsGPGSIds.achievement_dowiadczony_rajdowiec);
            Debug.Log("Achievement Talented amateur");
        }

        private void ScorePoints50K()
        {
            RevealAchievementAndroid(CarsGPGSIds.achievement_nieokieznany_weteran);
            Debug.Log("Achievement Experienced racer");

        }

        private void ScorePoints100K()
        {
            Debug.Log("Achievement Unharnessed veteran");
        }

        /// <summary>
        /// Limits the old total has already reached are skipped, so a passed tier gets no further
        /// steps.
        /// </summary>
        private void ManageTotalScoreSteps(int oldTotalScore, int newTotalScore)
        {
            if (oldTotalScore < totalLimit1)
            {
                IncrementTotalScore(oldTotalScore, newTotalScore, totalLimit1, CarsGPGSIds.achievement_kierowca_z_potencjaem);
            }

            if (oldTotalScore < totalLimit2)
            {
                IncrementTotalScore(oldTotalScore, newTotalScore, totalLimit2, CarsGPGSIds.achievement_utalentowany_amator);
            }

            if (oldTotalScore < totalLimit3)
            {
                IncrementTotalScore(oldTotalScore, newTotalScore, totalLimit3, CarsGPGSIds.achievement_dowiadczony_rajdowiec);
            }

            if (oldTotalScore < totalLimit4)
            {
                IncrementTotalScore(oldTotalScore, newTotalScore, totalLimit4, CarsGPGSIds.achievement_nieokieznany_weteran);
            }
        }

        /// <summary>
        /// Converts both totals to percent-of-limit steps and sends only the difference. With limit
        /// 10000 each step is 100 points, so old 900 (9) to new 10500 (105) sends 96. A zero or
        /// negative difference, including a falling total, sends nothing.
        /// </summary>
        private void IncrementTotalScore(int oldTotalScore, int newTotalScore, int stepLimit, string achievementID)
        {
            int oldSteps = GetTotalScoreStepIndex(stepLimit, oldTotalScore);
            int newSteps = GetTotalScoreStepIndex(stepLimit, newTotalScore);
            int diffSteps = newSteps - oldSteps;

            if (diffSteps > 0)
            {
                IncrementAchievementAndroid(achievementID, diffSteps);
            }
        }

        /// <summary>
        /// Integer division truncates twice. Limit 1000 gives a step size of 10 and score 2549
        /// gives index 254, and the index keeps growing past 100 once the score exceeds the limit.
        /// </summary>
        private int GetTotalScoreStepIndex(int stepLimit, int score)
        {
            return score / (stepLimit / 100);
        }

        /// <summary>
        /// Thresholds are cumulative and checked on every call. A score of 260 runs the 50, 100 and
        /// 250 tiers, re-reporting those unlocks even if they were done before.
        /// </summary>
        public void ScorePointsGame(int score)
        {
            if (score >= 50)
            {
                GameScore50();
            }
            if (score >= 100)
            {
                GameScore100();
            }
            if (score >= 250)
            {
                GameScore250();
            }
            if (score >= 500)
            {
                GameScore500();
            }
        }

        /// <summary>
        /// Each tier unlocks its own achievement and reveals the next tier's; the 500 tier has no
        /// next one to reveal.
        /// </summary>
        private void GameScore50()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_znawca_zakrtw);
            RevealAchievementAndroid(CarsGPGSIds.achievement_zwinny_drifter);
            Debug.Log("Achievement Turn connoisseur");

        }

        private void GameScore100()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_zwinny_drifter);
            RevealAchievementAndroid(CarsGPGSIds.achievement_zwrotny_profesjonalista);
            Debug.Log("Achievement Agile drifter");
        }

        private void GameScore250()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_zwrotny_profesjonalista);
            RevealAchievementAndroid(CarsGPGSIds.achievement_nieuchwytny_mistrz_kierownicy);
            Debug.Log("Achievement Manoeuvrable proffesional");
        }

        private void GameScore500()
        {
            UnlockAchievementAndroid(CarsGPGSIds.achievement_nieuchwytny_mistrz_kierownicy);
            Debug.Log("Achievement Imponderable master of the wheel");
        }

        private void UnlockAchievementAndroid(string achievementID)
        {
            socialManager.ReportProgressAndroid(100, achievementID);
        }

        private void RevealAchievementAndroid(string achievementID)
        {
            socialManager.ReportProgressAndroid(0, achievementID);
        }

        private void IncrementAchievementAndroid(string achievementID, int steps = 1)
        {
            socialManager.IncrementAchievementAndroid(steps, achievementID);
        }
    }
    #endregion

    #region SaveGame Manager
    /// <summary>
    /// Lazily created singleton holding the save state. Both flags persist across calls because
    /// ConnectToCloud has one completion callback for both directions.
    /// </summary>
    public class SaveGameManager
    {
        private static SaveGameManager instance;
        private string saveFilename = "savedGame";
        public static SaveGameManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SaveGameManager();
                }
                return instance;
            }
        }

        private bool isSaving = false;
        /// <summary>
        /// Stays false until a cloud read succeeds. Until then SaveGame writes only to PlayerPrefs,
        /// so the cloud snapshot is not overwritten before it has been read.
        /// </summary>
        private bool isCloudDataloaded = false;

        public void LoadGame()
        {
            if (Social.localUser.authenticated)
            {
                // Cleared before opening so OnSavedGameOpened reads instead of writing.
                isSaving = false;
                ConnectToCloud();
            }
            else
            {
                LoadFromLocal();
            }
        }

        /// <summary>
        /// Cloud saving needs both a completed cloud load and a signed-in user; every other case
        /// saves locally.
        /// </summary>
        public void SaveGame()
        {
            if (!isCloudDataloaded)
            {
                SaveToLocal();
            }
            else if (Social.localUser.authenticated)
            {
                isSaving = true;
                ConnectToCloud();
            }
            else
            {
                SaveToLocal();
            }
        }

        private void LoadFromLocal()
        {
            GameStateManager.Instance.UpdatePlayerData(GameStateManager.Instance.LoadPlayerData(true), false);
        }

        private void SaveToLocal()
        {
            // Serializes the current player data to a string under the PlayerPrefs key PlayerData.
            // SaveToCloud calls this first, so the local copy keeps step with each cloud save.
            PlayerPrefs.SetString("PlayerData", Serializer.Save<PlayerData>(GameStateManager.Instance.LoadPlayerData(false)));
        }

        private PlayGamesPlatform GetPGP()
        {
            // The cast holds only while PlayGamesPlatform is the active platform, which Activate
            // in Start arranges.
            return (PlayGamesPlatform)Social.Active;
        }

        private void ConnectToCloud()
        {
            // Opens the snapshot named by saveFilename, reading from cache or network. The true
            // argument prefetches both versions' data so ResolveConflict receives byte arrays, and
            // OnSavedGameOpened then loads or saves depending on isSaving.
            GetPGP().SavedGame.OpenWithManualConflictResolution(saveFilename, DataSource.ReadCacheOrNetwork, true, ResolveConflict, OnSavedGameOpened);
        }

        private void ResolveConflict(IConflictResolver resolver, ISavedGameMetadata original, byte[] originalData, ISavedGameMetadata unmerged, byte[] unmergedData)
        {
            // An empty side always loses. When both hold data the higher highScore wins and a tie
            // goes to unmerged, so 120 against 120 picks unmerged.
            if (originalData == null || originalData.Length == 0)
            {
                resolver.ChooseMetadata(unmerged);
            }
            else if (unmergedData == null || unmergedData.Length == 0)
            {
                resolver.ChooseMetadata(original);
            }
            else
            {
                PlayerData originalPlayerData = Serializer.FromByteArray<PlayerData>(originalData);
                PlayerData unmergedPlayerData = Serializer.FromByteArray<PlayerData>(unmergedData);

                if (originalPlayerData.highScore > unmergedPlayerData.highScore)
                {
                    resolver.ChooseMetadata(original);
                }
                else
                {
                    resolver.ChooseMetadata(unmerged);
                }
            }
        }

        private void OnSavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
        {
            // On a failed open nothing further runs, so the requested load or save does not
            // happen.
            if (status == SavedGameRequestStatus.Success)
            {
                if (isSaving)
                {
                    SaveToCloud(game);
                }
                else
                {
                    LoadFromCloud(game);
                }

            }
        }

        private void SaveToCloud(ISavedGameMetadata game)
        {
            SaveToLocal();
            // Serializes the same current data the local save just wrote. The metadata update is
            // built with no fields set.
            byte[] dataToSave = Serializer.ToByteArray<PlayerData>(GameStateManager.Instance.LoadPlayerData(false));

            SavedGameMetadataUpdate updatedMetadata = new SavedGameMetadataUpdate.Builder().Build();

            GetPGP().SavedGame.CommitUpdate(game, updatedMetadata, dataToSave, OnDataSaved);
        }

        private void LoadFromCloud(ISavedGameMetadata game)
        {
            GetPGP().SavedGame.ReadBinaryData(game, OnDataLoaded);
        }

        private void OnDataSaved(SavedGameRequestStatus status, ISavedGameMetadata game)
        {
        }

        private void OnDataLoaded(SavedGameRequestStatus status, byte[] gameData)
        {
            // May be null, and the notification below is skipped then.
            ClassLoader cl = ClassLoader.Instance;
            if (status == SavedGameRequestStatus.Success)
            {
                // Empty data means no cloud save exists yet. Loading still counts as done, so
                // later saves go to the cloud.
                if (gameData.Length == 0)
                {
                    isCloudDataloaded = true;
                    if (cl != null)
                    {
                        cl.OnCloudLoadGame();
                    }
                    return;
                }
                PlayerData cloudData = Serializer.FromByteArray<PlayerData>(gameData);
                PlayerData local = GameStateManager.Instance.LoadPlayerData(false);
                // Cloud data replaces local only when its high score is at least as high. Cloud
                // 300 over local 250 is applied, while cloud 200 is ignored and the next cloud
                // save overwrites it with the local data.
                if (cloudData.highScore >= local.highScore)
                {
                    GameStateManager.Instance.UpdatePlayerData(cloudData, true);
                }
                isCloudDataloaded = true;
                if (cl != null)
                {
                    cl.OnCloudLoadGame();
                }
            }
        }
        #endregion

    }
}
