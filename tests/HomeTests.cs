/*
 * Exercises the home scene and the ad objects it uses through the simulated engine set up by
 * GameTest. Each test loads a scene, calls UI handlers such as Home's click methods directly, and
 * moves time on with Wait or Engine.Frame. It then asserts on the Home and VGAdsController state
 * enums, on active objects and saved prefs, and on the URLs the engine recorded as opened.
 * PelneVia is reached through its static instance and outlives scene loads, so its private banner
 * is inspected by reflection. Home.isFirstTime is set before loading in the tests where the
 * promotion matters.
 */
using System.Linq;
using System.Reflection;
using Facebook;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeTests : GameTest
{
	const string Store = "https://play.google.com/store/apps/details?id=com.example.jewels";

	static GoogleMobileAdBanner Banner()
	{
		// Reads the private instance field named banner from the PelneVia instance by reflection;
		// the tests use it to see whether the banner is loaded and on screen.
		return (GoogleMobileAdBanner)typeof(PelneVia).GetField("banner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(PelneVia.pelneVia);
	}

	/// <summary>
	/// Escape stands for the back key; the frame after the press is what lets the scene's per-frame
	/// code react to it.
	/// </summary>
	static void Back() { Engine.Press(KeyCode.Escape); Engine.Frame(); }

	/// <summary>
	/// Returns the item's direct children whose names start with Star, in child order, so index 4
	/// is the fifth such child.
	/// </summary>
	static RectTransform[] Stars(GameObject item)
	{
		return Enumerable.Range(0, item.transform.childCount).Select(i => item.transform.GetChild(i))
			.Where(t => t.name.StartsWith("Star")).Cast<RectTransform>().ToArray();
	}

	/// <summary>
	/// With SOUND saved as 1 and no Facebook login, a home load mutes sound effects but not music,
	/// shows the promotion over a hidden banner, and sets the menu clip playing.
	/// </summary>
	[Fact]
	public void HomeStartSetsAudioPromotionBannerMusicAndFacebookButtons()
	{
		Load("LoadingScene");
		// The banner is shown first so the test can see the home scene hide it.
		PelneVia.pelneVia.ShowBanner();
		AudioSource music = MusicController.Music.audiosource;
		// Clearing the clip and pausing means the later checks prove the home scene itself chose
		// and started the menu music.
		music.clip = null;
		music.Pause();
		FB.Logout();
		Home.isFirstTime = false;
		PlayerPrefs.SetInt("SOUND", 1);
		Load("HomeScene");
		Home h = Home.home;
		// Sprite 1 marks sound off and sprite 2 music on, matching SOUND 1 and no MUSIC key.
		Assert.Same(h.AudioSprites[1], h.AudioButton[0].sprite);
		Assert.Same(h.AudioSprites[2], h.AudioButton[1].sprite);
		Assert.True(SoundController.Sound.audiosource.mute);
		Assert.False(music.mute);
		Assert.Equal(Home.HomeState.FULLSCREEN, h.State);
		Assert.True(h.FullScreen.activeSelf);
		Assert.Same(PelneVia.pelneVia.promition.image, h.FullScreen.transform.GetChild(0).GetComponent<Image>().sprite);
		Assert.False(Banner().IsOnScreen);
		Assert.Same(MusicController.Music.menu, music.clip);
		Assert.True(music.isPlaying);
		Assert.True(h.LoginFB.activeSelf);
		Assert.False(h.LogoutFB.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	/// <summary>
	/// Only the first home load in a run shows the promotion; a second load starts in NOTHING with
	/// the panel hidden.
	/// </summary>
	[Fact]
	public void PromotionShownOnlyOncePerRun()
	{
		Home.isFirstTime = false;
		Load("HomeScene");
		Assert.Equal(Home.HomeState.FULLSCREEN, Home.home.State);
		Load("HomeScene");
		Assert.Equal(Home.HomeState.NOTHING, Home.home.State);
		Assert.False(Home.home.FullScreen.activeSelf);
	}

	[Fact]
	public void PromotionClickOpensUrlAndCloseDestroysIt()
	{
		Home.isFirstTime = false;
		Load("HomeScene");
		Home h = Home.home;
		// Clicking the promotion opens its URL; closing it destroys the panel, which reads as null
		// only once a frame has run.
		h.ClickImageFull();
		Assert.Equal(new[] { "https://example.com/promotion" }, Engine.Urls);
		h.CloseFullScreen();
		Engine.Frame();
		Assert.True(h.FullScreen == null);
		Assert.Equal(Home.HomeState.NOTHING, h.State);
	}

	/// <summary>
	/// Item texts are expected shortened with a trailing ellipsis, 60 characters kept in the first
	/// description, while a short text such as the second description stays whole. Items hang under
	/// the MoreApp container, are destroyed when the panel hides, and music pauses while it is
	/// open.
	/// </summary>
	[Fact]
	public void MoreAppsLaysOutItemsOpensUrlAndHides()
	{
		Home.isFirstTime = true;
		Load("HomeScene");
		Home h = Home.home;
		AudioSource music = MusicController.Music.audiosource;
		h.MoreAppShow();
		// The short wait lets the panel fill its item list before it is read.
		Wait(0.1f);
		Assert.Equal(Home.HomeState.MOREAPP, h.State);
		Assert.False(music.isPlaying);
		Assert.Equal("More app click", PelneVia.pelneVia.GA.events.Last().label);
		var items = h.MoreApp.GetComponent<MoreApp>().MoreAppItem;
		Assert.Equal(2, items.Count);
		Item first = items[0].GetComponent<Item>();
		Assert.Equal("Jewel Garden Ad...", first.Title.text);
		Assert.Equal("Match three jewels in a row to clear the board and free ever...", first.Description.text);
		Assert.Equal("Find the hidden words.", items[1].GetComponent<Item>().Description.text);
		Assert.Equal(3, Stars(items[0]).Length);
		// Held upright, the fifth star of the second item sits at (60, 0), along x; held sideways
		// below, it moves to (0, 60).
		Assert.Equal(new Vector2(60, 0), Stars(items[1])[4].anchoredPosition);
		Assert.Same(h.MoreApp.GetComponent<MoreApp>().Container.transform, items[1].transform.parent);
		first.ItemClick();
		Assert.Equal(new[] { "https://example.com/garden" }, Engine.Urls);
		h.MoreAppHide();
		Engine.Frame();
		Assert.All(items, i => Assert.True(i == null));
		Assert.False(h.MoreApp.activeSelf);
		Assert.True(music.isPlaying);
		Assert.Equal(Home.HomeState.NOTHING, h.State);

		// A phone held sideways: the items run across and each item's stars stack upward.
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		// The frame lets the new device orientation be picked up before the panel opens again.
		Engine.Frame();
		h.MoreAppShow();
		Wait(0.1f);
		items = h.MoreApp.GetComponent<MoreApp>().MoreAppItem;
		Assert.Equal(1040, h.MoreApp.GetComponent<MoreApp>().Container.GetComponent<RectTransform>().sizeDelta.x);
		Assert.Equal(-20, items[1].GetComponent<RectTransform>().offsetMax.y);
		Assert.Equal(3, Stars(items[0]).Length);
		Assert.Equal(new Vector2(0, 60), Stars(items[1])[4].anchoredPosition);

		// Laid flat, the phone keeps the screen across.
		h.MoreAppHide();
		Input.deviceOrientation = DeviceOrientation.FaceUp;
		Engine.Frame();
		h.MoreAppShow();
		Wait(0.1f);
		items = h.MoreApp.GetComponent<MoreApp>().MoreAppItem;
		Assert.Equal(-20, items[1].GetComponent<RectTransform>().offsetMax.y);
		Assert.Equal(new Vector2(0, 60), Stars(items[1])[4].anchoredPosition);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void SoundAndMusicTogglesAreSaved()
	{
		Load("HomeScene");
		Home h = Home.home;
		Assert.Same(h.AudioSprites[0], h.AudioButton[0].sprite);
		// A saved 1 means muted: sprite 1 shows sound off and sprite 3 music off, and toggling
		// music leaves the sound sprite as it was.
		h.SoundClick();
		Assert.Equal(1, PlayerPrefs.GetInt("SOUND"));
		Assert.True(SoundController.Sound.audiosource.mute);
		Assert.Same(h.AudioSprites[1], h.AudioButton[0].sprite);
		h.MusicClick();
		Assert.Equal(1, PlayerPrefs.GetInt("MUSIC"));
		Assert.True(MusicController.Music.audiosource.mute);
		Assert.Same(h.AudioSprites[3], h.AudioButton[1].sprite);
		Assert.Same(h.AudioSprites[1], h.AudioButton[0].sprite);
		// Second clicks turn both back on and save SOUND as 0.
		h.SoundClick();
		h.MusicClick();
		Assert.Equal(0, PlayerPrefs.GetInt("SOUND"));
		Assert.False(SoundController.Sound.audiosource.mute);
		Assert.False(MusicController.Music.audiosource.mute);
	}

	/// <summary>
	/// Closing plays settingOff at once, but the panel stays active until between 0.9 and 1.1
	/// seconds later, when the state also returns to NOTHING.
	/// </summary>
	[Fact]
	public void SettingsPanelOpensAndCloses()
	{
		Load("HomeScene");
		Home h = Home.home;
		Animation panel = h.Setting.transform.GetChild(0).animation;
		h.SettingClick();
		Assert.Equal(Home.HomeState.SETTING, h.State);
		Assert.True(h.Setting.activeSelf);
		Assert.Equal("settingOn", panel.lastPlayed);
		h.SettingClose();
		Assert.Equal("settingOff", panel.lastPlayed);
		Wait(0.9f);
		Assert.True(h.Setting.activeSelf);
		Wait(0.2f);
		Assert.False(h.Setting.activeSelf);
		Assert.Equal(Home.HomeState.NOTHING, h.State);
	}

	/// <summary>
	/// Login and logout swap which of the two Facebook buttons is active, immediately and without a
	/// frame.
	/// </summary>
	[Fact]
	public void FacebookLoginAndLogoutSwapButtons()
	{
		FB.Logout();
		Load("HomeScene");
		Home h = Home.home;
		h.LoginFb();
		Assert.False(h.LoginFB.activeSelf);
		Assert.True(h.LogoutFB.activeSelf);
		h.LogoutFb();
		Assert.True(h.LoginFB.activeSelf);
		Assert.False(h.LogoutFB.activeSelf);
	}

	[Fact]
	public void RateOpensStorePage()
	{
		Load("HomeScene");
		// The home rate button and PelneVia.Rate open the same store page, and rating saves RATE
		// as 10.
		Home.home.BRate();
		PelneVia.pelneVia.Rate();
		Assert.Equal(new[] { Store, Store }, Engine.Urls);
		Assert.Equal(10, PlayerPrefs.GetInt("RATE"));
	}

	// The back key closes what the state says is open, ignores DELAY and quits only from NOTHING.
	[Fact]
	public void BackKeyClosesOpenPanelPerStateAndQuitsFromNothing()
	{
		Home.isFirstTime = false;
		Load("HomeScene");
		Home h = Home.home;
		// The first back closes the promotion; the second closes the more-apps panel.
		Back();
		Assert.True(h.FullScreen == null);
		h.MoreAppShow();
		Wait(0.1f);
		Back();
		Assert.False(h.MoreApp.activeSelf);
		h.SettingClick();
		Back();
		// The 1.1 second wait covers the settings close delay seen in the settings test.
		Wait(1.1f);
		Assert.False(h.Setting.activeSelf);
		h.OpenShop();
		GameObject shop = h.CartUI.GetComponent<CartController>().ShopPopup;
		// Back pressed while the shop is still opening finds DELAY and does nothing; after 0.6
		// seconds the shop is open and the next back closes it.
		Back();
		Assert.Equal(Home.HomeState.DELAY, h.State);
		Wait(0.6f);
		Assert.Equal(Home.HomeState.SHOPPING, h.State);
		Assert.True(shop.activeSelf);
		Back();
		Wait(0.6f);
		Assert.False(shop.activeSelf);
		Assert.Equal(Home.HomeState.NOTHING, h.State);
		Assert.False(Engine.Quit);
		// Only now, with nothing open, does back quit.
		Back();
		Assert.True(Engine.Quit);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ExitQuits()
	{
		Load("HomeScene");
		Home.home.ExitOK();
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void PelneViaIsKeptAcrossScenesAndStartsAdsAndAnalytics()
	{
		Load("HomeScene");
		PelneVia p = PelneVia.pelneVia;
		Load("AdsScene");
		// The PelneVia from the home scene survives loading AdsScene with no second copy, and
		// after that load the banner is loaded, video ads are available and SocialController is
		// set up.
		Assert.Same(p, PelneVia.pelneVia);
		Assert.Single(Engine.Objects, o => o.GetComponent<PelneVia>() != null);
		Assert.True(Banner().IsLoaded);
		Assert.True(Vungle.isAdvertAvailable());
		Assert.NotNull(SocialController.instance);
	}

	[Fact]
	public void BannerInterstitialAndDestroyAds()
	{
		Load("HomeScene");
		PelneVia p = PelneVia.pelneVia;
		AudioSource music = MusicController.Music.audiosource;
		p.ShowBanner();
		Assert.True(Banner().IsOnScreen);
		p.HideBanner();
		Assert.False(Banner().IsOnScreen);
		// Interstitial open and close pause and resume the music.
		p.OnInterstitialOpened();
		Assert.False(music.isPlaying);
		p.OnInterstitialClosed();
		Assert.True(music.isPlaying);
		music.Pause();
		p.ShowInterstitial();
		Assert.False(music.isPlaying); // nothing loaded: nothing shown
		// Once requested, the show goes through and the music is playing again afterwards.
		p.RequestInterstitial();
		p.ShowInterstitial();
		Assert.True(music.isPlaying);
		p.ShowBanner();
		// DestroyAds takes the banner off screen and unloads it.
		p.DestroyAds();
		Assert.False(Banner().IsOnScreen);
		Assert.False(Banner().IsLoaded);
		p.RequestBanner();
	}

	[Fact]
	public void SendEventIsLogged()
	{
		Load("HomeScene");
		// Argument order is label, category, action, as the assertion below maps them.
		PelneVia.pelneVia.SendEvent("Level 3", "Play", "Win");
		EventHitBuilder e = PelneVia.pelneVia.GA.events.Last();
		Assert.Equal(new[] { "Level 3", "Play", "Win" }, new[] { e.label, e.category, e.action });
	}

	[Fact]
	public void GetFreeCoinButtonShownOnlyWithVideo()
	{
		Load("HomeScene");
		GetCoinUI ui = Find<GetCoinUI>();
		Assert.True(ui.getFreeCoinBtn.activeSelf);
		Vungle.noAds = true;
		// With no video available the coroutine clears the button after its 2 second delay
		// argument: still active at 1.5 seconds, gone by 2.5.
		ui.StartCoroutine(PelneVia.pelneVia.HandleSetEnableGetFreeButton(ui.getFreeCoinBtn, 2));
		Wait(1.5f);
		Assert.True(ui.getFreeCoinBtn.activeSelf);
		Wait(1);
		Assert.False(ui.getFreeCoinBtn.activeSelf);
	}

	[Fact]
	public void HeartBuyButtonNeedsMoreThan100Coins()
	{
		// The buy button needs more than 100 gold: 100 hides it, 101 shows it.
		PlayerPrefs.SetInt("gold", 100);
		Load("HomeScene");
		Assert.False(Find<GetHeartController>().buttonBuy.activeSelf);
		PlayerPrefs.SetInt("gold", 101);
		Load("HomeScene");
		Assert.True(Find<GetHeartController>().buttonBuy.activeSelf);
	}

	[Fact]
	public void VGAdsPromotionMoreAppsBackKeyAndExit()
	{
		// VGAdsController repeats Home's promotion, more-apps and back-key behaviour in AdsScene;
		// here clicking the promotion also removes it after a frame.
		VGAdsController.isFirstTime = false;
		Load("AdsScene");
		VGAdsController v = Find<VGAdsController>();
		Assert.Equal(VGAdsController.HomeState.FULLSCREEN, v.State);
		v.ClickImageFull();
		Engine.Frame();
		Assert.Equal(new[] { "https://example.com/promotion" }, Engine.Urls);
		Assert.True(v.FullScreen == null);
		v.MoreAppShow();
		Wait(0.1f);
		Assert.Equal(2, v.MoreApp.GetComponent<MoreApp>().MoreAppItem.Count);
		Back();
		Assert.False(v.MoreApp.activeSelf);
		Assert.False(Engine.Quit);
		Back();
		Assert.True(Engine.Quit);
		// Loading AdsScene again in the same run skips the promotion.
		Load("AdsScene");
		v = Find<VGAdsController>();
		Assert.Equal(VGAdsController.HomeState.NOTHING, v.State);
		Assert.False(v.FullScreen.activeSelf);
		// Quit is reset so the check below shows that ExitOK itself sets it.
		Engine.Quit = false;
		v.ExitOK();
		Assert.True(Engine.Quit);
		Assert.Empty(Engine.Exceptions);
	}
}
