/*
 * Decides when an interstitial ad may play after a game over, shows interstitial and rewarded ads
 * through Unity Ads, and then runs a caller-supplied continuation. A single lazily created
 * instance keeps a counter from 0 to 3 that only games scoring at least 15 advance. GameOver sets
 * canShowAd, ShowAdWithSkip reads it, and ResetCounter restarts the count.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsManager
{
    public delegate void AfterAdsDelegate();

    private static AdsManager instance;
    private const int ADS_INTERVAL = 3;

    private bool canShowAd;
    private int playCounter = 1;

    AfterAdsDelegate afterAdsDelegate;

    private AdsManager()
    {

    }

    public static AdsManager Instance// Property
    {
        get
        {
            if (instance == null)
            {
                instance = new AdsManager();
            }
            return instance;
        }
    }

    public bool CanShowAd { get { return canShowAd; } }

    public void GameOver(int lastScore)
    {
        if (lastScore >= 15)
        {
            // The counter runs from 0 to 3 and wraps. Starting at 1, three games scoring 15 or
            // more take it to 2, then 3, then 0, and at 0 an ad is allowed.
            playCounter = (playCounter + 1) & 3;
        }

        // canShowAd is recomputed on every game over, so a low score still re-reads the current
        // counter value.
        if (playCounter == 0)
        {
            canShowAd = true;
        }
        else
        {
            canShowAd = false;
        }
    }

    public void ResetCounter()
    {
        playCounter = 1;
    }

    public void ShowAdWithSkip(AfterAdsDelegate afterAds)
    {
        if (canShowAd)
        {
            // The counter moves off 0 here even if no ad is ready, so the next ad needs another
            // full cycle.
            playCounter = (playCounter + 1) & 3;
            if (Advertisement.IsReady())
            {
                // Only one pending continuation is held, so a later show call replaces it.
                afterAdsDelegate = afterAds;
                ShowOptions options = new ShowOptions { resultCallback = HandleShowResultAd };
                Advertisement.Show(string.Empty, options);
                return;
            }
        }
        // When no ad plays, the continuation runs at once, so callers always get control back.
        afterAds();
    }

    public void ShowRewardedAd(AfterAdsDelegate afterAds)
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            afterAdsDelegate = afterAds;
            ShowOptions options = new ShowOptions { resultCallback = HandleShowResultRewardedAd };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            afterAds();
        }
    }

    /// <summary>
    /// Finished, skipped and failed ads all continue, so the game over flow never stalls.
    /// </summary>
    private void HandleShowResultAd(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                afterAdsDelegate();
                break;
            case ShowResult.Skipped:
            case ShowResult.Failed:
                afterAdsDelegate();
                break;
        }
    }

    /// <summary>
    /// Only a finished rewarded video runs the continuation. A skipped or failed one leaves it
    /// uncalled.
    /// </summary>
    private void HandleShowResultRewardedAd(ShowResult result)
    {
        if(result == ShowResult.Finished)
        {
            afterAdsDelegate();
        }
    }
}
