// The scene files' part: builds each scene's objects, components and inspector values in code, as Unity loads them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builders run inside Engine.LoadNow; activating objects here sends no Awake, since Engine.Changed
/// skips that while a scene is being built, and LoadNow awakens the collected behaviours once the
/// builder returns, so fields set here are in place before any Awake.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Created by Prefab; being inactive, it keeps every template under it out of Awake, Start,
	/// Engine.Find and Print.
	/// </summary>
	static GameObject holder; // this scene's inactive "Prefabs" root

	public static void Register()
	{
		// Clearing keeps a second call from appending duplicates; the order sets each scene's
		// build index, which LoadNow stores as level, LoadingScene being 0.
		Engine.Scenes.Clear();
		Engine.AddScene("LoadingScene", LoadingScene);
		Engine.AddScene("HomeScene", HomeScene);
		Engine.AddScene("MapScene", MapScene);
		Engine.AddScene("PlayScene", PlayScene);
		// Registered as Preload: loads look scenes up by this name, not by the builder's.
		Engine.AddScene("Preload", PreloadScene);
		Engine.AddScene("AdsScene", AdsScene);
	}

	static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] types)
	{
		GameObject g = new GameObject(name, types);
		// SetParent with false keeps the new object's zero local position, so Print shows no
		// position for it.
		if (parent != null) g.transform.SetParent(parent, false);
		g.SetActive(active);
		return g;
	}

	static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }
	static Text Txt(string name, Transform parent) { return Add<Text>(Obj(name, parent)); }
	/// <summary>
	/// A bare named Sprite; Print shows an Image's sprite by this name only.
	/// </summary>
	static Sprite Spr(string name) { return new Sprite { name = name }; }

	/// <summary>
	/// Templates stay active themselves, and CopyTree copies that flag, so Instantiate's copies,
	/// made without a parent, start active.
	/// </summary>
	static GameObject Prefab(string name, params Type[] types)
	{
		if (holder == null) holder = Obj("Prefabs", null, false);
		return Obj(name, holder.transform, true, types);
	}

	// The persistent object and the audio singletons; a later scene's copies remove themselves in Awake.
	public static void Persistent()
	{
		string store = "https://play.google.com/store/apps/details?id=com.example.jewels";
		GameObject g = Obj("PelneVia");
		PelneVia p = Add<PelneVia>(g);
		p.packageName = "com.example.jewels";
		p.promition = new CrossPromotionVo { image = Spr("promotion"), url = "https://example.com/promotion" };
		p.MoreApp = new List<MoreVo> {
			new MoreVo { title = "Jewel Garden Adventure", star = "3", appUrl = "https://example.com/garden", thumbnailUrl = Spr("garden"),
				description = "Match three jewels in a row to clear the board and free every bird in the garden." },
			new MoreVo { title = "Word Hunt", star = "5", appUrl = "https://example.com/words", thumbnailUrl = Spr("words"), description = "Find the hidden words." } };
		p.InstallApp = new List<InstallItem> {
			new InstallItem { id = 1, name = "Block Drop", description = "Drop the blocks.", icon = Spr("blocks"), installUrl = "https://example.com/blocks", coin = 30 },
			new InstallItem { id = 2, name = "Bubble Pop", description = "Pop the bubbles.", icon = Spr("bubbles"), installUrl = "https://example.com/bubbles", coin = 60 } };
		p.rateReward = new RateReward { url = store, coin = 50 };
		p.coinWatchVideo = 40;
		p.GA = Add<GoogleAnalyticsV4>(g);
		p.VideoAds = Add<VungleController>(Obj("VideoAds", g.transform));
		Add<IAPController>(Obj("IAP", g.transform));
		GameObject m = Obj("Music");
		MusicController music = Add<MusicController>(m);
		music.audiosource = Add<AudioSource>(m);
		music.menu = new AudioClip { name = "menu" };
		GameObject s = Obj("Sound");
		SoundController sound = Add<SoundController>(s);
		sound.audiosource = Add<AudioSource>(s);
		// Thirteen clips, sound0 to sound12: SoundController.Play(i) takes i from 0 to 12, and a
		// larger index throws IndexOutOfRangeException.
		sound.clips = new AudioClip[13];
		for (int i = 0; i < 13; i++) sound.clips[i] = new AudioClip { name = "sound" + i };
	}

	// A free-coin offer button: child 2 the caption, child 3 holds the reward amount.
	static Button Offer(string name, Transform parent)
	{
		// Children go in creation order, Icon 0 and Frame 1 before Caption 2 and Reward 3 with
		// Amount inside it, so adding or moving a call here shifts the indices.
		GameObject b = Obj(name, parent);
		Obj("Icon", b.transform);
		Obj("Frame", b.transform);
		Txt("Caption", b.transform);
		Txt("Amount", Obj("Reward", b.transform).transform);
		return Add<Button>(b);
	}

	// The shop and coin popups shared by Home, Map and Play.
	public static GameObject Cart()
	{
		// Each call builds a separate CartUI root: HomeScene keeps it as Home.CartUI, PlayScene as
		// GPButtonController.StoreUI, and MapScene drops the reference.
		GameObject g = Obj("CartUI");
		CartController c = Add<CartController>(g);
		// The popups start hidden and carry an Animator, as CameraMovement.IEClose plays the hide
		// animation through GetComponent<Animator>() on GetCoin and GetFreeCoinPopup.
		c.ShopPopup = Obj("ShopPopup", g.transform, false, typeof(Animator));
		c.GetFreeCoinPopup = Obj("GetFreeCoinPopup", g.transform, false, typeof(Animator));
		c.NotEnoughPopup = Obj("NotEnoughPopup", g.transform, false, typeof(Animator));
		c.GetCoin = Obj("GetCoin", g.transform, false, typeof(Animator));
		Transform shop = c.ShopPopup.transform, free = c.GetFreeCoinPopup.transform;
		c.AmountItem = new[] { Txt("Boom", shop), Txt("Rocket", shop), Txt("Hammer", shop), Txt("Spiral", shop) };
		// Both texts are named Coins; the second sits in the inactive popup, so show Coins prints
		// the root's one.
		c.coinNumbers = new[] { Txt("Coins", g.transform), Txt("Coins", free) };
		c.watchVideo = Offer("WatchVideo", free);
		c.rateApp = Offer("RateApp", free);
		c.installApp = Offer("InstallApp", free);
		c.nodata = Obj("NoData", free, false);
		// The install list lives on the popup itself, so it gets no Awake until the popup is first
		// shown.
		InstallAppController list = Add<InstallAppController>(c.GetFreeCoinPopup);
		list.ListParent = Obj("List", free, true, typeof(RectTransform)).transform;
		// The row is a template under the holder, and its fields point at its own children, which
		// Instantiate remaps to each copy's children.
		GameObject row = Prefab("InstallRow");
		InstallAppItem item = Add<InstallAppItem>(row);
		item.icon = Add<Image>(Obj("Icon", row.transform));
		item.appname = Txt("Name", row.transform);
		item.description = Txt("Description", row.transform);
		item.coin = Txt("Coin", row.transform);
		item.Loading = Obj("Loading", row.transform, false);
		item.GetButton = Add<Button>(Obj("Get", row.transform));
		list.ItemPrefab = row;
		string[] packs = { "100", "250", "500", "1000" }, prices = { "$0.99", "$1.99", "$3.99", "$6.99" };
		// Four coin packs under GetCoin, each named Pack plus its size; for example i = 2 makes
		// Pack500 with PriceFake $3.99 and an itemID ending in 500goldcoins.
		for (int i = 0; i < 4; i++)
		{
			GameObject b = Obj("Pack" + packs[i], c.GetCoin.transform, true, typeof(Button));
			ItemButtonController pack = Add<ItemButtonController>(b);
			pack.itemID = "com.dravelia.test." + packs[i] + "goldcoins";
			pack.PriceFake = prices[i];
			pack.textItemPrice = Txt("Price", b.transform);
		}
		return g;
	}

	static GameObject FullScreen(Transform parent)
	{
		GameObject f = Obj("FullScreen", parent, false);
		Add<Image>(Obj("Image", f.transform));
		return f;
	}

	static GameObject MoreAppPanel(Transform parent)
	{
		GameObject g = Obj("MoreApp", parent, false);
		MoreApp more = Add<MoreApp>(g);
		more.Container = Obj("Container", g.transform, true, typeof(RectTransform));
		// Two item templates, Item0 and Item1, each with its own texts, image and Star.
		more.ItemPrefab = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject it = more.ItemPrefab[i] = Prefab("Item" + i, typeof(RectTransform));
			Item c = Add<Item>(it);
			c.Title = Txt("Title", it.transform);
			c.Description = Txt("Description", it.transform);
			c.image = Add<Image>(Obj("Image", it.transform));
			c.Star = Obj("Star", it.transform, true, typeof(RectTransform));
		}
		return g;
	}

	public static void LoadingScene()
	{
		// Every scene builder calls Persistent first, so whichever scene loads first has the audio
		// objects.
		Persistent();
		Add<LoadingController>(Obj("Loading"));
	}

	public static void HomeScene()
	{
		Persistent();
		GameObject g = Obj("Home");
		Home h = Add<Home>(g);
		h.FullScreen = FullScreen(g.transform);
		h.MoreApp = MoreAppPanel(g.transform);
		// One Image per button, sound then music; AudioSprites holds an on and an off sprite for
		// each, in the same order.
		h.AudioButton = new[] { Add<Image>(Obj("SoundButton", g.transform)), Add<Image>(Obj("MusicButton", g.transform)) };
		h.AudioSprites = new[] { Spr("soundOn"), Spr("soundOff"), Spr("musicOn"), Spr("musicOff") };
		h.Setting = Obj("Setting", g.transform, false);
		// The two clips are registered by name on a Panel inside the hidden Setting, so playing
		// settingOn or settingOff finds them.
		Animation a = Add<Animation>(Obj("Panel", h.Setting.transform));
		a.AddClip(new AnimationClip(), "settingOn");
		a.AddClip(new AnimationClip(), "settingOff");
		h.LoginFB = Obj("LoginFB", g.transform);
		h.LogoutFB = Obj("LogoutFB", g.transform);
		Add<GetCoinUI>(g).getFreeCoinBtn = Obj("GetFreeCoin", g.transform, false);
		Add<GetHeartController>(g).buttonBuy = Obj("BuyHeart", g.transform);
		// Given a fresh event so OnClick is not null.
		Add<CustomToggle>(Obj("Toggle", g.transform)).OnClick = new CustomToggle.myToggleEvent();
		h.CartUI = Cart();
	}

	public static void MapScene()
	{
		Persistent();
		// PopUp is a separate inactive root with an Animator; CameraMovement.IEClose shows it
		// again when the last state was POPUP.
		Add<CameraMovement>(Obj("MapCamera")).PopUp = Obj("PopUp", null, false, typeof(Animator));
		// The cart is left without a reference here; map code reaches it through the static
		// CartController.cartController.
		Cart();
	}

	// A hidden panel whose children carry the popup Animators.
	static GameObject Panel(string name, Transform parent, params string[] children)
	{
		GameObject p = Obj(name, parent, false);
		foreach (string c in children) Obj(c, p.transform, true, typeof(Animator));
		return p;
	}

	public static void PlayScene()
	{
		Persistent();
		Add<Common>(Obj("Common"));
		GameObject e = Obj("EffectManager");
		GameObject bird = Obj("BirdFlying", e.transform, false, typeof(Animator));
		BirdFlying b = Add<BirdFlying>(bird);
		b.animator = bird.GetComponent<Animator>();
		Add<EffectManager>(e).birdFlyingBox = new List<BirdFlying> { b };
		GameObject board = Obj("GribManager");
		GribManager grid = Add<GribManager>(board);
		// Set before Awake, which runs only after the builder returns and sizes Jewels and places
		// Preload.map from these values.
		grid.mapSizeX = grid.mapSizeY = 7;
		// Order matters: GribManager.Awake puts jewels under Parent[0], and
		// GameController.StartGame hides Parent[4], the Prepare object.
		grid.Parent = new[] { Obj("Jewels", board.transform), Obj("Cells", board.transform), Obj("Effects", board.transform),
			Obj("Items", board.transform), Obj("Prepare", board.transform, true, typeof(Animator)) };
		GameObject jewel = Prefab("Jewel", typeof(Animator));
		// RenderAnimator points at the template's own Animator, and Instantiate remaps it to each
		// copy's Animator.
		Add<Jewel>(jewel).RenderAnimator = jewel.GetComponent<Animator>();
		grid.JewelObject = jewel;
		GameController gc = Add<GameController>(Obj("GameController"));
		gc.Videoads = Obj("Videoads", null, true, typeof(Animator));
		gc.rItemIndex = new[] { 0, 1, 2, 3 };
		GameObject ui = Obj("UI");
		GPButtonController p = Add<GPButtonController>(ui);
		// Each panel starts hidden with its Animator children active, so those wake when the panel
		// is shown.
		p.PauseUI = Panel("PauseUI", ui.transform, "Popup");
		p.GameOverUI = Panel("GameOverUI", ui.transform, "Popup");
		p.WinUI = Panel("WinUI", ui.transform, "Stars", "Popup");
		p.WinTitle = Obj("WinTitle", ui.transform, false);
		p.RateUI = Obj("RateUI", ui.transform, false);
		p.GetHearts = Obj("GetHearts", ui.transform, false);
		p.pausebt = Add<Button>(Obj("PauseButton", ui.transform));
		// A third, separate cart, kept as StoreUI.
		p.StoreUI = Cart();
		GameObject help = Obj("Help");
		Add<Help>(help).hint = Obj("Hint", help.transform);
		GameObject sp = Obj("Supporter");
		Add<Supporter>(sp).hint = Obj("Hint", sp.transform);
	}

	public static void PreloadScene()
	{
		Persistent();
		// Preload.map takes the first map line, and Preload's Start loads the play scene.
		Add<Preload>(Obj("Preload"));
	}

	// The two parts no game scene holds: the ads home panel and the loading bar.
	public static void AdsScene()
	{
		Persistent();
		GameObject g = Obj("VGAds");
		VGAdsController v = Add<VGAdsController>(g);
		v.FullScreen = FullScreen(g.transform);
		v.MoreApp = MoreAppPanel(g.transform);
		GameObject w = Obj("LoadWaiting");
		Image bar = Add<Image>(Obj("Bar", w.transform));
		// The bar starts empty, which Print shows as fill=0.
		bar.fillAmount = 0;
		Add<LoadWaiting>(w).loadbar = bar;
	}
}
