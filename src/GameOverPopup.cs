/*
 * Game-over popup. It shows the score and best score, and offers three choices: replay (after a
 * possible interstitial ad), a rewarded ad that continues the run, or going back to the previous
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverPopup : Popup
{

    public Text textScore;
    public Text bestScore;
    public Button adsButton;
    
    GameStateManager gameStateManager;
    AdsManager adsManager;

    int score;

    /// <summary>
    /// The continue button is disabled when offline or when this run was already continued once.
    /// </summary>
    private void Show()
    {
        gameStateManager = GameStateManager.Instance;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            adsButton.interactable = false;
        }
        if (gameStateManager.restartedGame)
        {
            adsButton.interactable = false;
        }
        base.Show();

        adsManager = AdsManager.Instance;
        textScore.text = "Score\n " + score;
        // The best score includes the current run, which may not be saved yet.
        bestScore.text = "Best: " + Mathf.Max(gameStateManager.HighScore, score);
    }

    public void Show(int score)
    {
        this.score = score;
        Show();
        // This runs after Show because Show sets adsManager.
        adsManager.GameOver(score);
    }

    public void Replay()
    {
        // The score is recorded before the ad, and the scene reloads only after the ad finishes or
        // is skipped.
        GameStateManager.Instance.GameOver(score);
        gameStateManager.restartedGame = false;
        adsManager.ShowAdWithSkip(ReloadScene);
    }

    public void WatchAd()
    {
        // Watching a rewarded ad restarts the interstitial count.
        AdsManager.Instance.ResetCounter();
        adsManager.ShowRewardedAd(AfterAdsContinue);
    }

    public void Back()
    {
        gameStateManager.restartedGame = false;
        GameStateManager.Instance.GameOver(score);
        ScenesManager.Instance.LoadPreviousScene();
        // Time scale is restored to 1 in case the game was paused during the game over.
        Time.timeScale = 1f;
    }

    private void AfterAdsContinue()
    {
        GameManager.Instance.ContinueGame();
        adsButton.interactable = false;
        // The flag disables the continue button on the next game over, and Replay or Back clears
        // it.
        gameStateManager.restartedGame = true;       
    }

    private void ReloadScene()
    {
        ScenesManager.Instance.ReloadScene();
    }

}
