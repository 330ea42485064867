/*
 * Loads one rewarded video ad through the Google Mobile Ads RewardBasedVideoAd singleton and turns
 * its callbacks into public bool flags that PowerUpMenu polls each frame. Start subscribes the
 * handlers before asking for an ad, so the load result is not missed, and OnDestroy removes them
 * again.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class RewardedVideo : MonoBehaviour {

    /// <summary>
    /// Set by HandleOnAdLoaded. ShowVideoAd can only show the ad after this point.
    /// </summary>
    public bool reklamaZaladowana;
    /// <summary>
    /// Set by the reward callback. PowerUpMenu reads it as the signal to keep the chosen power-up.
    /// </summary>
    public bool reklamaWyswietlona;
    /// <summary>
    /// Set when the load fails. PowerUpMenu then shows the no-videos message over any other text.
    /// </summary>
    public bool brakReklam;
    public bool reklamaZamknieta;

    private string adUnitId;
    private RewardBasedVideoAd rewardAdd;

	// Use this for initialization
	void Start () {
        reklamaZaladowana = false;
        reklamaWyswietlona = false;
        brakReklam = false;

        rewardAdd = RewardBasedVideoAd.Instance;
        rewardAdd.OnAdClosed += HandleOnAdClosed;
        rewardAdd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        rewardAdd.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        rewardAdd.OnAdLoaded += HandleOnAdLoaded;
        rewardAdd.OnAdOpening += HandleOnAdOpening;
        rewardAdd.OnAdRewarded += HandleOnAdRewarded;
        rewardAdd.OnAdStarted += HandleOnAdStarted;


        LoadVideoAd();
	}

    public void ShowVideoAd()
    {
        // Without a loaded ad the call does nothing, so a press before loading finishes has no
        // effect.
        if(rewardAdd.IsLoaded())
        {
            rewardAdd.Show();
        }
        else
        {
        }
        
    }

    private void LoadVideoAd()
    {
        adUnitId = "YOUR_AD_UNIT_ID";
        // Sends a default request with no extra targeting, and only once, from Start. Nothing in
        // this class asks for another ad after one is shown or fails.
        rewardAdd.LoadAd(new AdRequest.Builder().Build(), adUnitId);
    }

    public void HandleOnAdLoaded(object sender, System.EventArgs args)
    {
        reklamaZaladowana = true;
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        brakReklam = true;
    }

    public void HandleOnAdOpening(object sender, System.EventArgs args)
    {

    }

    public void HandleOnAdStarted(object sender, System.EventArgs args)
    {

    }

    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        reklamaZamknieta = true;
    }

    public void HandleOnAdRewarded(object sender, Reward args)
    {
        reklamaWyswietlona = true;
    }

    public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
    {

    }

    // The ad instance outlives this menu, so its handlers are taken off with it.
    void OnDestroy () {
        RewardBasedVideoAd.Instance.OnAdClosed -= HandleOnAdClosed;
        RewardBasedVideoAd.Instance.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
        RewardBasedVideoAd.Instance.OnAdLeavingApplication -= HandleOnAdLeavingApplication;
        RewardBasedVideoAd.Instance.OnAdLoaded -= HandleOnAdLoaded;
        RewardBasedVideoAd.Instance.OnAdOpening -= HandleOnAdOpening;
        RewardBasedVideoAd.Instance.OnAdRewarded -= HandleOnAdRewarded;
        RewardBasedVideoAd.Instance.OnAdStarted -= HandleOnAdStarted;
    }
    // Update is called once per frame
    void Update () {
		
	}
}
