/*
 * Plays rounds through the Play helpers and checks the rules of a run: a point a second, obstacle
 * kinds joining by score and coming back from a pool, coin pickups, steering with a bounded
 * camera, pause and resume, replay with its score bookkeeping and interstitials, a rewarded ad
 * that continues a run once, and the ad counter alone. Moving the car to x 100 keeps it off the
 * road and out of every obstacle's way, and moving it back to x 0 lets it crash. Obstacles are
 * read through Engine.Objects, and the pool's waiting list through reflection on ObstacleManager's
 * private field.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class RoundTests
{
    /// <summary>
    /// Only objects active in the hierarchy that carry an Obstacle; pooled ones are inactive and
    /// left out, which is how a return from the pool shows.
    /// </summary>
    private static Obstacle[] ActiveObstacles()
    {
        return Engine.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Obstacle>()).Where(o => o != null).ToArray();
    }

    [Fact]
    public void Round_ScoresAPointASecondUntilTheCarCrashes()
    {
        Play.Boot();
        Play.Round();
        Assert.True(Play.Shown("SportCar(Clone)"));
        Assert.Equal(0, Play.Points);
        // A little past one second, so the first point is due whatever the frame length.
        Engine.Run(1.02f);
        Assert.Equal(1, Play.Points);
        Assert.Equal("1", Play.Text("Points"));

        Play.Until(() => Play.Shown("Game Over Popup"), 60);

        Assert.Equal(0, Time.timeScale);
        // The score text has a space after its line break; on a first game the best equals the
        // score.
        Assert.Equal("Score\n " + Play.Points, Play.Text("Score"));
        Assert.Equal("Best: " + Play.Points, Play.Text("Best"));
        Assert.False(Play.Shown("Pause"));
        Assert.False(Play.Find<Slider>("Slider").interactable);
        Assert.Contains("[sound] Sounds/Cars/SportCar", Engine.Printed);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Obstacles_BallsJoinAt15AndLongOnesAt30_AndPassedOnesGoBackToThePool()
    {
        Play.Boot();
        Play.Round();
        // Off the road the car survives long enough to reach 45 points.
        Play.Car.transform.position = new Vector3(100, -5.6f, 0);
        bool reused = false, balls = false, longs = false;
        Dictionary<Obstacle, bool> wasActive = new Dictionary<Obstacle, bool>();
        while (Play.Points < 45)
        {
            Engine.Frame();
            Obstacle[] active = ActiveObstacles();
            // Exactly four obstacles are active on every frame.
            Assert.Equal(4, active.Length);
            foreach (Obstacle o in active)
            {
                Assert.True(!(o is Ball) || Play.Points >= 15, "a ball before 15 points");
                Assert.True(!(o is Long) || Play.Points >= 30, "a long obstacle before 30 points");
                balls |= o is Ball;
                longs |= o is Long;
                // An obstacle seen active, then inactive, and now active again has come back from
                // the pool.
                reused |= wasActive.TryGetValue(o, out bool before) && !before;
                wasActive[o] = true;
            }
            // Marks the obstacles that left the active set this frame, so their next appearance
            // counts as reuse.
            foreach (Obstacle o in wasActive.Keys.Except(active).ToList())
                wasActive[o] = false;
        }
        Assert.True(balls && longs && reused);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void Coin_PickupAddsItsBonusPlaysItsClipAndMovesAhead()
    {
        Play.Boot();
        Play.Round();
        Transform coin = GameObject.Find("Coin(Clone)").transform;
        Vector3 car = Play.Car.transform.position;
        // The coin is put on the car, so the next frame picks it up.
        coin.position = car;
        Engine.Frame();

        // The round has just begun with 0 points, so all 5 come from the coin's bonus.
        Assert.Equal(5, Play.Points);
        Assert.Contains("[sound] Sounds/coin", Engine.Printed);
        // After the pickup the coin is placed more than 3 units ahead of the car.
        Assert.True(coin.position.y > car.y + 3);
    }

    [Fact]
    public void Steering_MovesTheCarWhileTheCameraStaysWithin03()
    {
        Play.Boot();
        Play.Round();
        // Steering right for half a second takes the car past x 2 while the camera stops at 0.3,
        // the car tilts to -25 degrees and the handle grows to 2.2.
        GameHost.Steer(1);
        Engine.Run(0.5f);
        Assert.True(Play.Car.transform.position.x > 2);
        Assert.Equal(0.3f, GameObject.Find("Main Camera").transform.position.x, 3);
        Assert.Equal(-25f, Play.Car.transform.eulerAngles.z, 3);
        Assert.Equal(2.2f, GameObject.Find("Handle").transform.localScale.x, 3);

        // Steering left mirrors it, and the camera stops at -0.3.
        GameHost.Steer(-1);
        Engine.Run(1.5f);
        Assert.True(Play.Car.transform.position.x < 0);
        Assert.Equal(-0.3f, GameObject.Find("Main Camera").transform.position.x, 3);
    }

    [Fact]
    public void Pause_StopsTimeAndSoundUntilResume_AndAGameOverCannotBeResumed()
    {
        Play.Boot();
        Play.Round();
        Play.Car.transform.position = new Vector3(100, -5.6f, 0);
        Play.Tap("Pause");
        int points = Play.Points;
        // While paused, 3 s of frames add no points and the sound stays off.
        Engine.Run(3);

        Assert.Equal(0, Time.timeScale);
        Assert.Equal(points, Play.Points);
        Assert.True(Play.Shown("Pause Panel"));
        Assert.False(SoundManager.Instance.IsEnabled);

        // An application pause while already paused leaves time stopped.
        Engine.SendToAll("OnApplicationPause", true);
        Assert.Equal(0, Time.timeScale);

        Play.Tap("Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(SoundManager.Instance.IsEnabled);
        Assert.False(Play.Shown("Pause Panel"));
        // After Resume, just over a second adds exactly one point.
        Engine.Run(1.02f);
        Assert.Equal(points + 1, Play.Points);

        // An application pause during play stops time as well.
        Engine.SendToAll("OnApplicationPause", true);
        Assert.Equal(0, Time.timeScale);
        Play.Tap("Resume");

        // Back on the road the car crashes; after that neither PauseGame nor an application pause
        // brings up the Pause Panel, and time stays stopped.
        Play.Car.transform.position = new Vector3(0, -5.6f, 0);
        Play.Until(() => Play.Shown("Game Over Popup"), 60);
        GameManager.Instance.PauseGame();
        Engine.SendToAll("OnApplicationPause", true);
        Assert.Equal(0, Time.timeScale);
        Assert.False(Play.Shown("Pause Panel"));
    }

    [Theory]
    [InlineData(ShowResult.Finished)]
    [InlineData(ShowResult.Failed)]
    public void Replay_RecordsTheScore_AndEveryThirdGameOf15OrMoreShowsAnInterstitialFirst(ShowResult interstitial)
    {
        Play.Boot();
        // Set before the round; whether the interstitial finishes or fails, the replay goes ahead.
        Advertisement.TestResult = interstitial;
        Play.Round();
        int total = 0;
        for (int game = 1; game <= 3; game++)
        {
            // Each game reaches 15 points, so every one of the three counts towards the ad.
            Play.RideTo(15);
            int score = Play.Points, before = Engine.Printed.Count;
            total += score;
            Play.ChangeScene("Replay");

            Assert.Equal(score, GameStateManager.Instance.LastScore);
            Assert.Equal(total, GameStateManager.Instance.TotalScore);
            // Cash starts at 0, so it follows the running total of scores.
            Assert.Equal(total, GameStateManager.Instance.CashPoints);
            Assert.Equal(total, Play.Saved().totalScore);
            // Only the third game of 15 or more shows the interstitial, before the replay loads.
            Assert.Equal(game == 3, Play.PrintedSince(before).Contains("[ad] interstitial"));
            // Replay starts a fresh round with points back at 0 and time running.
            Assert.Equal(0, Play.Points);
            Assert.Equal(1, Time.timeScale);
        }
        Assert.Empty(Engine.Errors);
    }

    private static int Waiting()
    {
        // Goes by the private field name waitingList, so renaming it breaks these tests.
        FieldInfo waiting = typeof(ObstacleManager).GetField("waitingList", BindingFlags.Instance | BindingFlags.NonPublic);
        return ((List<Obstacle>)waiting.GetValue(ObstacleManager.Instance)).Count;
    }

    [Fact]
    public void WatchAd_AFinishedAdContinuesWithThePointsOncePerRun()
    {
        Play.Boot();
        Play.Round();
        // Forty points make the run worth continuing; the ad result is not set, so the default one
        // applies.
        Play.RideTo(40);
        int points = Play.Points;
        Play.ChangeScene("Watch Ad");

        Assert.Contains("[ad] rewardedVideo", Engine.Printed);
        // The finished ad continues with the points kept, the popup gone and the waiting list
        // emptied.
        Assert.Equal(points, Play.Points);
        Assert.False(Play.Shown("Game Over Popup"));
        Assert.Equal(0, Waiting());

        Play.Until(() => Play.Shown("Game Over Popup"), 60);
        // A second crash in the same run has Watch Ad disabled: one continue per run.
        Assert.False(Play.Find<Button>("Watch Ad").interactable);

        Play.ChangeScene("Replay");
        Play.Until(() => Play.Shown("Game Over Popup"), 60);
        // Replay starts a new run, and Watch Ad is enabled again.
        Assert.True(Play.Find<Button>("Watch Ad").interactable);
    }

    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void WatchAd_AnUnfinishedAdDoesNotContinue(ShowResult result)
    {
        Play.Boot();
        Play.Round();
        Play.Until(() => Play.Shown("Game Over Popup"), 60);
        // A skipped or failed ad leaves the game over in place with time still stopped.
        Advertisement.TestResult = result;
        Play.Tap("Watch Ad");
        Engine.Run(1);

        Assert.True(Play.Shown("Game Over Popup"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void WatchAd_IsOffOffline()
    {
        Play.Boot();
        // Set offline before the round, so Watch Ad is disabled at the game over.
        Application.internetReachability = NetworkReachability.NotReachable;
        Play.Round();
        Play.Until(() => Play.Shown("Game Over Popup"), 60);

        Assert.False(Play.Find<Button>("Watch Ad").interactable);
    }

    [Fact]
    public void Back_RecordsTheScoreAndOpensTheChooseScene()
    {
        Play.Boot();
        Play.Round();
        Play.Until(() => Play.Shown("Game Over Popup"), 60);
        int score = Play.Points;
        // The round runs on behind the popup while the scene fades out; off the road the car meets
        // no other obstacle.
        Play.Car.transform.position = new Vector3(100, -5.6f, 0);
        Play.ChangeScene("Back");

        Assert.Equal(2, Play.Scene);
        // Back records the score as the high score, and as cash started at 0, the coins show the
        // score too.
        Assert.Equal(score, GameStateManager.Instance.HighScore);
        Assert.Equal(score.ToString(), Play.Text("Coins"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Ads_OnlyGamesOf15OrMoreCount_AndAShownTurnMovesTheCounterOn()
    {
        // Only the host is started, without any frame; AdsManager is driven directly.
        Play.Start();
        AdsManager ads = AdsManager.Instance;
        int[] scores = { 20, 5, 20, 20 };
        bool[] expected = { false, false, false, true };
        // A score of 5 does not count, so the ad is first allowed at the fourth game, the third
        // one of 15 or more.
        for (int i = 0; i < scores.Length; i++)
        {
            ads.GameOver(scores[i]);
            Assert.Equal(expected[i], ads.CanShowAd);
        }
        bool continued = false;
        // In this setup the callback runs before ShowAdWithSkip returns.
        ads.ShowAdWithSkip(() => continued = true);
        Assert.True(continued);
        // Showing the ad moves the counter on, so the next game of 15 or more does not allow
        // another.
        ads.GameOver(20);
        Assert.False(ads.CanShowAd);
    }
}
