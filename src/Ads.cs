/*
 * Shows interstitial ads from the Google Mobile Ads plugin and video ads from Unity Ads, and logs
 * Unity Analytics events each time one is shown. An interstitial is requested at Start and again
 * right after each show, so a new one is always loading. AdTime counts the seconds since the last
 * interstitial or skippable video. ShowInterstitial and ShowSkippableVideoAd take a float that
 * sets the minimum gap against AdTime, while ShowVideoAd ignores the timer. The open and close
 * handlers keep the AdOpen PlayerPrefs key at 1 while an interstitial is on screen.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

using System;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour {

    private InterstitialAd interstitial;
    bool AdWait;
    /// <summary>
    /// Seconds since Start or since the last interstitial or skippable video was shown. Update
    /// grows it and each of those shows resets it to 0.
    /// </summary>
    float AdTime;

    // Use this for initialization
    void Start () {
       RequestInterstitial();
  }

  /// <summary>
  /// Played is 1 on launches after the first (MENU sets it), so the first event splits shows by
  /// first or later launch. AD is logged for every show.
  /// </summary>
  void AnAdShown()
  {
    if(PlayerPrefs.GetInt("Played") == 1)
    {
        Analytics.CustomEvent("L1AD");
    }else
    {
        Analytics.CustomEvent("L0AD");
    }

    Analytics.CustomEvent("AD");
  }

  public void HandleOnAdOpening(object sender, EventArgs args)
  {
     PlayerPrefs.SetInt("AdOpen", 1);
 }

  public void HandleOnAdClosed(object sender, EventArgs args)
  {
      PlayerPrefs.SetInt("AdOpen", 0);
  }

  public void HandleOnAdFailed(object sender, EventArgs args)
  {
      print("Failed");
  }

  /// <summary>
  /// Each call builds a new InterstitialAd in the field, so the handlers below are attached to that
  /// fresh instance every time.
  /// </summary>
  void RequestInterstitial()
    {

        string adUnitId = "YOUR_AD_UNIT_ID";
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(adUnitId);
        // Create an ad request.

        AdRequest request = new AdRequest.Builder().AddTestDevice ("SIMULATOR").AddTestDevice ("YOUR_TEST_DEVICE_ID").Build();

        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);

        interstitial.OnAdOpening += HandleOnAdOpening;
        interstitial.OnAdClosed += HandleOnAdClosed;
        interstitial.OnAdFailedToLoad += HandleOnAdFailed;
    }

    // Update is called once per frame
    void Update () {
        AdTime = AdTime + Time.deltaTime;
    }

    public void ShowInterstitial(float time)
    {
        // Example: ShowInterstitial(45) shows only when an ad has loaded and more than 45 seconds
        // have passed since the last interstitial or skippable video. Otherwise it only prints.
        if (interstitial.IsLoaded() && AdTime > time)
        {
            AnAdShown();
            interstitial.Show();
            AdTime = 0;

            // A new request is made right after Show so the next call has an ad loading.
            RequestInterstitial();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }
    public void ShowVideoAd()
    {
        // There is no time gate here: the rewardedVideo placement shows whenever Unity Ads reports
        // it ready, and AdTime is neither checked nor reset.
        if (Advertisement.IsReady("rewardedVideo"))
        {
          AnAdShown();
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void ShowSkippableVideoAd(float time)
    {
        if (Advertisement.IsReady("video") && AdTime > time)
        {
          AnAdShown();
            // This resets the shared timer, so a skippable video also delays the next
            // interstitial.
            AdTime = 0;
            var options = new ShowOptions { resultCallback = HandleShowResult2 };
            Advertisement.Show("video", options);
        }
    }

    /// <summary>
    /// Only logs the outcome. No reward is granted here, even for a finished video.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Same logging as HandleShowResult, used as the callback for the skippable video placement.
    /// </summary>
    private void HandleShowResult2(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }

    }

}
