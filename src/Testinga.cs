/*
 * Provides button handlers for testing the ad manager; each one logs its own name as an analytics
 * event, then forwards to the matching RALNELOR call through the lazily found singleton.
 */
using UnityEngine;

public class Testinga : MonoBehaviour {

	void Start () {
		// Shows the banner as soon as the scene starts.
		RALNELOR.Instance.ShowBanner ();
	}

	public void ShowBanner(){
		RALNELOR.Instance.LogEvent ("ShowBanner");
		// Destroying the banner first makes ShowBanner request and load a new one instead of
		// reshowing the old one.
		RALNELOR.Instance.HideBanner ();
		RALNELOR.Instance.ShowBanner ();
	}
	public void HideBanner(){
		RALNELOR.Instance.LogEvent ("HideBanner");
		RALNELOR.Instance.HideBanner ();
	}	
	public void HideAllBanner(){ 
		RALNELOR.Instance.LogEvent ("HideAllBanner");
		RALNELOR.Instance.HideAllBanner ();
	}			


	public void ShowInterstitial(){
		RALNELOR.Instance.LogEvent ("ShowInterstitial");
		RALNELOR.Instance.ShowInterstitial ("Interstitial");
	}
	public void ShowCrossPromotion(){
		RALNELOR.Instance.LogEvent ("ShowCrossPromotion");
		RALNELOR.Instance.ShowCrossPromotion ("CP");
	}
	public void ShowRewardBasedVideo(){
		RALNELOR.Instance.LogEvent ("ShowRewardBasedVideo");
		RALNELOR.Instance.ShowRewardBasedVideo ();
	}

	// custom ads

	public void ShowCustomCP(){
		RALNELOR.Instance.LogEvent ("ShowCustomCP");
		RALNELOR.Instance.ShowCustomCP();
	}
	public void ShowCustomBanner(){
		RALNELOR.Instance.LogEvent ("ShowCustomBanner");
		RALNELOR.Instance.ShowCustomBanner();
	}	
	public void ShowCustomIcon(){
		RALNELOR.Instance.LogEvent ("ShowCustomIcon");
		RALNELOR.Instance.ShowCustomMoreFun();
	}

	public void HideCustomBanner(){
		RALNELOR.Instance.LogEvent ("HideCustomBanner");
		RALNELOR.Instance.HideCustomBanner();
	}		
	public void HideCustomIcon(){
		RALNELOR.Instance.LogEvent ("HideCustomIcon");
		RALNELOR.Instance.HideCustomMoreFun();
	}


	/// <summary>
	/// Uses build indices, so at the last scene (next) or the first (back) the index falls outside
	/// the build list.
	/// </summary>
	public void nextLevel(){
		Application.LoadLevel (Application.loadedLevel + 1);
	}
	public void backLevel(){
		Application.LoadLevel(Application.loadedLevel - 1);
	}

}
