// Jobs J15 to J25: the ads mediation, its facade, the custom cross-promotion and the ads test panel.
using System.Globalization;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : Scene
{
	/// <summary>
	/// Counts only log lines equal to the whole string, so a line with more text after it does not
	/// count.
	/// </summary>
	static int Count(string line) => Host.Log.Count(l => l == line);

	[Fact]
	public void J15_RALNELOR_banner_is_requested_shown_hidden_and_asked_again()
	{
		// The expected request line below carries the banner type and the Bottom position set in
		// this setup.
		Ads(false, r => { r.admobBannerType = BannerType.BANNER; r.bannerPosition = AdPosition.Bottom; });
		RALNELOR r = RALNELOR.Instance;
		// Exactly one request is logged before any ShowBanner call.
		Assert.Equal(1, Count("Banner banner Banner Bottom"));
		r.ShowBanner();
		Assert.Equal("Banner Show", Host.Log.Last());
		r.HideBanner();
		// Hiding destroys the banner, so the next ShowBanner has to request a new one, which takes
		// the count from 1 to 2.
		Assert.Equal("Banner Destroy", Host.Log.Last());
		r.ShowBanner();
		Assert.Equal(2, Count("Banner banner Banner Bottom"));
		r.HideAllBanner();
		Assert.True(r.isHideAllBanner && Host.Log.Last() == "Banner Destroy");
		// With NoFill every request fails and the requests repeat. The count goes from 2 to more
		// than 4 within 0.1 s, and to 13 after 1.1 s, which is 11 requests under no fill.
		Host.NoFill = true;
		r.ShowBanner();
		Run(0.1f);
		Assert.True(Count("Banner banner Banner Bottom") > 4);
		Run(1);
		Assert.Equal(13, Count("Banner banner Banner Bottom"));
		// After that run, one more ShowBanner with half a second of frames adds exactly one
		// request, taking the count from 13 to 14.
		r.ShowBanner();
		Run(0.5f);
		Assert.Equal(14, Count("Banner banner Banner Bottom"));
	}

	[Fact]
	public void J15_no_banner_is_requested_while_ads_are_hidden()
	{
		// With isHideAds set in the setup, no banner request line of any kind is logged.
		Ads(false, r => r.isHideAds = true);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Banner banner"));
	}

	[Fact]
	public void J16_RALNELOR_interstitial_follows_the_scene_setting()
	{
		RemoteAds ads = Ads(false);
		RALNELOR r = RALNELOR.Instance;
		// A scene value of 0 turns interstitials off for that scene. ShowInterstitial returns
		// false, and even 1.1 s later neither the loading overlay nor the scene request event
		// appears.
		Host.Remote["Ad_Scene_Off"] = 0;
		Assert.False(r.ShowInterstitial("Off"));
		Run(1.1f);
		Assert.False(ads.LandScape_Loading.activeSelf || Logged("LogEvent AdRequested_Scene_Off"));
		// Menu has no remote value and shows the ad. The call returns true at once, the loading
		// overlay is up and the main camera has a BoxCollider, and the ad itself is shown within
		// the 1.1 s.
		Assert.True(r.ShowInterstitial("Menu"));
		Assert.True(ads.LandScape_Loading.activeSelf && Camera.main.GetComponent<BoxCollider>() != null);
		Run(1.1f);
		// The filter keeps only the Menu events, the two generic events and interstitial show
		// lines. The order checked is therefore the request events, then the show, then the shown
		// events.
		Assert.Equal(new[] { "LogEvent AdRequested_Scene_Menu", "LogEvent AdRequested", "Interstitial inter Show", "LogEvent AdShown_Scene_Menu", "LogEvent AdShown" },
			Host.Log.Where(l => l.Contains("_Scene_Menu") || l == "LogEvent AdRequested" || l == "LogEvent AdShown" || l.StartsWith("Interstitial inter S")));
		Assert.Equal(2, Count("Interstitial inter LoadAd"));
		Assert.False(ads.LandScape_Loading.activeSelf);
		// A value of 2 with IsAdLoadingActive 0 makes ShowInterstitial return false, yet one
		// cross-promotion interstitial (cp) is shown within 1.1 s.
		Host.Remote["Ad_Scene_Promo"] = 2;
		Host.Remote["IsAdLoadingActive"] = 0;
		Assert.False(r.ShowInterstitial("Promo"));
		Run(1.1f);
		Assert.Equal(1, Count("Interstitial cp Show"));
		// ShowCrossPromotion shows the cp a second time and logs the shown event under its own
		// scene name, Last.
		r.ShowCrossPromotion("Last");
		Run(1.1f);
		Assert.True(Count("Interstitial cp Show") == 2 && Logged("LogEvent AdShown_Scene_Last"));
	}

	[Fact]
	public void J16_with_no_interstitial_loaded_the_custom_cp_is_shown()
	{
		// NoFill is set before Ads(), so no interstitial is loaded. The call falls through to the
		// custom cross promotion, whose description shows the first game.
		Host.NoFill = true;
		RemoteAds ads = Ads();
		Run(1);
		RALNELOR.Instance.ShowInterstitial("Menu");
		Run(1.1f);
		Assert.DoesNotContain("Interstitial inter Show", Host.Log);
		Assert.Equal("First game", ads.Descrip.text);
	}

	[Fact]
	public void J17_RALNELOR_rewarded_video_is_asked_again_then_shown()
	{
		// Under NoFill the rewarded video is requested 11 times in the first second.
		Host.NoFill = true;
		Ads(false);
		Run(1);
		Assert.Equal(11, Count("RewardedVideo LoadAd"));
		// Once fills return, the first Show call only logs the request event. After one more frame
		// a video is loaded, and the second call shows it.
		Host.NoFill = false;
		RALNELOR.Instance.ShowRewardBasedVideo();
		Assert.True(Logged("LogEvent RewardedAd_Requested") && !Logged("RewardedVideo Show"));
		Host.Frame();
		RALNELOR.Instance.ShowRewardBasedVideo();
		Assert.True(Logged("RewardedVideo Show") && Logged("LogEvent RewardedAdShown"));
	}

	[Fact]
	public void J18_RALNELOR_store_links_and_rate_us_frequency()
	{
		Ads(false);
		RALNELOR r = RALNELOR.Instance;
		// Each account is set before ShowMoreFun, which returns the store search link. OXO gives
		// the empty string, yet each of the five calls logs the button event.
		string[] urls = new[] { GameAccount.GOD, GameAccount.NORBEVIO, GameAccount.IXNODOR, GameAccount.CYTAREN, GameAccount.OXO }
			.Select(a => { r.gameAccount = a; return r.ShowMoreFun(); }).ToArray();
		Assert.Equal(new[] { "market://search?q=Placeholder+Publisher+One&c=apps", "market://search?q=NorbeVio&c=apps",
			"market://search?q=Placeholder+Publisher+Two&c=apps", "market://search?q=Placeholder+Publisher+Three&c=apps", "" }, urls);
		Assert.Equal(5, Count("LogEvent MoreFunBtnPressed"));
		// ShowRateUs returns the details link and logs its own button event.
		Assert.Equal("market://details?id=com.example.doctorgame", r.ShowRateUs());
		Assert.Equal("LogEvent RateUsBtnPressed", Host.Log.Last());
		// The rate-us frequency is 4 without a remote value and follows ShowRateUsAfterTimes once
		// that is set.
		Assert.Equal(4, r.getRateUsFrequency());
		Host.Remote["ShowRateUsAfterTimes"] = 7;
		Assert.Equal(7, r.getRateUsFrequency());
	}

	[Fact]
	public void J19_no_internet_at_Awake_turns_the_custom_ads_off()
	{
		// Reachability is set before Ads() builds the scene. The three custom switches turned on
		// in setup end off, and no WWW line is logged, so nothing is downloaded.
		Application.internetReachability = NetworkReachability.NotReachable;
		Ads(true, r => r.EnableCustomCP = r.EnableCustomBanner = r.EnableCustomIcon = true);
		Run(1);
		RALNELOR a = RALNELOR.Instance;
		Assert.False(a.EnableCustomCP || a.EnableCustomBanner || a.EnableCustomIcon);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("WWW"));
	}

	[Fact]
	public void J19_custom_ads_are_shown_only_while_their_switch_is_on()
	{
		Host.NoFill = true;
		RemoteAds ads = Ads();
		Run(1);
		RALNELOR r = RALNELOR.Instance;
		GameObject icon = ads.MyIcon.transform.parent.gameObject;
		// Hiding works whatever the switches are. With all three switches off, the show calls
		// leave the icon, the top background and the description untouched; once the switches are
		// turned back on, the same calls show them.
		r.HideCustomMoreFun();
		r.HideCustomBanner();
		Assert.False(icon.activeSelf || ads.LandScapeBgTop.activeSelf);
		r.EnableCustomCP = r.EnableCustomBanner = r.EnableCustomIcon = false;
		r.ShowCustomMoreFun();
		r.ShowCustomBanner();
		r.ShowCustomCp();
		Assert.False(icon.activeSelf || ads.LandScapeBgTop.activeSelf || ads.Descrip.text != "");
		r.EnableCustomCP = r.EnableCustomBanner = r.EnableCustomIcon = true;
		r.ShowCustomMoreFun();
		r.ShowCustomBanner();
		r.ShowCustomCp();
		Assert.True(icon.activeSelf && ads.LandScapeBgTop.activeSelf && ads.Descrip.text == "First game");
	}

	[Fact]
	public void J20_AdsCalling_reaches_RALNELOR()
	{
		// The 0.1 s run and the log clear drop the start-up lines, so only lines from the five
		// facade calls are compared. The interstitial and the cross promotion are requested under
		// the scene names Interstitial and CP.
		Ads(false);
		Run(0.1f);
		Host.Log.Clear();
		AdsCalling.Instance.ShowBanner();
		AdsCalling.Instance.HideBanner();
		AdsCalling.Instance.ShowInterstitial();
		AdsCalling.Instance.ShowCrossPromotion();
		AdsCalling.Instance.ShowRewardBasedVideo();
		Assert.Equal(new[] { "Banner Show", "Banner Destroy", "LogEvent AdRequested_Scene_Interstitial", "LogEvent AdRequested_Scene_CP", "RewardedVideo Show" },
			Host.Log.Where(l => l.StartsWith("Banner S") || l == "Banner Destroy" || l.StartsWith("LogEvent AdRequested_") || l.StartsWith("RewardedVideo S")));
	}

	[Fact]
	public void J21_RemoteAds_more_games_icon_rotates_and_links()
	{
		// de-DE writes decimals with a comma, so any number in the data that is read with the
		// current culture would come out different.
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		RemoteAds ads = Ads();
		Run(1);
		RALNELOR r = RALNELOR.Instance;
		// The remote file is read from data/CustomMoreGames.json under the test's base directory,
		// and all three custom switches end on.
		Assert.True(r.EnableCustomCP && r.EnableCustomBanner && r.EnableCustomIcon && Logged("WWW file://" + System.AppContext.BaseDirectory + "data/CustomMoreGames.json"));
		GameObject icon = ads.MyIcon.transform.parent.gameObject;
		// One icon child is built per game, in file order, and each is named by its package.
		Assert.Equal(new[] { "com.example.first", "com.example.second" }, Enumerable.Range(0, 2).Select(i => Kid(ads.MyIcon, i).name));
		Assert.Equal(2, ads.MyIcon.transform.childCount);
		Assert.True(icon.activeSelf && icon.name == "com.example.first" && Kid(ads.MyIcon, 0).GetComponent<Image>().overrideSprite.texture.bytes.Length == 68);
		// After 5 s the shown icon moves to the second game: the holder takes that game's name and
		// only that child's Image is enabled. A click then opens that package's store page.
		Run(5);
		Assert.Equal("com.example.second", icon.name);
		Assert.True(Kid(ads.MyIcon, 1).GetComponent<Image>().enabled && !Kid(ads.MyIcon, 0).GetComponent<Image>().enabled);
		ads.OnIconClick(icon);
		Assert.Equal("OpenURL market://details?id=com.example.second", Host.Log.Last());
		ads.HideCustomIcon();
		Assert.False(icon.activeSelf);
	}

	[Fact]
	public void J21_custom_ads_stay_off_without_the_remote_setting()
	{
		RemoteAds ads = Ads(false);
		Run(1);
		// With Ads(false), neither the icon switch nor any of the three on flags is set after a
		// second.
		Assert.False(RALNELOR.Instance.EnableCustomIcon || ads.isIconOn || ads.isBannerOn || ads.isCpOn);
	}

	[Fact]
	public void J22_RemoteAds_custom_banner_rotates_and_links()
	{
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		Host.NoFill = true;
		RemoteAds ads = Ads();
		Run(1);
		// Banner children are built under the top holder in file order. The landscape top
		// background shows and no portrait image is loaded.
		Assert.Equal(new[] { "com.example.first", "com.example.second" }, Enumerable.Range(0, 2).Select(i => Kid(ads.MyBanTop, i).name));
		Assert.True(ads.MyBanTop.activeSelf && ads.LandScapeBgTop.activeSelf && Kid(ads.MyBanTop, 0).GetComponent<Image>().enabled);
		Assert.DoesNotContain(Host.Log, l => l.Contains("portrait"));
		// Banners rotate after 4 s, where the icon in J21 takes 5 s.
		Run(4);
		Assert.True(Kid(ads.MyBanTop, 1).GetComponent<Image>().enabled && !Kid(ads.MyBanTop, 0).GetComponent<Image>().enabled);
		ads.OnBanClick(Kid(ads.MyBanTop, 1));
		Assert.Equal("OpenURL market://details?id=com.example.second", Host.Log.Last());
		// HideAllBanner also hides the custom banner: the top background and the shown child's
		// Image both go off.
		RALNELOR.Instance.HideAllBanner();
		Assert.False(ads.LandScapeBgTop.activeSelf || Kid(ads.MyBanTop, 1).GetComponent<Image>().enabled);
	}

	[Fact]
	public void J22_bottom_banners_go_under_the_bottom_holder()
	{
		Host.NoFill = true;
		// With a bottom position, both banner children go under the bottom holder and the top
		// holder stays empty.
		RemoteAds ads = Ads(true, r => r.bannerPosition = AdPosition.Bottom);
		Run(1);
		Assert.True(ads.MyBanBottom.transform.childCount == 2 && ads.MyBanTop.transform.childCount == 0 && ads.LandScapeBgBottom.activeSelf);
	}

	[Fact]
	public void J22_J23_portrait_takes_the_portrait_images_and_backgrounds()
	{
		// Portrait orientation is set before Ads(). Both games then load data/portrait.png and
		// show the portrait top background instead of the landscape one, and two cp images are
		// still built.
		Screen.orientation = ScreenOrientation.Portrait;
		Host.NoFill = true;
		RemoteAds ads = Ads();
		Run(1);
		Assert.Equal(2, Host.Log.Count(l => l.EndsWith("data/portrait.png")));
		Assert.True(ads.PortraitBg_Top.activeSelf && !ads.LandScapeBgTop.activeSelf && ads.MyCPImage.transform.childCount == 2);
	}

	[Fact]
	public void J23_RemoteAds_custom_cp_counts_down_to_its_close_button()
	{
		RemoteAds ads = Ads();
		Run(1);
		Assert.Equal(new[] { "com.example.first", "com.example.second" }, Enumerable.Range(0, 2).Select(i => Kid(ads.MyCPImage, i).name));
		Host.Log.Clear();
		Transform panel = Kid(ads.MyCPImage, 0).transform.GetChild(0);
		// Opening the cp destroys the banner, shows the first game and starts a countdown text at
		// 2. After 1 s it reads 1 and the close button is still hidden; after 2 s the button shows
		// and the countdown hides.
		ads.ShowCustomCP();
		Assert.True(ads.Descrip.text == "First game" && Logged("Banner Destroy") && panel.gameObject.activeSelf && panel.GetChild(1).gameObject.activeSelf);
		Assert.Equal("2", panel.GetChild(1).GetChild(0).GetComponent<Text>().text);
		Run(1);
		Assert.True(panel.GetChild(1).GetChild(0).GetComponent<Text>().text == "1" && !panel.GetChild(0).gameObject.activeSelf);
		Run(1);
		Assert.True(panel.GetChild(0).gameObject.activeSelf && !panel.GetChild(1).gameObject.activeSelf);
		// Closing clears the description and hides the panel and the Image. The next opening moves
		// on to the second game, and a tap on its image opens its store page and also clears the
		// description.
		ads.onCloseClick();
		Assert.True(ads.Descrip.text == "" && !panel.gameObject.activeSelf && !Kid(ads.MyCPImage, 0).GetComponent<Image>().enabled);
		ads.ShowCustomCP();
		Assert.Equal("Second game", ads.Descrip.text);
		ads.OnImageClick(Kid(ads.MyCPImage, 1));
		Assert.True(ads.Descrip.text == "" && Host.Log.Last() == "OpenURL market://details?id=com.example.second");
	}

	[Fact]
	public void J23_close_button_waits_its_skip_time_after_wrap_around_and_an_early_tap()
	{
		RemoteAds ads = Ads();
		Run(1);
		// Reads the first child of the item's panel, which is the close button in J23's first
		// test.
		bool Closable(int i) => Kid(ads.MyCPImage, i).transform.GetChild(0).GetChild(0).gameObject.activeSelf;
		// Opens the cp and checks that the close button is hidden 0.1 s before skipTime and shown
		// 0.1 s after, then closes it.
		void CountsDown(int i, float skipTime)
		{
			ads.ShowCustomCP();
			Run(skipTime - 0.1f);
			Assert.False(Closable(i));
			Run(0.2f);
			Assert.True(Closable(i));
			ads.onCloseClick();
		}
		// Item 0 waits 2 s and item 1 waits 3 s, and the third call is item 0 again, so the
		// rotation wraps after two items. The fourth opening is item 1, which an image tap ends
		// after only 1 s; the next opening is item 0, and it must still wait its full 2 s.
		CountsDown(0, 2);
		CountsDown(1, 3);
		CountsDown(0, 2);
		ads.ShowCustomCP();
		Run(1);
		ads.OnImageClick(Kid(ads.MyCPImage, 1));
		CountsDown(0, 2);
	}

	[Fact]
	public void J24_RemoteAds_loading_overlay_blocks_touches_for_three_seconds()
	{
		Screen.orientation = ScreenOrientation.Portrait;
		RemoteAds ads = Ads(false);
		BottleCap cap = Tool<BottleCap>(1, 1);
		// In portrait the scaler's reference width is 900.
		Assert.Equal(900, ads.GetComponent<CanvasScaler>().referenceResolution.x);
		// While the portrait loading overlay is up in its BarAnim state, a press at the cap's
		// position leaves the cap active. 3 s later the overlay is gone, and the same press takes
		// the cap away as in J38.
		ads.ShowLoading();
		Assert.True(ads.Portrait_Loading.activeSelf && Kid(ads.Portrait_Loading, 0).GetComponent<Animator>().state == "BarAnim");
		Host.Press(new Vector3(1, 1, 0));
		Assert.True(cap.gameObject.activeSelf);
		Run(3);
		Assert.False(ads.Portrait_Loading.activeSelf);
		Host.Press(new Vector3(1, 1, 0));
		Assert.False(cap.gameObject.activeSelf);
	}

	[Fact]
	public void J25_Testinga_buttons_reach_the_features_of_their_names()
	{
		RemoteAds ads = Ads();
		Run(1);
		Testinga t = Tool<Testinga>();
		// Each name is a public method of Testinga, called through reflection, and each call must
		// log a LogEvent with the method's own name.
		foreach (string button in new[] { "ShowBanner", "HideBanner", "HideAllBanner", "ShowInterstitial", "ShowCrossPromotion", "ShowRewardBasedVideo",
			"ShowCustomCP", "ShowCustomBanner", "ShowCustomIcon", "HideCustomBanner", "HideCustomIcon" })
		{
			typeof(Testinga).GetMethod(button).Invoke(t, null);
			Assert.True(Logged("LogEvent " + button));
		}
		// The calls also reach the features themselves. In the order of the list, the icon and
		// banner end hidden and the cp shows the first game.
		Assert.True(Logged("LogEvent AdRequested_Scene_Interstitial") && Logged("LogEvent AdRequested_Scene_CP") && Logged("RewardedVideo Show"));
		Assert.True(ads.Descrip.text == "First game" && !ads.MyIcon.transform.parent.gameObject.activeSelf && !ads.LandScapeBgTop.activeSelf);
		// loadedLevel is set to 3 before each call so both start from the same level: nextLevel
		// loads 4 and backLevel loads 2.
		Application.loadedLevel = 3;
		t.nextLevel();
		Application.loadedLevel = 3;
		t.backLevel();
		Assert.Equal(new[] { "LoadScene 4", "LoadScene 2" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}
}
