/*
 * Holds the player's scores and cash in a lazily created singleton, loaded on first access from
 * the "PlayerData" string in PlayerPrefs. ManagePlayerData copies a PlayerData record into the
 * score fields and passes its road and car choices to RoadManager and CarManager. GameOver adds
 * each finished game to the scores, and SavePlayerData writes the fields back into the record
 * before asking SaveGameManager to save. UpdatePlayerData replaces the whole record and can also
 * store it in PlayerPrefs.
 */
using UnityEngine;
using static SocialManager;

public class GameStateManager
{
    private static GameStateManager instance;

    private int highScore;
    private int lastScore;
    private int totalScore;
    private int cashPoints;
    private int tempPoints;
    public bool restartedGame;
    private PlayerData playerData;

    /// <summary>
    /// Field initializers run before the constructor body, so both managers are fetched before
    /// ManagePlayerData uses them.
    /// </summary>
    private RoadManager roadManager = RoadManager.Instance;
    private CarManager carManager = CarManager.Instance;

    private GameStateManager()
    {
        LoadPlayerData(true);
        ManagePlayerData();
    }

    public static GameStateManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameStateManager();
            }

            return instance;
        }
    }

    public int HighScore { get { return highScore; } }

    public int LastScore { get { return lastScore; } }

    public int TotalScore { get { return totalScore; } }

    public int CashPoints
    {
        get { return cashPoints; }
        set
        {
            // Negative values become 0, so spending more than is held leaves 0, and each
            // assignment saves at once.
            cashPoints = Mathf.Max(value, 0);
            SavePlayerData();
        }
    }

    public int TempPoints
    {
        get
        {
            // Reading returns the stored value and resets it to 0, so a second read gives 0 until
            // it is set again.
            int value = tempPoints;
            tempPoints = 0;
            return value;
        }
        set { tempPoints = value; }
    }

    public Road SelectedRoad { get { return roadManager.GetSelectedRoad(); } }

    public Car SelectedCar { get { return carManager.GetSelectedCar(); } }

    public void GameOver(int score)
    {
        highScore = Mathf.Max(highScore, score);
        lastScore = score;
        totalScore += score;
        cashPoints += score;

        // playerData still holds the previous best here because SavePlayerData runs later, so a
        // score is reported only when this game beat the saved record.
        if (highScore > playerData.highScore)
        {
            SocialManager.Instance.ReportTopScore(highScore);
        }

        SavePlayerData();

        // The first argument is the total before this game: a 120-point game that brings the total
        // to 500 passes 380 and 500.
        AchievementsManager.Instance.ScorePointsTotal(totalScore - score, totalScore);
        AchievementsManager.Instance.ScorePointsGame(score);
    }

    public void SavePlayerData()
    {
        playerData.SaveHighScore(highScore)
                  .SaveLastScore(lastScore)
                  .SaveTotalScore(totalScore)
                  .SaveCashPoints(cashPoints);

        SaveGameManager.Instance.SaveGame();
    }

    public PlayerData LoadPlayerData(bool loadFromLocal = false)
    {
        if (loadFromLocal)
        {
            playerData = Serializer.Load<PlayerData>(PlayerPrefs.GetString("PlayerData"));
        }

        // A default record is used whenever playerData is still null after the optional load.
        if (playerData == null)
        {
            playerData = new PlayerData();
        }

        return playerData;
    }

    private void ManagePlayerData()
    {
        highScore = playerData.highScore;
        lastScore = playerData.lastScore;
        totalScore = playerData.totalScore;
        cashPoints = playerData.cashPoints;

        roadManager.SelectRoad(playerData.selectedRoadType);
        roadManager.SetBoughtRoads(playerData.boughtRoadTypes);
        carManager.SelectCar(playerData.selectedCarType);
        carManager.SetBoughtCars(playerData.boughtCarTypes);
    }

    public void UpdatePlayerData(PlayerData newData, bool saveToLocal = true)
    {
        playerData = newData;
        ManagePlayerData();
        if (saveToLocal)
        {
            PlayerPrefs.SetString("PlayerData", Serializer.Save<PlayerData>(playerData));
        }
    }

    private void ClearPlayerData()
    {
        // Every PlayerPrefs key is removed, not only PlayerData, before a default record is
        // stored.
        PlayerPrefs.DeleteAll();
        playerData = new PlayerData();
        PlayerPrefs.SetString("PlayerData", Serializer.Save<PlayerData>(playerData));
    }
}
