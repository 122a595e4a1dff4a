/*
 * Checks, through the game's managers, what is sent for the score-tier achievements, the one-off
 * car and road achievements and the leaderboard. Each test boots the game afresh with Play.Boot,
 * then reads every achievement back as text such as "revealed, 1 steps" or "none", or reads the
 * printed log for leaderboard reports.
 */
using UnityEngine;
using Xunit;
using static SocialManager;

public class AchievementTests
{
    [Fact]
    public void TotalScore_CrossingATierRevealsTheNextAndSendsOnlyNewWholeSteps()
    {
        Play.Boot();
        AchievementsManager.Instance.ScorePointsTotal(995, 1012);

        Assert.Equal("hidden, 2 steps", Play.Achievement(CarsGPGSIds.achievement_kierowca_z_potencjaem));
        Assert.Equal("revealed, 1 steps", Play.Achievement(CarsGPGSIds.achievement_utalentowany_amator));
        Assert.Equal("hidden, 1 steps", Play.Achievement(CarsGPGSIds.achievement_dowiadczony_rajdowiec));
        Assert.Equal("hidden, 1 steps", Play.Achievement(CarsGPGSIds.achievement_nieokieznany_weteran));

        // Seven more points, 1012 to 1019, must leave every count as it was: a step is sent only
        // once a whole new step is completed, not for each call.
        AchievementsManager.Instance.ScorePointsTotal(1012, 1019);
        Assert.Equal("hidden, 2 steps", Play.Achievement(CarsGPGSIds.achievement_kierowca_z_potencjaem));
        Assert.Equal("revealed, 1 steps", Play.Achievement(CarsGPGSIds.achievement_utalentowany_amator));
    }

    [Fact]
    public void GameScore_UnlocksEveryTierReachedAndRevealsTheNext()
    {
        Play.Boot();
        // One game of 120 points: the first two tiers count as reached and unlock, the third is
        // only revealed, and the fourth stays untouched ("none").
        AchievementsManager.Instance.ScorePointsGame(120);

        Assert.Equal("unlocked, 0 steps", Play.Achievement(CarsGPGSIds.achievement_znawca_zakrtw));
        Assert.Equal("unlocked, 0 steps", Play.Achievement(CarsGPGSIds.achievement_zwinny_drifter));
        Assert.Equal("revealed, 0 steps", Play.Achievement(CarsGPGSIds.achievement_zwrotny_profesjonalista));
        Assert.Equal("none", Play.Achievement(CarsGPGSIds.achievement_nieuchwytny_mistrz_kierownicy));
    }

    /// <summary>
    /// With 1, car and road 1 are saved as bought and both achievements unlock; with 2, cars and
    /// roads 1 and 2 are saved and neither is recorded at all.
    /// </summary>
    [Theory]
    [InlineData(1, "unlocked, 0 steps")]
    [InlineData(2, "none")]
    public void FirstCarAndRoad_UnlockOnlyAtExactlyTwo(int bought, string expected)
    {
        Play.Boot();
        PlayerData data = GameStateManager.Instance.LoadPlayerData();
        for (int i = 1; i <= bought; i++)
            data.SaveBoughtCar(i).SaveBoughtRoad(i);
        AchievementsManager.Instance.FirstCar();
        AchievementsManager.Instance.FirstRoad();

        Assert.Equal(expected, Play.Achievement(CarsGPGSIds.achievement_autostarter));
        Assert.Equal(expected, Play.Achievement(CarsGPGSIds.achievement_dziewicza_droga));
    }

    [Fact]
    public void Leaderboard_GetsAScoreOnlyOnANewBest()
    {
        Play.Boot();
        GameStateManager.Instance.GameOver(30);
        // Lines are counted after the first game sets a best of 30, so only later output is
        // checked; 20 is below that best and must print no report.
        int before = Engine.Printed.Count;
        GameStateManager.Instance.GameOver(20);
        Assert.DoesNotContain(Play.PrintedSince(before), l => l.StartsWith("Reporting score"));

        // 31 beats 30, so this report, with the board id and Android, must appear among the lines
        // printed since the count.
        GameStateManager.Instance.GameOver(31);
        Assert.Contains("Reporting score 31 on leaderboard " + CarsGPGSIds.leaderboard_najlepsze_wyniki + ", Android", Play.PrintedSince(before));
    }
}
