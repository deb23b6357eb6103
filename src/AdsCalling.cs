/*
 * Forwards banner, interstitial, cross-promotion and rewarded-video calls to RALNELOR.Instance
 * through one lazily created instance, passing fixed placement names "Interstitial" and "CP" for
 * the two that need one.
 */
using UnityEngine;

public class AdsCalling
{
	private static AdsCalling instance;

	private AdsCalling ()
	{
	}

	public static AdsCalling Instance
	{
		get
		{
			if (instance == null) {
				instance = new AdsCalling ();
			}
			return instance;
		}
	}

	public void ShowBanner()
	{
		RALNELOR.Instance.ShowBanner();
	}

	public void HideBanner()
	{
		RALNELOR.Instance.HideBanner ();
	}

	public void ShowInterstitial()
	{
		RALNELOR.Instance.ShowInterstitial ("Interstitial");
	}

	public void ShowCrossPromotion()
	{
		RALNELOR.Instance.ShowCrossPromotion("CP");
	}

	public void ShowRewardBasedVideo()
	{
		RALNELOR.Instance.ShowRewardBasedVideo ();
	}
}
