/*
 * Loads a rewarded video and an interstitial ad at start, pays 100 "money" once per shown rewarded
 * video, and shows the interstitial on frames where testLevel1.test is true.
 */
using UnityEngine;


using GoogleMobileAds.Api;

public class adss : MonoBehaviour {
	/// <summary>
	/// Cleared before each show and set after the first payout, so the handler pays once per show.
	/// </summary>
	bool isSeeAd;
	private RewardBasedVideoAd rewardBasedVideo;
	InterstitialAd interstitial;

	// Use this for initialization
	public void Start () {
		string appId = "YOUR_ADMOB_APP_ID";
        
        MobileAds.Initialize(appId);

		rewardBasedVideo = RewardBasedVideoAd.Instance;
		this.RequestRewardedVideo ();

		rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;

		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);

		// Keeps this object and its ad handlers across scene loads.
		DontDestroyOnLoad (gameObject);
	}

	private void RequestRewardedVideo()
	{
		string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";

		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adUnitId);
	}

	public void btn_showAd () {
		if (rewardBasedVideo.IsLoaded()) {
			isSeeAd = false;
            rewardBasedVideo.Show();
        } else {
			// Nothing shows on this tap; the new load lets a later tap succeed.
			this.RequestRewardedVideo ();
		};
	}
		
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		if (!isSeeAd) {
			// GetInt returns 0 for a missing key, so the first reward stores 100.
			PlayerPrefs.SetInt ("money", PlayerPrefs.GetInt ("money") + 100);
			Debug.Log ("money");
			isSeeAd = true;
		};
	}

	private void getAD(){
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		} else {
			AdRequest request = new AdRequest.Builder().Build();
			interstitial.LoadAd(request);
		}
	}

	void Update () {
		if ( testLevel1.test ) {
			getAD ();
		};
	}

}
