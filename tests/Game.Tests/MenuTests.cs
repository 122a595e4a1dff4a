/*
 * Drives the menu scenes through the Play helpers and checks what the player sees and what gets
 * saved: the choose scene's cards, prices and selection, buying with in-game cash, the coin shop's
 * store purchases and restore, the stats popup, the sound toggle, scene fades and the sign-in
 * check on leaderboard and achievements. Each test starts from Play.Boot or Play.Start, which put
 * the game's statics back and seed the random generator, so no test sees another's state. Results
 * are read from the GameObjects found in the scene, from the save in PlayerPrefs through
 * Play.Saved, and from the lines the engine prints.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Name of the sprite overriding the card's Image; Play.Find fails the test if the card is not
    /// in the scene.
    /// </summary>
    private static string Frame(string card)
    {
        return Play.Find<Image>(card).overrideSprite.name;
    }

    [Fact]
    public void ChooseScene_ShowsFramesAndPrices_AndABoughtCardSelectsTheCarOfTheNextRound()
    {
        // Play.Start starts the host without running a frame, so the save written next is in place
        // before Boot runs the frames that load it; Boot gets start: false because calling Start
        // again would restart the host after the save.
        Play.Start();
        Play.SaveLocal(new PlayerData { cashPoints = 400, boughtCarTypes = new List<int> { Car.DRIFT_CAR } });
        Play.Boot(start: false);
        Play.ChangeScene("Play");

        Assert.Equal("400", Play.Text("Coins"));
        // frame3 goes with the bought drift car, whose buy button is gone, frame1 with cards not
        // bought, and frame2 with a disabled Car 3 whose price of 500 is above the 400 coins.
        Assert.Equal("Sprites/ChooseMenu/frame3", Frame("Car 2"));
        Assert.False(Play.Shown("Buy Car 2"));
        Assert.Equal("Sprites/ChooseMenu/frame1", Frame("Road 2"));
        Assert.Equal("Sprites/ChooseMenu/btn_frame1", Play.Find<Image>("Buy Road 2").overrideSprite.name);
        Assert.Equal("Sprites/ChooseMenu/frame2", Frame("Car 3"));
        Assert.Equal("Sprites/ChooseMenu/btn_frame2", Play.Find<Image>("Buy Car 3").overrideSprite.name);
        Assert.Equal("500", Play.Text("Car 3 Price"));
        Assert.False(Play.Find<Button>("Car 3").interactable);
        // With no selectedCarType in the save, Car 1 is the one scaled up to 1.1.
        Assert.Equal(1.1f, Play.Find<Transform>("Car 1").localScale.x, 3);

        Play.Tap("Car 2");

        // Tapping a bought card moves the 1.1 scale to it and saves the choice at once, before any
        // scene change.
        Assert.Equal(1.1f, Play.Find<Transform>("Car 2").localScale.x, 3);
        Assert.Equal(1f, Play.Find<Transform>("Car 1").localScale.x, 3);
        Assert.Equal(Car.DRIFT_CAR, Play.Saved().selectedCarType);
        Play.ChangeScene("Start");
        Assert.True(Play.Shown("DriftCar(Clone)"));
        // At x 100 the car is off the road, so no obstacle ends the round within the 2.1 s in
        // which the drift car's own clip must be printed.
        Play.Car.transform.position = new Vector3(100, -5.6f, 0);
        Engine.Run(2.1f);
        Assert.Contains("[sound] Sounds/Cars/DriftCar", Engine.Printed);
    }

    [Fact]
    public void Buying_TakesThePriceAndSavesTheItem_OrSaysCashIsShort()
    {
        Play.Boot();
        // Set after boot; the Coins text is read when the choose scene loads.
        GameStateManager.Instance.CashPoints = 400;
        Play.ChangeScene("Play");
        Play.Tap("Buy Car 2");
        Assert.Equal("Buy Drift Car?", Play.Text("Car Buy Text"));
        Play.Tap("Yes");

        Assert.False(Play.Shown("Car Buy Popup"));
        // 400 less the price leaves 100, so the drift car costs 300.
        Assert.Equal(100, GameStateManager.Instance.CashPoints);
        Assert.Equal("100", Play.Text("Coins"));
        Assert.Equal(new List<int> { Car.DRIFT_CAR }, Play.Saved().boughtCarTypes);
        Assert.Equal("Sprites/ChooseMenu/frame3", Frame("Car 2"));
        Assert.True(Play.Find<Button>("Car 2").interactable);
        Assert.Contains("[sound] Sounds/buy", Engine.Printed);
        // The first purchase unlocks one achievement and adds one step to each of two others that
        // stay hidden.
        Assert.Equal("unlocked, 0 steps", Play.Achievement(CarsGPGSIds.achievement_autostarter));
        Assert.Equal("hidden, 1 steps", Play.Achievement(CarsGPGSIds.achievement_samochodowe_szalestwo));
        Assert.Equal("hidden, 1 steps", Play.Achievement(CarsGPGSIds.achievement_pena_moc));

        // With only 100 coins left the road is out of reach: the refusal popup comes instead of
        // the confirmation, and neither cash nor save changes.
        Play.Tap("Buy Road 2");

        Assert.True(Play.Shown("Cant Buy Popup"));
        Assert.False(Play.Shown("Road Buy Popup"));
        Assert.Equal(100, GameStateManager.Instance.CashPoints);
        Assert.Empty(Play.Saved().boughtRoadTypes);
        Play.Tap("OK");
        Assert.False(Play.Shown("Cant Buy Popup"));
    }

    [Fact]
    public void CoinShop_TheStoreAnswersUnpaid()
    {
        Play.Boot();
        Play.ChangeScene("Play");
        Play.Tap("Shop");
        Play.Tap("Silver Box");

        // After the statics are reset the test store declines payment, so the box adds no cash and
        // records no achievement; "none" means the achievements UI printed no line for that id.
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'silverbox', PurchaseFailureReason: PaymentDeclined", Engine.Printed);
        Assert.Equal(0, GameStateManager.Instance.CashPoints);
        Assert.Equal("none", Play.Achievement(CarsGPGSIds.achievement_zauwaalne_przyspieszenie));
    }

    [Theory]
    [InlineData("Silver Box", 3000, CarsGPGSIds.achievement_zauwaalne_przyspieszenie)]
    [InlineData("Golden Box", 7000, CarsGPGSIds.achievement_intensywna_akceleracja)]
    [InlineData("Turbo Box", 20000, CarsGPGSIds.achievement_peen_zryw)]
    [InlineData("Nitro Box", 45000, CarsGPGSIds.achievement_gaz_do_dechy)]
    public void CoinShop_APaidBoxAddsItsCashAndUnlocksItsAchievement(string box, int cash, string achievement)
    {
        Play.Boot();
        Play.ChangeScene("Play");
        Play.Tap("Shop");
        // Set after the shop is open and before the tap, so the store pays; each box adds its
        // amount to cash that starts at 0.
        UnityPurchasing.TestPays = true;
        Play.Tap(box);

        Assert.Equal(cash, GameStateManager.Instance.CashPoints);
        Assert.Equal(cash.ToString(), Play.Text("Coins"));
        Assert.Equal(cash, Play.Saved().cashPoints);
        Assert.Equal("unlocked, 0 steps", Play.Achievement(achievement));
        // Even 3000 coins leave Car 2 on frame1, a card that is not bought.
        Assert.Equal("Sprites/ChooseMenu/frame1", Frame("Car 2"));
    }

    [Theory]
    [InlineData(RuntimePlatform.Android, "RestorePurchases FAIL. Not supported on this platform. Current = Android")]
    [InlineData(RuntimePlatform.IPhonePlayer, "RestorePurchases continuing: True. If no further messages, no purchases available to restore.")]
    public void CoinShop_RestoreRunsOnApplePlatformsOnly(RuntimePlatform platform, string said)
    {
        Play.Boot();
        Play.ChangeScene("Play");
        Play.Tap("Shop");
        // Set after the shop is open; on Android the restore is refused with a message, while on
        // iPhone it goes on.
        Application.platform = platform;
        Play.Tap("Restore");

        Assert.Contains(said, Engine.Printed);
    }

    [Fact]
    public void Stats_ShowTopLastAndTotalScore()
    {
        Play.Start();
        Play.SaveLocal(new PlayerData { highScore = 12, lastScore = 7, totalScore = 40 });
        Play.Boot(start: false);
        Play.Tap("Stats");

        // Each stat is its label, a line break, then the saved value.
        Assert.Equal("Top Score\n12", Play.Text("Top Score"));
        Assert.Equal("Last Score\n7", Play.Text("Last Score"));
        Assert.Equal("Total Score\n40", Play.Text("Total Score"));
        Play.Tap("Close");
        Assert.False(Play.Shown("Stats Popup"));
    }

    [Fact]
    public void Sound_TheButtonTurnsAllSoundOffAndOn_AndTheMusicFollowsTheScene()
    {
        Play.Boot();
        // The menu clip plays at boot; tapping Sound swaps the icon and greys it.
        Assert.Contains("[sound] Sounds/menu", Engine.Printed);
        Play.Tap("Sound");
        Assert.Equal("Sprites/Menu/sound_off", Play.Find<Image>("Sound").sprite.name);
        Assert.Equal(Color.grey, Play.Find<Image>("Sound").color);

        // Count of printed lines as a marker, so only lines from the round are checked.
        int before = Engine.Printed.Count;
        Play.Round();
        Engine.Run(5);
        Assert.DoesNotContain(Play.PrintedSince(before), l => l.StartsWith("[sound]"));

        Play.Until(() => Play.Shown("Game Over Popup"), 60);
        // The first Back leaves the round for the choose scene, the second the choose scene for
        // the start scene, where the button still shows sound off.
        Play.ChangeScene("Back");
        Play.ChangeScene("Back");
        Assert.Equal("Sprites/Menu/sound_off", Play.Find<Image>("Sound").sprite.name);
        Play.Tap("Sound");
        Assert.Equal("Sprites/Menu/sound_on", Play.Find<Image>("Sound").sprite.name);

        before = Engine.Printed.Count;
        Play.Round();
        // With sound back on, starting a round prints only the click and gameplay clips, in that
        // order.
        Assert.Equal(new[] { "[sound] Sounds/click", "[sound] Sounds/gameplay" }, Play.PrintedSince(before).Where(l => l.StartsWith("[sound]")).Distinct());
        Play.Until(() => Play.Shown("Game Over Popup"), 60);
        before = Engine.Printed.Count;
        // Back from the game over returns to the choose scene, which starts the menu clip again.
        Play.ChangeScene("Back");
        Assert.Contains("[sound] Sounds/menu", Play.PrintedSince(before));
    }

    [Fact]
    public void SceneMoves_FadeOutBeforeTheLoadAndInAfterIt_AndBackGoesToThePreviousScene()
    {
        Play.Boot();
        Play.ChangeScene("Play");
        Assert.Equal(2, Play.Scene);
        // Right after the load the fade in has just begun, so the overlay is nearly opaque; 2.5 s
        // later it is clear.
        Assert.InRange(GUI.color.a, 0.9f, 0.999f);
        Engine.Run(2.5f);
        Assert.Equal(0f, GUI.color.a);

        Play.Tap("Back");
        // Back fades out first: the choose scene is still active and the overlay barely visible
        // until the load, after which the start scene fades in from nearly opaque.
        Assert.Equal(2, Play.Scene);
        Assert.InRange(GUI.color.a, 0.01f, 0.03f);
        Engine.Run(2);
        Assert.Equal(1, Play.Scene);
        Assert.InRange(GUI.color.a, 0.9f, 0.999f);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void LeaderboardAndAchievements_OpenOnlyWhenSignedIn(bool editor)
    {
        // Booted as the editor, neither tap prints the score of 60 or the achievement that
        // GameOver(60) unlocks; booted otherwise, both show.
        Play.Boot(editor);
        GameStateManager.Instance.GameOver(60);
        int before = Engine.Printed.Count;
        Play.Tap("Leaderboard");
        Play.Tap("Achievements");

        List<string> shown = Play.PrintedSince(before);
        Assert.Equal(!editor, shown.Contains("[leaderboard] " + CarsGPGSIds.leaderboard_najlepsze_wyniki + ": 60"));
        Assert.Equal(!editor, shown.Contains("[achievement] " + CarsGPGSIds.achievement_znawca_zakrtw + ": unlocked, 0 steps"));
    }
}
