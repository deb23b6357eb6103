/*
 * Stand-in for the Google Mobile Ads service (not the service): each ad unit answers in the next
 * frame, loaded or, while Host.NoFill is set, failed with "No fill". Showing a loaded unit opens
 * and closes it (a rewarded video also starts and rewards), after which it is no longer loaded.
 * All of it is printed to the host log.
 */
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public static class MobileAds
	{
		public static void Initialize(string appId) => Host.Print("MobileAds Initialize " + appId);
		public static void SetiOSAppPauseOnBackground(bool pause) { }
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		readonly string size;
		AdSize(string size) { this.size = size; }
		public static readonly AdSize Banner = new AdSize("Banner"), IABBanner = new AdSize("IABBanner"), Leaderboard = new AdSize("Leaderboard"),
			MediumRectangle = new AdSize("MediumRectangle"), SmartBanner = new AdSize("SmartBanner");
		public override string ToString() => size;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	/// <summary>What the three kinds of unit share: loading, the answer a frame later, and showing.</summary>
	public abstract class AdUnit
	{
		readonly string unit;
		bool loaded;
		protected bool destroyed;
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		protected AdUnit(string unit) { this.unit = unit; }

		public void LoadAd(AdRequest request)
		{
			Host.Print(unit + " LoadAd");
			Host.nextFrame.Add(() =>
			{
				if (destroyed) return;
				Host.Print(unit + (Host.NoFill ? " failed: No fill" : " loaded"));
				loaded = !Host.NoFill;
				if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
				else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public bool IsLoaded() => loaded;

		public virtual void Show()
		{
			Host.Print(unit + " Show");
			if (!loaded) return;
			loaded = false;
			Host.nextFrame.Add(() =>
			{
				OnAdOpening?.Invoke(this, EventArgs.Empty);
				Play();
				OnAdClosed?.Invoke(this, EventArgs.Empty);
			});
		}

		protected virtual void Play() { }
	}

	public class BannerView : AdUnit
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) : base("Banner")
		{
			Host.Print("Banner " + adUnitId + " " + adSize + " " + position);
		}

		public override void Show() => Host.Print("Banner Show");
		public void Destroy() { destroyed = true; Host.Print("Banner Destroy"); }
		public void SetPosition(int x, int y) => Host.Print("Banner SetPosition " + x + "," + y);
		public void SetPosition(AdPosition position) => Host.Print("Banner SetPosition " + position);
	}

	public class InterstitialAd : AdUnit
	{
		public InterstitialAd(string adUnitId) : base("Interstitial " + adUnitId) { }
	}

	public class RewardBasedVideoAd : AdUnit
	{
		internal static RewardBasedVideoAd instance;
		public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		RewardBasedVideoAd() : base("RewardedVideo") { }

		public void LoadAd(AdRequest request, string adUnitId) => LoadAd(request);

		protected override void Play()
		{
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
		}
	}
}
