/*
 * Keeps a single ad object alive across scenes unless the "removead" preference is 1, and shows
 * AppLovin and Chartboost interstitials plus a RevMob banner. Start sets up AppLovin and tries an
 * interstitial, and each return to scene 0 does this again, or only asks Chartboost to cache when
 * shouldApplovin is false. Chartboost shows an ad only from its cache callback, so every show path
 * first requests a cache, and the callback then decides by a counter whether to show it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using ChartboostSDK;

public class Ads : MonoBehaviour, IRevMobListener{
	public static Ads Instance;

	private static readonly Dictionary<string,string> REVMOB_APP_IDS = new Dictionary<string,string>{
		{"Android", "YOUR_REVMOB_ANDROID_APP_ID"},
		{"IOS"	  ,"YOUR_REVMOB_IOS_APP_ID"}
    };
	public int adsRestricter = 0;

	private RevMob revmob;
	public RevMobBanner banner;

	public int bannersNum;
	public int bannerLimitCap = 1;

	public bool shouldApplovin = true;

	void Awake ()
	{
		// With ads removed, or when an Instance already exists, the object is destroyed at once,
		// so only the first copy that survives becomes Instance.
		if(PlayerPrefs.GetInt ("removead") == 1){
			DestroyImmediate (gameObject);
		} else {
			if (Instance) {
				DestroyImmediate (gameObject);
			} else {
				DontDestroyOnLoad (gameObject);
				Instance = this;
			}
		}
		// RevMob starts only when ads are not removed, and SessionIsStarted relies on this field
		// having been set.
		if (PlayerPrefs.GetInt ("removead") != 1) {
			revmob = RevMob.Start(REVMOB_APP_IDS, "Ads");
		}
		adsRestricter += 1;
	}
	void OnEnable ()
	{
		Chartboost.didCacheInterstitial += didCacheInterstitial;
		Debug.Log("TE ACTIVAS O QUE ONDA");
	}

	void OnDisable ()
	{
		Chartboost.didCacheInterstitial -= didCacheInterstitial;
	}

	// Use this for initialization
	void Start () {
		bannersNum = 0;
		RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(HandleRemoteSettingsAds);

		AppLovin.InitializeSdk ();
		AppLovin.PreloadInterstitial ();
		showApplovin ();

	}

	void OnLevelWasLoaded (int level)
	{
		if (SceneManager.GetActiveScene().buildIndex == 0) {
			if (shouldApplovin) {
				Debug.Log ("intentando mostrar un anuncio de Applovin en el menu principal");
				showApplovin ();
			} else {
				Debug.Log ("intentando Chartboost en el menu principal");
				Chartboost.cacheInterstitial (CBLocation.Default);
			}
		}
	}

	// Update is called once per frame
	void Update () {

	}
		
	public void showApplovin () {
		if(AppLovin.HasPreloadedInterstitial()) {
			Debug.Log ("Si hay video");
			AppLovin.ShowInterstitial();
		} else {
			Debug.Log ("NOO VDIIDEO");
			AppLovin.PreloadInterstitial ();
		}
		// The cache is requested whatever AppLovin did, so a Chartboost interstitial may follow
		// through didCacheInterstitial.
		Chartboost.cacheInterstitial (CBLocation.Default);
	}

	void didCacheInterstitial (CBLocation location)
	{
		Debug.Log("ya hay cache");
		// With bannerLimitCap 1, the first cache shows an ad and sets bannersNum to 1, and the
		// next cache resets it to 0 without showing, so caches alternate between showing and
		// skipping.
		if(bannersNum < bannerLimitCap) {
 			Chartboost.showInterstitial(CBLocation.Default);
			bannersNum += 1;
		}else {
			bannersNum = 0;
		}
	}

	void HandleRemoteSettingsAds ()
	{
	}

	/// <summary>
	/// Called by RevMob through IRevMobListener once its session starts, and places a banner 100 by
	/// 50 pixels at position 0, 0.
	/// </summary>
	public void SessionIsStarted() {
		int height = 50; // px
		int width  = 100; // px

		banner = revmob.CreateBanner(0, 0, width, height);
		banner.Show();
		Debug.Log ("MOSTRANDO REVNOB BANNER");
	}
		
	public void AdDisplayed(string revMobAdType) {
		if (revMobAdType.Equals ("Banner")) {
			Debug.Log(">>> AdDisplayed: " + revMobAdType);
		}
	}

	public void SessionNotStarted(string revMobAdType) {
		Debug.Log("Session not started.");
	}
	public void AdDidReceive(string revMobAdType) {
		Debug.Log("Ad did receive.");
	}
	public void AdDidFail(string revMobAdType) {
		Debug.Log("Ad did fail.");
	}
	public void UserClickedInTheAd(string revMobAdType) {
		Debug.Log("Ad clicked.");
	}
	public void UserClosedTheAd(string revMobAdType) {
		Debug.Log("Ad closed.");
	}
	public void RewardedVideoLoaded() {
		Debug.Log("RewardedVideoLoaded.");
	}
	public void RewardedVideoNotCompletelyLoaded() {
		Debug.Log("RewardedVideoNotCompletelyLoaded.");
	} 
	public void RewardedVideoStarted() {
		Debug.Log("RewardedVideoStarted.");
	}
	public void RewardedVideoFinished() {
		Debug.Log("RewardedVideoFinished.");
	}
	public void RewardedVideoCompleted() {
		Debug.Log("RewardedVideoCompleted.");
	}
	public void RewardedPreRollDisplayed() {
		Debug.Log("RewardedPreRollDisplayed.");
	}
	public void VideoLoaded() {
		Debug.Log("VideoLoaded.");
	}
	public void VideoNotCompletelyLoaded() {
		Debug.Log("VideoNotCompletelyLoaded.");
	}
	public void VideoStarted() {
		Debug.Log("VideoStarted.");
	}
	public void VideoFinished() {
		Debug.Log("VideoFinished.");
	}


}
