// Jobs J1 to J14: screens and scene flow.
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreensTests : Scene
{
	[Fact]
	public void J1_PrivacyPolicy_keeps_the_panel_until_accepted_then_skips_it()
	{
		PrivacyPolicyScript first = Tool<PrivacyPolicyScript>();
		Assert.True(first.Panel.activeSelf);
		Assert.DoesNotContain("LoadScene 1", Host.Log);
		first.readMore();
		Assert.True(Logged("OpenURL http://www.taldefen.example/privacy-policy/"));
		first.AcceptPolicy();
		Assert.Equal(1, PlayerPrefs.GetInt("Accepted"));
		Assert.True(Logged("LoadScene 1"));
		Host.Log.Clear();
		PrivacyPolicyScript later = Tool<PrivacyPolicyScript>();
		Assert.False(later.Panel.activeSelf);
		Assert.True(Logged("LoadScene 1"));
	}

	[Fact]
	public void J2_MainMenu_sound_exit_menu_links_and_level_selection()
	{
		// Ads() builds the persistent ad objects with custom ads on, and a second of run time
		// passes before HideCustomIcon is called, so the menu built next starts with the icon
		// already hidden.
		RemoteAds ads = Ads();
		Run(1);
		ads.HideCustomIcon();
		// Muting before the menu is built means the menu's first frame should show the sound-off
		// button, hide the music button and mute the BgSound source.
		GameManager.Instance.isMute = true;
		// The hide word "ExitMenu" makes the exit panel start hidden, so the Escape presses below
		// are what open and close it.
		MainMenu m = Tool<MainMenu>(hide: "ExitMenu");
		// The icon's parent is the MoreGames prop that Ads() moves it under; the menu is expected
		// to show it again after HideCustomIcon hid it.
		Assert.True(Logged("LogEvent MainMenu") && ads.MyIcon.transform.parent.gameObject.activeSelf);
		Assert.True(m.SoundOffButton.activeSelf && !m.MusicButton.activeSelf && m.BgSound.GetComponent<AudioSource>().mute);
		m.SoundOn();
		Assert.True(!GameManager.Instance.isMute && !m.SoundOffButton.activeSelf && m.MusicButton.activeSelf && !m.BgSound.GetComponent<AudioSource>().mute);
		m.Soundoff();
		Assert.True(GameManager.Instance.isMute && m.SoundOffButton.activeSelf && !m.MusicButton.activeSelf && m.BgSound.GetComponent<AudioSource>().mute);
		// Each Escape needs its own frame to be read; the first press opens ExitMenu and the
		// second closes it.
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(m.ExitMenu.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(m.ExitMenu.activeSelf);
		m.ExitMenu.SetActive(true);
		m.ExitPanel();
		Assert.False(m.ExitMenu.activeSelf);
		m.RateUs();
		m.MoreFun();
		m.OpenFB();
		m.Exit();
		// Only OpenURL and Quit lines are compared, in call order, so event and other log lines
		// written by these calls do not affect the check.
		Assert.Equal(new[] { "OpenURL market://details?id=com.example.doctorgame", "OpenURL market://search?q=NorbeVio&c=apps",
			"OpenURL https://www.facebook.com/examplestudio", "Quit" }, Host.Log.Where(l => l.StartsWith("OpenURL") || l == "Quit"));
		// Leaving for level selection is expected to hide the MoreGames holder again and load
		// scene 2.
		m.LevelSelection();
		Assert.False(ads.MyIcon.transform.parent.gameObject.activeSelf);
		Assert.True(Logged("LoadScene 2"));
	}

	[Fact]
	public void J3_CharacterSelection_picks_a_character_and_goes_on()
	{
		// With custom ads off, after 1.1 s the screen is expected to have shown an interstitial
		// with unit id "inter", the id Ads() gives RALNELOR.
		Ads(false);
		CharacterSelection c = Tool<CharacterSelection>();
		Run(1.1f);
		Assert.True(Logged("LogEvent CharacterSelection") && Logged("SetCurrentScreen CharacterSelection") && Logged("Interstitial inter Show"));
		Assert.Equal(-0.05f, X(c.MyScroller));
		// The clicked object is named with the character index, and characterID is expected to
		// follow that name after the 0.6 s move.
		c.onButtonClick(new GameObject("1"));
		Run(0.6f);
		Assert.Equal(1, GameManager.Instance.characterID);
		// Positions are rounded to 4 places so small float drift from the motion does not fail the
		// check; the chosen child 1 sits at -1.5 and the others at -6.
		Assert.Equal(new[] { -6f, -1.5f, -6f }, Enumerable.Range(0, 3).Select(i => (float)System.Math.Round(c.Characters.transform.GetChild(i).position.x, 4)));
		Assert.Equal(2.52f, X(c.Next));
		c.onButtonClick(new GameObject("0"));
		Run(0.6f);
		Assert.Equal(-0.59f, c.Characters.transform.GetChild(0).position.x, 4);
		// onNextClick takes a tk2dUIItem on an object named "2", and characterID changes at once,
		// without a wait.
		c.onNextClick(new GameObject("2").AddComponent<tk2dUIItem>());
		Assert.Equal(2, GameManager.Instance.characterID);
		c.onBackClick();
		Assert.Equal(new[] { "LoadScene SplashStory", "LoadScene MainMenu" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}

	[Fact]
	public void J4_SplashStory_brings_the_character_and_doctor_then_navigation()
	{
		// characterID is set before the scene is built, and setup hides every character, so child
		// 1 being shown can only come from the script.
		GameManager.Instance.characterID = 1;
		SplashStory s = Tool<SplashStory>(hide: "Navigation", setup: t => HideKids(t.Characters));
		Assert.True(Shown(s.Characters, 1) && !Shown(s.Characters, 0));
		// After 0.8 s the character and doctor are at their spots, but Navigation stays hidden
		// until 0.25 s more has passed.
		Run(0.8f);
		Assert.Equal(-1.15f, s.Characters.transform.GetChild(1).position.x, 4);
		Assert.Equal(1.83f, X(s.Doctor));
		Assert.False(s.Navigation.activeSelf);
		Run(0.25f);
		Assert.True(s.Navigation.activeSelf);
		s.NextButton();
		s.BackButton();
		Assert.Equal(new[] { "LoadScene 4", "LoadScene 2" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}

	[Fact]
	public void J5_CheckUp_shows_the_chosen_character_happy()
	{
		Ads(false);
		GameManager.Instance.characterID = 2;
		// Both Chracters and HappyFace start with all children hidden, so only the script can turn
		// on child 2 of each.
		CheckUpScript c = Tool<CheckUpScript>(setup: t => HideKids(t.Chracters, t.HappyFace));
		Run(1.1f);
		Assert.True(Logged("LogEvent CheckUpScene") && Logged("Interstitial inter Show"));
		Assert.True(Shown(c.Chracters, 2) && Shown(c.HappyFace, 2) && !Shown(c.HappyFace, 0));
		c.onNextClick();
		c.onBackClick();
		Assert.Equal(new[] { "LoadScene 5", "LoadScene SplashStory" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}

	[Fact]
	public void J6_Xray_logs_and_links_its_scenes()
	{
		XrayScript x = Tool<XrayScript>();
		x.onNextClick();
		x.onBackClick();
		// The whole log is compared because Fresh resets it, so these three lines must be the only
		// ones and must come in this order.
		Assert.Equal(new[] { "LogEvent XrayScene", "LoadScene Operation", "LoadScene CheckUp" }, Host.Log);
	}

	[Fact]
	public void J7_Operation_plays_a_dirt_sound_every_second()
	{
		// The Loading field starts hidden. Both clips are named "dirt", so every PlayOneShot logs
		// the same line whichever clip is picked.
		OperationScript o = Tool<OperationScript>(hide: "Loading", setup: t =>
		{
			t.dirtSounds = new[] { new AudioClip { name = "dirt" }, new AudioClip { name = "dirt" } };
			t.dirtSource = t.GetComponent<AudioSource>();
		});
		Run(3);
		Assert.True(Logged("LogEvent OperationScene") && o.Loading.activeSelf);
		// Four sounds in 3 s matches one sound at 0, 1, 2 and 3 s.
		Assert.Equal(4, Host.Log.Count(l => l == "PlayOneShot dirt"));
		o.onBackClick();
		o.onNextClick();
		Assert.Equal(new[] { "LoadScene XrayScene", "LoadScene StitchScene" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}

	[Fact]
	public void J8_StitchScene_removes_four_clips_then_brings_the_needle()
	{
		// kids: 4 gives the Clips prop four children, one for each clip that must be removed.
		StitchScene s = Tool<StitchScene>(kids: 4);
		GameObject[] clips = Enumerable.Range(0, 4).Select(i => s.Clips.transform.GetChild(i).gameObject).ToArray();
		foreach (GameObject clip in clips)
		{
			// Disabling every clip's button and hiding its children sets a known state. The first
			// click should then enable the other clips and show their child 0, but leave the
			// clicked clip disabled.
			clip.GetComponent<tk2dButton>().enabled = false;
			HideKids(clip);
		}
		s.ToolParticles.SetActive(false);
		s.onClipClick(clips[0]);
		Assert.True(clips.Skip(1).All(c => c.GetComponent<tk2dButton>().enabled && Shown(c, 0)));
		Assert.False(clips[0].GetComponent<tk2dButton>().enabled || Shown(clips[0], 0));
		for (int i = 1; i < 4; i++) s.onClipClick(clips[i]);
		Run(1);
		// After all four clicks and one second, every clip should be at x -10 with its button off,
		// and the needle should come to x 0.
		Assert.True(clips.All(c => X(c) == -10 && !c.GetComponent<tk2dButton>().enabled));
		Assert.True(s.ToolParticles.activeSelf);
		Assert.Equal(0, X(s.Needle));
		s.onBackClick();
		s.onNextClick();
		Assert.Equal(new[] { "LoadScene Operation", "LoadScene LastScene" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}

	[Fact]
	public void J9_StitchMain_buttons_load_scenes_9_and_7()
	{
		StitchMainScript s = Tool<StitchMainScript>();
		s.nextButton();
		s.backButton();
		Assert.Equal(new[] { "LoadScene 9", "LoadScene 7" }, Host.Log);
	}

	[Fact]
	public void J10_SkinCuttingMain_resets_the_bone_count()
	{
		// BoneCount is set to 13 before the script is built, so a 0 after Tool's frame shows that
		// the script reset it on start-up.
		GameManager.Instance.BoneCount = 13;
		SkinCuttingmainScript s = Tool<SkinCuttingmainScript>();
		Assert.Equal(0, GameManager.Instance.BoneCount);
		s.NextButton();
		s.Backbutton();
		Assert.Equal(new[] { "LoadScene 7", "LoadScene 5" }, Host.Log);
	}

	[Fact]
	public void J11_Shaving_shows_the_hair_and_steps_through_scenes()
	{
		Ads(false);
		GameManager.Instance.characterID = 1;
		ShavingScene s = Tool<ShavingScene>(setup: t => HideKids(t.Hairs));
		Run(1.1f);
		Assert.True(Logged("LogEvent ShavingScene") && Logged("Interstitial inter Show") && Shown(s.Hairs, 1));
		// loadedLevel is set to 6 before each click, and the next and back buttons are expected to
		// load 7 and 5. It is set again before the back click so that call also sees 6, whatever
		// the first load changed.
		Application.loadedLevel = 6;
		s.onNextClick();
		Application.loadedLevel = 6;
		s.onBackClick();
		Assert.Equal(new[] { "LoadScene 7", "LoadScene 5" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}

	[Fact]
	public void J12_LastScene_cross_promotion_popup_and_links()
	{
		Ads(false);
		GameManager.Instance.characterID = 1;
		LastScene s = Tool<LastScene>(hide: "popup", setup: t => HideKids(t.characters));
		Run(1.1f);
		// With custom ads off, this scene is expected to show the "cp" unit rather than "inter".
		Assert.True(Shown(s.characters, 1) && Logged("LogEvent HappyFaceScene") && Logged("Interstitial cp Show"));
		s.MoreFun();
		s.RateUs();
		Assert.True(Logged("OpenURL market://search?q=NorbeVio&c=apps") && Logged("OpenURL market://details?id=com.example.doctorgame"));
		// NextPatient only opens the popup, which starts hidden. Escape needs a frame to close it,
		// and onYesClick sets GameManager's Home flag before the two scene loads are checked.
		s.NextPatient();
		Assert.True(s.popup.activeSelf);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(s.popup.activeSelf);
		s.onYesClick();
		Assert.True(GameManager.Instance.Home);
		s.Home();
		Assert.Equal(new[] { "LoadScene CharactersSelection", "LoadScene MainMenu" }, Host.Log.Where(l => l.StartsWith("LoadScene")));
	}

	[Fact]
	public void J13_LoadingScreen_fills_its_bar_then_hides()
	{
		// kids: 1 gives the screen a single child bar, whose x scale setup sets to 0. It is
		// expected to reach 0.5 at 1.5 s and 1 at 3 s, and the screen hides itself at that point.
		LoadingScreen l = Tool<LoadingScreen>(kids: 1, setup: t => t.transform.GetChild(0).localScale = new Vector3(0, 1, 1));
		Run(1.5f);
		Assert.Equal(0.5f, l.transform.GetChild(0).localScale.x, 2);
		Assert.True(l.gameObject.activeSelf);
		Run(1.5f);
		Assert.Equal(1, l.transform.GetChild(0).localScale.x);
		Assert.False(l.gameObject.activeSelf);
	}

	[Fact]
	public void J14_MusicControllar_keeps_one_music_object_across_scenes()
	{
		MusicControllar first = Tool<MusicControllar>();
		// After a scene load and a frame, the first music object must still exist; Unity's bool
		// conversion on a component is false once it is destroyed.
		Application.LoadLevel(2);
		Host.Frame();
		Assert.True(first);
		MusicControllar second = Tool<MusicControllar>();
		Host.Frame();
		// After a second instance is built and a frame runs, exactly one MusicControllar remains,
		// and it is the newer one.
		Assert.Equal(new[] { second }, Object.FindObjectsOfType<MusicControllar>());
	}
}
