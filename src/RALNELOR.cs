/*
 * Manages mobile ads as one persistent object: it creates and reloads Google Mobile Ads banner,
 * interstitial, cross-promo interstitial and rewarded video requests, and falls back to RemoteAds
 * custom ads. Awake sets up the singleton, wires rewarded-video events and makes the first
 * requests. Show calls go through the showAd coroutine, which shows a loading screen, waits one
 * second, shows a loaded ad or a custom fallback, and then requests the next ad. The load-failure
 * handlers re-request banners and rewarded videos up to ten times each, and the retry counters
 * reset on a successful load. RemoteSettings values decide per scene whether an ad shows, and each
 * step is logged to Firebase Analytics.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GoogleMobileAds.Api;

public class RALNELOR : MonoBehaviour{
	/// <summary>
	/// Holds the single live manager, either from Awake or found lazily by Instance.
	/// </summary>
	private static RALNELOR instance;
	public static class BannerPosition { public const AdPosition TOP = AdPosition.Top; }


//-------------
//AdMob Vars
//-------------
	
	BannerView bannerView;
	InterstitialAd interstitial;
	InterstitialAd interstitialDirect;
	RewardBasedVideoAd rewardBasedVideo;
	
	[Header ("Norbevio Mediation 4.0")]
	
	public bool isHideAds;
	public bool isTestAds;
	bool isLog;
	public AdPosition bannerPosition;
	
	public GameAccount gameAccount;

	[Header ("Google Play IDs")]
		
	public string gPappId = string.Empty;
	public string gPBannerID = string.Empty;
	public string gPInterstitialID = string.Empty;
	public string gPCrossPromoID = string.Empty;
	public string gPRewardedID = string.Empty;
	
	[Space (10)]
	public string bundleIdentifier = string.Empty;
	
	[Header ("iOS Ad IDs")]
	public string iOSappId = string.Empty;
	public string iOSBannerID = string.Empty;
	public string iOSInterstitialID = string.Empty;
	public string iOSCrossPromoID = string.Empty;
	public string iOSRewardedID = string.Empty;
	
	[Space (10)]
	public string iOSGameURL = string.Empty;

	[Header ("Custom Ads")]

	public bool EnableCustomCP;
	public bool EnableCustomBanner;
	public bool EnableCustomIcon;


	[HideInInspector]
	public bool isBannerOpened;

	[HideInInspector]
	public bool isHideAllBanner;	

	GameObject noAd;

	[HideInInspector]
	private string unityAdID;
	private string adColonyAppID;
	private string adColonyZoneID;
	private string adColonyZoneID2;	

	[Space (10)]
	public bool showBannerOnStart = true;
	public BannerType admobBannerType = BannerType.SMART_BANNER;

	private bool isInterShow;
	private bool isCPShow;
	private bool isBannerShowed;
	private int BannerRetry;
	private int interRetry;
	private int rewardedRetry;
	
	/// <summary>
	/// Can find the object before its Awake runs; Awake then sees instance == this and still
	/// initializes it.
	/// </summary>
	public static RALNELOR Instance { 
		get { 
			if (instance == null) { 
				instance = FindObjectOfType<RALNELOR> ();
				if (instance && instance.gameObject) { 
					DontDestroyOnLoad (instance.gameObject); 
				}
			} 
			return instance; 
		} 
	}

	/// <summary>
	/// A second manager, such as one in a scene loaded later, destroys its whole GameObject, so
	/// only the first keeps its ads and handlers.
	/// </summary>
	void Awake() {
		if (instance == null) {
			instance = this;
			initializeAds ();
			DontDestroyOnLoad (this);
		} else {
			if (this != instance) {
				Debug.Log ("RALNELOR: != instance");
				Destroy (gameObject);
			} else {
				instance = this;
				initializeAds ();
				DontDestroyOnLoad (this);
			}
		}

		// The connection is checked once, at startup only; with no connection all three custom ad
		// kinds stay off for the session, even if the connection returns later.
		if (isInternetAvailable() == false) {
			EnableCustomCP = false;
			EnableCustomBanner = false;
			EnableCustomIcon = false;
		}
	}

	public bool isInternetAvailable(){
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return false;
		} else {
			return true;
		}
	}

	/// <summary>
	/// Handlers are attached before the first LoadAd calls so that no early load event is missed; a
	/// banner is requested only when showBannerOnStart is set.
	/// </summary>
	void initializeAds(){
		MobileAds.SetiOSAppPauseOnBackground (true);
		MobileAds.Initialize (gPappId);
		rewardBasedVideo = RewardBasedVideoAd.Instance;

		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		RequestInterstitial ();
		RequestCrossPromo ();
		RequestRewardBasedVideo ();
		if(showBannerOnStart)RequestBanner ();
	}

	public void LogScreen( string title){
		if (isHideAds)
			return;

	}

	/// <summary>
	/// Needs a non-empty banner ID and isHideAds false; the BannerType chooses the AdSize, and the
	/// banner is loaded and shown in the same call.
	/// </summary>
	private void RequestBanner(){

		if (isTestAds && isLog)	{
			Debug.Log ("Banner ID: " + gPBannerID);
		}

		LogEvent ("BannerReqested");

		if (gPBannerID != string.Empty && isHideAds == false) {
			switch (admobBannerType) {
			case BannerType.BANNER:
				bannerView = new BannerView (gPBannerID, AdSize.Banner, bannerPosition);
				break;
			case BannerType.IAB_BANNER:
				bannerView = new BannerView (gPBannerID, AdSize.IABBanner, bannerPosition);
				break;
			case BannerType.LEADERBOARD:
				bannerView = new BannerView (gPBannerID, AdSize.Leaderboard, bannerPosition);
				break;
			case BannerType.MEDIUM_RECTANGLE:
				bannerView = new BannerView (gPBannerID, AdSize.MediumRectangle, bannerPosition);
				break;
			case BannerType.SMART_BANNER:
				bannerView = new BannerView (gPBannerID, AdSize.SmartBanner, bannerPosition);
				break;
			}

			bannerView.OnAdLoaded += HandleAdLoaded;
			bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
			bannerView.OnAdLoaded += HandleAdOpened;
			bannerView.OnAdClosed += HandleAdClosed;
			bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

			bannerView.LoadAd (createAdRequest ());
			bannerView.Show ();
		}
	}

	/// <summary>
	/// isHideAllBanner stops HandleAdFailedToLoad from retrying and stays set until ShowBanner
	/// clears it.
	/// </summary>
	public void HideAllBanner(){
		isHideAllBanner = true;
		HideBanner ();
		RemoteAds.Instance.HideCustomBanner();
	}
	public void HideCustomBanner(){
		RemoteAds.Instance.HideCustomBanner();
	}

	public void HideCustomMoreFun(){
		RemoteAds.Instance.HideCustomIcon();
	}
	public void ShowCustomBanner(){
		if (EnableCustomBanner) {
			// The failure handler sets isBannerShowed to true before calling this, so it keeps the
			// AdMob banner; any other caller destroys the banner first.
			if (isBannerShowed == false)	HideBanner ();
			isBannerShowed = false;
			isBannerOpened = false;
			RemoteAds.Instance.ShowCustomBanner ();
		}
	}

	public void ShowCustomMoreFun(){
		if (EnableCustomIcon) {
			RemoteAds.Instance.ShowCustomIcon ();
		}
	}


	public void ShowCustomCp(){
		if (EnableCustomCP &&  RemoteAds.Instance.isCpOn ) {
				RemoteAds.Instance.ShowCustomCP ();
		}
	}

	/// <summary>
	/// Setting the field to null makes the next ShowBanner request a new banner instead of
	/// reshowing this one.
	/// </summary>
	public void HideBanner(){
		if (bannerView != null) {
			bannerView.Destroy ();
			bannerView = null;
		}
	}


	/// <summary>
	/// Shows the existing banner, or builds and loads a new one through RequestBanner when none
	/// exists.
	/// </summary>
	public void ShowBanner(){
		isHideAllBanner = false;
		if (bannerView != null) {

			if (isLog){
				Debug.Log ("BannerShown BannerShown");
			}


			bannerView.Show ();

			if (isLog){
				Instance.LogEvent ("BannerShown");
			}
		} else {
			RequestBanner ();
		}
	}

	private void RequestInterstitial(){

		if (isTestAds && isLog) {
			Debug.Log ("Interstitial ID: " + gPInterstitialID);	
		}

		if (gPInterstitialID != string.Empty) {
			interstitial = new InterstitialAd(gPInterstitialID);

			interstitial.OnAdLoaded += HandleInterstitialLoaded;
			interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitial.OnAdOpening += HandleInterstitialOpened;
			interstitial.OnAdClosed += HandleInterstitialClosed;
			interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

			if (isLog) {
				Debug.Log("Request for Interstitial");
			}

			interstitial.LoadAd (createAdRequest ());
		} else {
			if (isLog){
				Debug.Log("Provide Interstitial Id");
			}
		}
	}

	/// <summary>
	/// Same flow as RequestInterstitial but with the cross-promo ID; both ads share the same event
	/// handlers.
	/// </summary>
	private void RequestCrossPromo(){

		if (isTestAds && isLog) {
			Debug.Log ("CrossPromo ID: " + gPCrossPromoID);	
		}
		if (gPCrossPromoID != string.Empty) {
			interstitialDirect = new InterstitialAd(gPCrossPromoID);

			interstitialDirect.OnAdLoaded += HandleInterstitialLoaded;
			interstitialDirect.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitialDirect.OnAdOpening += HandleInterstitialOpened;
			interstitialDirect.OnAdClosed += HandleInterstitialClosed;
			interstitialDirect.OnAdLeavingApplication += HandleInterstitialLeftApplication;
			
			interstitialDirect.LoadAd (createAdRequest ());

			if (isLog) {
				Debug.Log("Request for CrossPromo");
			}


		} else {
			if (isLog) {
				Debug.Log ("Provide Cross Promotion Id");
			}
		}
	}

	private void RequestRewardBasedVideo(){

		LogEvent ("RewardedAd_Requested");
		if (isTestAds && isLog) {
			Debug.Log ("RewardBasedVideo ID: " + gPRewardedID);
		}
		if (gPRewardedID != string.Empty) {
			rewardBasedVideo.LoadAd (createAdRequest (), gPRewardedID);

		} else {
			if (isLog) {
				Debug.Log ("Provide Rewarded Video Id");
			}
		}
	}

	/// <summary>
	/// Both modes add "SIMULATOR" as a test device; test mode adds the three extra listed device
	/// IDs.
	/// </summary>
	private AdRequest createAdRequest(){
		if (isTestAds) {
			return new AdRequest.Builder ().AddTestDevice ("SIMULATOR").AddTestDevice (
				"TEST_DEVICE_ID_1").AddTestDevice (
				"TEST_DEVICE_ID_2").AddTestDevice ("TEST_DEVICE_ID_3").Build ();

		} else {
			return new AdRequest.Builder ().AddTestDevice ("SIMULATOR").Build();
		}
	}

	/// <summary>
	/// Written before showAd reads it after its one-second wait, so the AdShown and AdClicked
	/// events use this call's scene.
	/// </summary>
	string sceneNumber = string.Empty;

	/// <summary>
	/// Reads the key "Ad_Scene_" + sceneNum, for example "Ad_Scene_3", with a default of 1. A value
	/// of 0 shows nothing and returns false. Any other value is passed to showAd as the ad type: 1
	/// is an interstitial, 2 is cross-promo, and any other value shows only the loading screen. The
	/// return value is the remote IsAdLoadingActive flag, not whether an ad was shown.
	/// </summary>
	public bool ShowInterstitial(string sceneNum){
		
		int isShow = UnityEngine.RemoteSettings.GetInt ("Ad_Scene_" + sceneNum, 1); 
		if (isShow != 0) { 
			StartCoroutine (showAd (isShow));
			LogEvent ("AdRequested_Scene_" + sceneNum);
			LogEvent ("AdRequested");
			sceneNumber = sceneNum;
			return isShowLoading ();

		} else {
			return false;
		}
	}

	/// <summary>
	/// Always uses ad type 2 and ignores the per-scene remote setting.
	/// </summary>
	public bool ShowCrossPromotion(string sceneNum){
			StartCoroutine (showAd (2));
			LogEvent ("AdRequested_Scene_" + sceneNum);
			LogEvent ("AdRequested");
			sceneNumber = sceneNum;
			return isShowLoading ();

	}

	public void ShowCustomCP(){
		if (EnableCustomCP &&  RemoteAds.Instance.isCpOn ) {
				RemoteAds.Instance.ShowCustomCP ();
		}
	}


	/// <summary>
	/// When no video is loaded it requests one, so a later call can succeed.
	/// </summary>
	public void ShowRewardBasedVideo(){
		if (isHideAds == false) {

			if (rewardBasedVideo.IsLoaded ()) {
					rewardBasedVideo.Show ();	
				LogEvent ("RewardedAdShown");
			} else {
				noVideoAvailable ();
				RequestRewardBasedVideo ();
			}
		}
	}

	/// <summary>
	/// Requests a new ad only for the kinds flagged as shown by showAd, then clears those flags.
	/// </summary>
	void RetryInterstitial(){
		if (isInterShow) {
			RequestInterstitial ();
			isInterShow = false;
		}
		if (isCPShow) {
			RequestCrossPromo ();
			isCPShow = false;
		}
	}

	/// <summary>
	/// Returns a store search URL chosen by gameAccount, or an empty string for any other account;
	/// the caller opens it.
	/// </summary>
	public String ShowMoreFun() {
		string url  = string.Empty;
		if(gameAccount == GameAccount.GOD){
			url = "market://search?q=Placeholder+Publisher+One&c=apps";
		}else if(gameAccount == GameAccount.NORBEVIO){
			url = "market://search?q=NorbeVio&c=apps";
		}else if(gameAccount == GameAccount.IXNODOR){
			url = "market://search?q=Placeholder+Publisher+Two&c=apps";
		}else if(gameAccount == GameAccount.CYTAREN){
			url = "market://search?q=Placeholder+Publisher+Three&c=apps";
		}

		LogEvent ("MoreFunBtnPressed");
		return url;
	}

	public String ShowRateUs() {

		// An empty bundleIdentifier gives a URL with no id.
		string url = "market://details?id=" + bundleIdentifier;

		LogEvent ("RateUsBtnPressed");
		return url;
	}

	/// <summary>
	/// A successful load resets the retry budget. When custom banners are enabled, the AdMob banner
	/// is moved to fixed coordinates and the custom banner is hidden.
	/// </summary>
	public void HandleAdLoaded(object sender, EventArgs args) {
		BannerRetry = 0;
		Debug.Log ("BannerLoaded");
		if (EnableCustomBanner) {
			isBannerOpened = true;
			bannerView.SetPosition(1600, 1600);
			HideCustomBanner ();
		}

		if (isLog) {
			MonoBehaviour.print ("HandleAdLoaded event received.");
		}
	}

	/// <summary>
	/// Retries only while the remote custom banner is off and the banner was not hidden through
	/// HideAllBanner. Each retry destroys the banner and builds a new one through ShowBanner. After
	/// 10 failures in a row BannerRetry is 10 and retries stop until a load succeeds.
	/// </summary>
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		bannerView.SetPosition(1600, 1600);
		if (isLog) {
			MonoBehaviour.print(
				"HandleFailedToReceiveAd event received with message: " + args.Message);
		}

		if (EnableCustomBanner && RemoteAds.Instance.isBannerOn) {
			Debug.Log ("CustomBannerCall");
			isBannerOpened = false;
			isBannerShowed = true;
			ShowCustomBanner ();
		}

		if(RemoteAds.Instance.isBannerOn == false && isHideAllBanner == false){
			Debug.Log ("AdmobBannerCall");
			HideBanner ();
			if (BannerRetry < 10) {
				BannerRetry++;
				ShowBanner ();
			}
		}
	}

	public void HandleAdOpened(object sender, EventArgs args) {
		bannerView.SetPosition(bannerPosition);
		if (isLog) {
			MonoBehaviour.print("HandleAdOpened event received");
		}
	}

	void HandleAdClosing(object sender, EventArgs args) {
		bannerView.SetPosition(1600, 1600);
		if (isLog) {
			MonoBehaviour.print("HandleAdClosing event received");
		}
	}

	public void HandleAdClosed(object sender, EventArgs args) {
		if (isLog) {
			MonoBehaviour.print("HandleAdClosed event received");
		}
	}

	public void HandleAdLeftApplication(object sender, EventArgs args) {
		
		if (isLog) {
			MonoBehaviour.print("HandleAdLeftApplication event received");
		}
	}

	public void HandleInterstitialLoaded(object sender, EventArgs args){
		if (isLog) {	
			MonoBehaviour.print("HandleInterstitialLoaded event received.");
		}
	}

	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		if (isLog) {
			MonoBehaviour.print("HandleInterstitialFailedToLoad event received with message: " + args.Message);
		}
	}

	public void HandleInterstitialOpened(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print("HandleInterstitialOpened event received");
		}
	}

	void HandleInterstitialClosing(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print("HandleInterstitialClosing event received");
		}
		RemoteAds.Instance.HideLoading ();
	}

	/// <summary>
	/// Ends the loading screen that showAd opened; both interstitials use this handler.
	/// </summary>
	public void HandleInterstitialClosed(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print("HandleInterstitialClosed event received");
		}
		RemoteAds.Instance.HideLoading ();
	}

	public void HandleInterstitialLeftApplication(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print("HandleInterstitialLeftApplication event received");
		}
		LogEvent ("AdClicked_Scene_" + sceneNumber);
		LogEvent ("AdClicked");
	}

	public void HandleRewardBasedVideoLoaded(object sender, EventArgs args){
		rewardedRetry = 0;
		if (isLog) {
			MonoBehaviour.print ("HandleRewardBasedVideoLoaded event received.");
		}
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		if (isLog) {
			MonoBehaviour.print(
				"HandleRewardBasedVideoFailedToLoad event received with message: "
				+ args.Message);
		}
		// Failure and opening both use this same budget of 10 re-requests.
		if (rewardedRetry < 10) {
			rewardedRetry ++;
			RequestRewardBasedVideo ();
		}
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print ("HandleRewardBasedVideoOpened event received");
		}
		if (rewardedRetry < 10) {
			rewardedRetry++;
			RequestRewardBasedVideo ();
		}
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print ("HandleRewardBasedVideoStarted event received");
		}
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print ("HandleRewardBasedVideoClosed event received");
		}
		// Requests the next video with no limit, so one is preloaded for the next
		// ShowRewardBasedVideo.
		RequestRewardBasedVideo ();
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args){

		string type = args.Type;
		double amount = args.Amount;
		if (isLog) {
			MonoBehaviour.print ("Ad HandleRewardBasedVideoRewarded event received for " + amount.ToString () + " Test Coins" + type);
		}
		// Invoke finds the method by its name string, so renaming giveRewardToUser breaks the
		// reward call without a compile error.
		Invoke ("giveRewardToUser", 0.3f);
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args){
		if (isLog) {
			MonoBehaviour.print ("HandleRewardBasedVideoLeftApplication event received");
		}
		LogEvent ("RewardedAdClicked");
	}
		
	/// <summary>
	/// The loading screen shows at once, and the one-second wait gives it time before the ad. After
	/// trying to show an ad, the matching request runs even if nothing was loaded, so the next ad
	/// preloads. isHideAds skips both showing and requesting, but the loading screen still appears.
	/// </summary>
	IEnumerator showAd(int adType){
		RemoteAds.Instance.ShowLoading();
		yield return new WaitForSeconds (1f);
		if (adType == 2) {
			if (isHideAds == false) {
				if (interstitialDirect != null && interstitialDirect.IsLoaded ()) {
					if(isLog){
						MonoBehaviour.print ("interstitialDirect.IsLoaded");
					}
					interstitialDirect.Show ();
					isCPShow = true;
					LogEvent ("AdShown_Scene_" + sceneNumber);
					LogEvent ("AdShown");
				} else if (EnableCustomCP) {
					ShowCustomCP ();
				}
				RequestCrossPromo ();
			}
		} else if (adType == 1) {
			if (isHideAds == false) {
				if (interstitial != null && interstitial.IsLoaded ()) {
					interstitial.Show ();
					isInterShow = true;
					LogEvent ("AdShown_Scene_" + sceneNumber);
					LogEvent ("AdShown");
				} else if (EnableCustomCP) {
					ShowCustomCP ();
				}
				RequestInterstitial ();
			}
		}
			interRetry = 0;
	}

	/// <summary>
	/// Remote flag with a default of 1; only 0 turns it off.
	/// </summary>
	public bool isShowLoading(){
		int isShow = UnityEngine.RemoteSettings.GetInt ("IsAdLoadingActive", 1);
		if (isShow == 0) {
			return false;
		} else {
			return true;
		}
	}
	public void LogEvent(string eventString){
			Firebase.Analytics.FirebaseAnalytics.LogEvent (eventString);
	}
	public int getRateUsFrequency(){
		// Remote value with a default of 4 when no setting is fetched.
		return UnityEngine.RemoteSettings.GetInt ("ShowRateUsAfterTimes", 4);
	}	
	private void giveRewardToUser(){
	}

	void noVideoAvailable(){
	}
}
