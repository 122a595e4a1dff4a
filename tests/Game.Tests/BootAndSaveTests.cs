/*
 * Drives the game's start-up and saving through Play: the loading slider and first scene after a
 * signed-in boot, the editor's wait for sign-in, how a cloud copy and an unmerged cloud copy are
 * weighed against local data, and when saves reach the cloud. Cloud copies are files under a
 * "cloud" folder inside a temporary data folder, so the tests write and read them directly with
 * Serializer.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootAndSaveTests
{
    [Fact]
    public void Boot_SignedIn_FillsTheSliderAndOpensTheStartScene()
    {
        Play.Start();
        // The slider is looked up between Start and Boot(start: false), so the test holds the one
        // the boot fills even after the start scene is shown.
        Slider loading = Play.Find<Slider>("Loading");
        Play.Boot(start: false);

        Assert.Equal(1f, loading.value);
        // Signed in, the boot must finish well before the 3 second sign-in time-out that the
        // editor case below waits out.
        Assert.True(Time.realtimeSinceStartup < 1, "a signed-in boot does not wait for the 3 s time-out");
        Assert.Contains("OnInitialized: PASS", Engine.Printed);
        Assert.Contains("Authenticated, checking achievements", Engine.Printed);
        Assert.True(Play.Shown("Play"));
        Assert.Empty(Engine.Errors);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Boot_InTheEditor_WaitsForSignInThenLoadsLocalData(bool savedBefore)
    {
        Play.Start(editor: true);
        if (savedBefore)
            Play.SaveLocal(new PlayerData { highScore = 33, cashPoints = 120 });
        Play.Boot(start: false);

        // In the editor sign-in fails, so the boot waits at least 3 seconds and then falls back to
        // the local save, or to zeros when none was written.
        Assert.True(Time.realtimeSinceStartup >= 3);
        Assert.Contains("Failed to authenticate", Engine.Printed);
        Assert.Equal(savedBefore ? 33 : 0, GameStateManager.Instance.HighScore);
        Assert.Equal(savedBefore ? 120 : 0, GameStateManager.Instance.CashPoints);
        Assert.Empty(Engine.Errors);
    }

    private static string CloudFile(string folder)
    {
        // Creates the cloud folder so a test can write the cloud file before the game starts; the
        // saving test below builds the same path.
        Directory.CreateDirectory(Path.Combine(folder, "cloud"));
        return Path.Combine(folder, "cloud", "savedGame");
    }

    /// <summary>
    /// Local best is 20 with 5 cash: a cloud best of 50 or 20 wins and brings its 999 cash, while
    /// 10 loses and the local 20 and 5 stay; the kept best is also what ends up saved locally.
    /// </summary>
    [Theory]
    [InlineData(50, 50)]
    [InlineData(20, 20)]
    [InlineData(10, 20)]
    public void CloudLoad_ACopyWithAnEqualOrHigherBestReplacesLocalData(int cloudBest, int expectedBest)
    {
        string folder = Play.TempFolder();
        File.WriteAllBytes(CloudFile(folder), Serializer.ToByteArray(new PlayerData { highScore = cloudBest, cashPoints = 999 }));
        Play.Start(dataFolder: folder);
        Play.SaveLocal(new PlayerData { highScore = 20, cashPoints = 5 });
        Play.Boot(start: false);

        Assert.Equal(expectedBest, GameStateManager.Instance.HighScore);
        Assert.Equal(cloudBest >= 20 ? 999 : 5, GameStateManager.Instance.CashPoints);
        Assert.Equal(expectedBest, Play.Saved().highScore);
    }

    /// <summary>
    /// -1 writes an empty file for that copy. The higher best wins whichever file holds it, an
    /// empty copy loses to the other, and afterwards the unmerged file is gone and the main cloud
    /// file holds the winner.
    /// </summary>
    [Theory]
    [InlineData(30, 70, 70)]
    [InlineData(70, 30, 70)]
    [InlineData(-1, 40, 40)]
    [InlineData(40, -1, 40)]
    public void CloudLoad_TwoDifferingCopiesKeepTheHigherBestAndAnEmptySideLoses(int original, int unmerged, int expected)
    {
        string folder = Play.TempFolder();
        string file = CloudFile(folder);
        File.WriteAllBytes(file, original < 0 ? new byte[0] : Serializer.ToByteArray(new PlayerData { highScore = original }));
        File.WriteAllBytes(file + ".unmerged", unmerged < 0 ? new byte[0] : Serializer.ToByteArray(new PlayerData { highScore = unmerged }));
        Play.Boot(dataFolder: folder);

        Assert.Equal(expected, GameStateManager.Instance.HighScore);
        Assert.False(File.Exists(file + ".unmerged"));
        Assert.Equal(expected, Serializer.FromByteArray<PlayerData>(File.ReadAllBytes(file)).highScore);
    }

    [Fact]
    public void Saving_StaysLocalUntilTheCloudWasRead_ThenGoesToTheCloudToo()
    {
        string folder = Play.TempFolder();
        string file = Path.Combine(folder, "cloud", "savedGame");
        Play.Start(dataFolder: folder);
        // Waits only until SocialManager exists, before the cloud is read, so the 100 cash is
        // saved locally and no cloud file is written yet.
        Play.Until(() => SocialManager.Instance != null, 1);
        GameStateManager.Instance.CashPoints = 100;

        Assert.Equal(100, Play.Saved().cashPoints);
        Assert.False(File.Exists(file));

        Play.Boot(start: false);
        // Once Boot has read the cloud, a save reaches both the local data and the cloud file.
        GameStateManager.Instance.CashPoints = 200;

        Assert.Equal(200, Play.Saved().cashPoints);
        Assert.Equal(200, Serializer.FromByteArray<PlayerData>(File.ReadAllBytes(file)).cashPoints);
    }

    [Fact]
    public void Progress_LastsToTheNextStartOnTheSameFolder()
    {
        string folder = Play.TempFolder();
        Play.Boot(dataFolder: folder);
        // Starting from nothing, a 25-point game leaves a best of 25 and 25 cash, which the second
        // boot on the same folder must load back.
        GameStateManager.Instance.GameOver(25);

        Play.Boot(dataFolder: folder);

        Assert.Equal(25, GameStateManager.Instance.HighScore);
        Assert.Equal(25, GameStateManager.Instance.CashPoints);
    }
}
