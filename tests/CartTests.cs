using System;
using UnityEngine;
using Xunit;
using GS = Valuables.GameState;

public class CartTests : GameTest
{
	/// <summary>
	/// Sets the static Home.isFirstTime to true before each load, so every home scene in these
	/// tests starts from the same flag value whatever an earlier load left.
	/// </summary>
	static Home LoadHome() { Home.isFirstTime = true; Load("HomeScene"); return Find<Home>(); }

	// PlayScene with the shop open, then its coin pack.
	static CartController PlayCoinPack()
	{
		Load("PlayScene");
		CartController c = Find<CartController>();
		Find<GPButtonController>().OpenShop();
		// Each wait lets the popup's timed opening run before the next call; the caller then finds
		// the game in BUYCOIN with the coin pack showing.
		Wait(0.6f);
		c.OpenGetCoin();
		Wait(1.1f);
		return c;
	}

	[Fact]
	public void ShopOpensAndClosesInHomeAndPlay()
	{
		Home h = LoadHome();
		h.OpenShop();
		Wait(0.6f);
		Assert.Equal(Home.HomeState.SHOPPING, h.State);
		Assert.True(h.CartUI.GetComponent<CartController>().ShopPopup.activeSelf);
		h.CloseShop();
		Wait(0.6f);
		Assert.Equal(Home.HomeState.NOTHING, h.State);
		Assert.False(h.CartUI.activeSelf);
		Load("PlayScene");
		GPButtonController gp = Find<GPButtonController>();
		gp.OpenShop();
		Wait(0.6f);
		// In PlayScene the shop state lives on GameController.action.gameState rather than on
		// Home, and closing the popup returns it to PLAYING.
		Assert.Equal(GS.SHOPPING, GameController.action.gameState);
		gp.StoreUI.GetComponent<CartController>().ClosePopup();
		Wait(0.6f);
		Assert.Equal(GS.PLAYING, GameController.action.gameState);
		Assert.False(gp.StoreUI.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void BuyingSpendsCostSavesKeyShowsSlotAndWarnsWhenShort()
	{
		// Starts with 300 gold: the four buys cost 50 + 100 + 40 + 100 = 290, leaving 10, below
		// the hammer's 40, so the fifth buy must warn.
		PlayerPrefs.SetInt("gold", 300);
		Home h = LoadHome();
		h.OpenShop();
		Wait(0.6f);
		CartController c = Find<CartController>();
		int coins = 300;
		// Each tuple pairs a buy handler with the prefs key it increments, the AmountItem slot
		// that shows the count, and its cost; coins tracks the expected balance after each buy.
		foreach (var (buy, key, slot, cost) in new (Action, string, int, int)[] {
			(c.BuyBoom, "boom", 0, 50), (c.BuyRocket, "rocket", 1, 100), (c.BuyHammer, "hammer", 2, 40), (c.BuySpiral, "spiral", 3, 100) })
		{
			buy();
			coins -= cost;
			Assert.Equal(coins, PlayerPrefs.GetInt("gold"));
			Assert.Equal(1, PlayerPrefs.GetInt(key));
			Assert.Equal("1", c.AmountItem[slot].text);
			// The balance label must show the new total right after the buy, with no wait.
			Assert.Equal(coins.ToString(), c.coinNumbers[0].text);
		}
		// 10 gold is short of the hammer's 40: the warning replaces the shop popup, and neither
		// gold nor the hammer count changes.
		c.BuyHammer();
		Wait(1.1f);
		Assert.Equal(Home.HomeState.WARNINGPOPUP, h.State);
		Assert.True(c.NotEnoughPopup.activeSelf);
		Assert.False(c.ShopPopup.activeSelf);
		Assert.Equal(10, PlayerPrefs.GetInt("gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("hammer"));
		c.CloseWarning();
		Wait(1.1f);
		Assert.Equal(Home.HomeState.SHOPPING, h.State);
		Assert.True(c.ShopPopup.activeSelf);
		Assert.False(c.NotEnoughPopup.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CoinPackPopupOpensAndClosesInHomeMapAndPlay()
	{
		Home h = LoadHome();
		CartController c = Find<CartController>();
		h.OpenShop();
		Wait(0.6f);
		c.OpenGetCoin();
		Wait(1.1f);
		Assert.Equal(Home.HomeState.BUYCOIN, h.State);
		Assert.True(c.GetCoin.activeSelf);
		Assert.False(c.ShopPopup.activeSelf);
		c.CloseGetCoin();
		Wait(1.1f);
		Assert.Equal(Home.HomeState.SHOPPING, h.State);
		Assert.False(c.GetCoin.activeSelf);
		Assert.True(c.ShopPopup.activeSelf);

		Load("MapScene");
		CameraMovement cam = Find<CameraMovement>();
		c = Find<CartController>();
		// From STOP and back is PlayTests.MapCoinPopups; here the branch from the level popup.
		cam.PopUp.SetActive(true);
		cam.state = CameraMovement.MapState.POPUP;
		c.OpenGetCoin();
		Wait(0.6f);
		// Over the level popup the coin pack plays Popup1, and closing returns the map to POPUP
		// rather than STOP.
		Assert.Equal("Popup1", cam.PopUp.GetComponent<Animator>().lastPlayed);
		Assert.Equal(CameraMovement.MapState.BUYCOIN, cam.state);
		Assert.True(c.GetCoin.activeSelf);
		c.CloseGetCoin();
		Wait(0.6f);
		Assert.Equal(CameraMovement.MapState.POPUP, cam.state);
		Assert.False(c.GetCoin.activeSelf);

		c = PlayCoinPack();
		Assert.Equal(GS.BUYCOIN, GameController.action.gameState);
		Assert.True(c.GetCoin.activeSelf);
		c.CloseGetCoin();
		Wait(1.1f);
		Assert.Equal(GS.SHOPPING, GameController.action.gameState);
		Assert.True(c.ShopPopup.activeSelf);
		Assert.False(c.GetCoin.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FreeCoinPopupOpensAndClosesInHomeMapAndPlay()
	{
		Home h = LoadHome();
		CartController c = Find<CartController>();
		h.OpenGetFreeCoin();
		Wait(0.6f);
		Assert.Equal(Home.HomeState.GETPREECOIN, h.State);
		Assert.True(c.GetFreeCoinPopup.activeSelf);
		Assert.True(c.watchVideo.gameObject.activeSelf);
		Assert.True(c.rateApp.gameObject.activeSelf);
		// With fresh prefs and an ad available, both install offers are listed and nodata stays
		// hidden.
		Assert.Equal(2, c.GetFreeCoinPopup.GetComponent<InstallAppController>().ListParent.childCount);
		Assert.False(c.nodata.activeSelf);
		c.GetFreeCoinClose();
		Wait(0.6f);
		Assert.Equal(Home.HomeState.NOTHING, h.State);
		Assert.False(h.CartUI.activeSelf);

		Load("MapScene");
		CameraMovement cam = Find<CameraMovement>();
		c = Find<CartController>();
		c.GetFreeCoinOpen();
		Wait(0.6f);
		Assert.Equal(CameraMovement.MapState.GETFREECOIN, cam.state);
		Assert.True(c.GetFreeCoinPopup.activeSelf);
		c.GetFreeCoinClose();
		Wait(0.6f);
		// On the map, closing the free-coin popup opened from the idle map returns to STOP.
		Assert.Equal(CameraMovement.MapState.STOP, cam.state);
		Assert.False(c.GetFreeCoinPopup.activeSelf);

		c = PlayCoinPack();
		c.GetFreeCoinOpen();
		Wait(1.1f);
		// Opened over the coin pack in play, the free-coin popup hides it, and closing returns to
		// BUYCOIN with the coin pack shown again.
		Assert.Equal(GS.GETFREECOIN, GameController.action.gameState);
		Assert.True(c.GetFreeCoinPopup.activeSelf);
		Assert.False(c.GetCoin.activeSelf);
		c.GetFreeCoinClose();
		Wait(1.1f);
		Assert.Equal(GS.BUYCOIN, GameController.action.gameState);
		Assert.True(c.GetCoin.activeSelf);
		Assert.False(c.GetFreeCoinPopup.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void FreeCoinOffersHideWhatCannotPayAndNodataOnlyWhenNothingLeft()
	{
		LoadHome();
		var apps = PelneVia.pelneVia.InstallApp;
		// noAds makes Vungle offer no video, RATE = 10 marks the app as rated, and installed
		// counts how many listed offers are saved as installed; only the last case leaves nothing
		// to offer, so only there does nodata show.
		foreach (var (noAds, rated, installed, nodata) in new[] { (false, true, 2, false), (true, false, 2, false), (true, true, 1, false), (true, true, 2, true) })
		{
			// Prefs are cleared and the scene reloaded for each case, so no flag from the previous
			// case leaks into the popup that is built.
			PlayerPrefs.DeleteAll();
			Vungle.noAds = noAds;
			if (rated) PlayerPrefs.SetInt("RATE", 10);
			for (int i = 0; i < installed; i++) PlayerPrefs.SetInt("installed-" + apps[i].installUrl, 1);
			LoadHome();
			CartController c = Find<CartController>();
			Assert.Equal(!noAds, c.watchVideo.gameObject.activeSelf);
			// A rated app leaves rateApp comparing equal to null: its object is destroyed, not
			// merely hidden, and a destroyed object counts as null in the engine's ==.
			Assert.Equal(rated, c.rateApp == null);
			Assert.Equal(nodata, c.nodata.activeSelf);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WarningAndCoinPopupReturnToPrepareOrShopInPlay()
	{
		// 30 gold is below the cost of booster 0, so buying it from the prepare popup opens the
		// warning.
		PlayerPrefs.SetInt("gold", 30);
		Load("PlayScene");
		GPButtonController gp = Find<GPButtonController>();
		CartController c = Find<CartController>();
		Animator prepare = GribManager.manager.Parent[4].GetComponent<Animator>();
		gp.BuyBoostersItem(0);
		Wait(1.1f);
		Assert.Equal(GS.WARNING, GameController.action.gameState);
		Assert.True(c.NotEnoughPopup.activeSelf);
		c.CloseWarning();
		Wait(1.1f);
		Assert.Equal(GS.PREPARE, GameController.action.gameState);
		Assert.Equal(Valuables.POPUP_SHOW_ANIMATION, prepare.lastPlayed);
		// Back in PREPARE, the prepare popup's Animator last played the show animation and is left
		// disabled.
		Assert.False(prepare.enabled);
		Assert.False(c.ShopPopup.activeSelf);
		gp.BuyBoostersItem(0);
		Wait(1.1f);
		c.OpenGetCoin();
		Wait(1.1f);
		// Overwriting lastPlayed proves that closing the coin pack replays the show animation
		// itself rather than leaving the earlier value.
		prepare.Play("none");
		c.CloseGetCoin();
		Wait(1.1f);
		Assert.Equal(GS.PREPARE, GameController.action.gameState);
		Assert.Equal(Valuables.POPUP_SHOW_ANIMATION, prepare.lastPlayed);
		Assert.False(c.ShopPopup.activeSelf);

		gp.OpenShop();
		Wait(0.6f);
		c.OpenGetCoin();
		Wait(1.1f);
		c.CloseGetCoin();
		Wait(1.1f);
		Assert.Equal(GS.SHOPPING, GameController.action.gameState);
		Assert.True(c.ShopPopup.activeSelf);
		c.BuyHammer();
		Wait(1.1f);
		Assert.Equal(GS.WARNING, GameController.action.gameState);
		c.CloseWarning();
		Wait(1.1f);
		Assert.Equal(GS.SHOPPING, GameController.action.gameState);
		Assert.True(c.ShopPopup.activeSelf);
		c.BuyHammer();
		Wait(1.1f);
		c.OpenGetCoin();
		Wait(1.1f);
		c.CloseGetCoin();
		Wait(1.1f);
		Assert.Equal(GS.SHOPPING, GameController.action.gameState);
		Assert.True(c.ShopPopup.activeSelf);
		// None of the failed attempts spent gold; with exactly 40 the hammer buy succeeds and in
		// play lands at once in ItemCount[0].
		Assert.Equal(30, PlayerPrefs.GetInt("gold"));
		PlayerPrefs.SetInt("gold", 40);
		c.BuyHammer();
		Assert.Equal(1, GameController.action.ItemCount[0]);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WatchVideoAddsCoinsCountsLabelsUpAndPausesMusic()
	{
		LoadHome();
		CartController c = Find<CartController>();
		Find<Home>().OpenGetFreeCoin();
		Wait(0.6f);
		AudioSource music = MusicController.Music.audiosource;
		// The handler records whether music plays while the ad is viewed; it is removed right
		// after so it does not stay on the static Vungle event.
		bool during = true;
		Action<double, double> seen = (a, b) => during = music.isPlaying;
		Vungle.onAdViewedEvent += seen;
		c.PlayVideo();
		Vungle.onAdViewedEvent -= seen;
		Assert.False(during);
		Assert.True(music.isPlaying);
		Assert.Equal(40, PlayerPrefs.GetInt("gold"));
		// Gold is saved at once, but the label counts up over time: after 1 s it is strictly
		// between 1 and 39, and after 2 s more both labels read 40.
		Wait(1f);
		int shown = int.Parse(c.coinNumbers[1].text);
		Assert.InRange(shown, 1, 39);
		Wait(2f);
		Assert.Equal("40", c.coinNumbers[0].text);
		Assert.Equal("40", c.coinNumbers[1].text);

		// Closed halfway: sound comes back, no coins.
		Vungle.skip = true;
		c.PlayVideo();
		Wait(3f);
		Assert.True(music.isPlaying);
		Assert.Equal(40, PlayerPrefs.GetInt("gold"));
		Assert.Equal("40", c.coinNumbers[1].text);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RateRewardPaysOnceAndNotOffline()
	{
		LoadHome();
		CartController c = Find<CartController>();
		Find<Home>().OpenGetFreeCoin();
		Wait(0.6f);
		// Offline, the rate reward opens no URL, pays nothing and keeps the offer visible.
		Application.internetReachability = NetworkReachability.NotReachable;
		c.GetRewardRateApp();
		Assert.Empty(Engine.Urls);
		Assert.Equal(0, PlayerPrefs.GetInt("gold"));
		Assert.True(c.rateApp.gameObject.activeSelf);
		// Carrier data is enough to count as online: the rate URL opens once, 50 gold is paid and
		// RATE is saved as 10.
		Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
		c.GetRewardRateApp();
		Assert.Equal(new[] { PelneVia.pelneVia.rateReward.url }, Engine.Urls);
		Assert.Equal(50, PlayerPrefs.GetInt("gold"));
		Assert.Equal(10, PlayerPrefs.GetInt("RATE"));
		Assert.False(c.rateApp.gameObject.activeSelf);
		// After a reload the saved RATE keeps the offer out: rateApp is destroyed, so it compares
		// equal to null.
		LoadHome();
		Assert.True(Find<CartController>().rateApp == null);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void InstallOfferPaysOnceAndIsNotListedAgain()
	{
		Home h = LoadHome();
		CartController c = Find<CartController>();
		Transform list = c.GetFreeCoinPopup.GetComponent<InstallAppController>().ListParent;
		h.OpenGetFreeCoin();
		Wait(0.6f);
		// Opening, closing and reopening the popup must not list the offers twice: the list still
		// holds 2 rows.
		c.GetFreeCoinClose();
		Wait(0.6f);
		h.OpenGetFreeCoin();
		Wait(0.6f);
		Assert.Equal(2, list.childCount);
		InstallAppItem row = list.GetChild(0).GetComponent<InstallAppItem>();
		InstallItem app = row.iteminfo;
		Assert.Equal(app.name, row.appname.text);
		Assert.Equal(app.coin.ToString(), row.coin.text);
		Assert.True(row.GetButton.interactable);
		// Installing opens the app's install URL, pays its coin value, saves installed-<url> as 1
		// and hides the row's button.
		row.InstallNow();
		Assert.Equal(new[] { app.installUrl }, Engine.Urls);
		Assert.Equal(app.coin, PlayerPrefs.GetInt("gold"));
		Assert.Equal(1, PlayerPrefs.GetInt("installed-" + app.installUrl));
		Assert.False(row.GetButton.gameObject.activeSelf);
		// Put the app back in the persistent list: the saved flag alone must keep it out.
		PelneVia.pelneVia.InstallApp.Insert(0, app);
		h = LoadHome();
		h.OpenGetFreeCoin();
		Wait(0.6f);
		list = Find<InstallAppController>().ListParent;
		// Only the other offer remains listed, although the installed app is first in the list
		// again.
		Assert.Equal(1, list.childCount);
		Assert.NotEqual(app, list.GetChild(0).GetComponent<InstallAppItem>().iteminfo);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CoinPacksShowPriceFakeFailUnpaidAndPaidPackReturnsToShop()
	{
		Home h = LoadHome();
		CartController c = Find<CartController>();
		h.OpenShop();
		Wait(0.6f);
		c.OpenGetCoin();
		Wait(1.1f);
		// Child 1 of the coin-pack popup is taken as a pack row; with no store answer its price
		// label shows PriceFake.
		ItemButtonController pack = c.GetCoin.transform.GetChild(1).GetComponent<ItemButtonController>();
		Assert.Equal(pack.PriceFake, pack.textItemPrice.text);
		pack.Purchase();
		IAPController.Instance.PurchaseItem("com.dravelia.test.1000goldcoins");
		Wait(1.1f);
		Assert.Equal(0, PlayerPrefs.GetInt("gold"));
		Assert.Equal(Home.HomeState.BUYCOIN, h.State);
		// PayForTest completes a purchase as the store would: the 250-coin pack adds 250 gold at
		// once, then the popup returns to the shop.
		Unibiller.PayForTest("com.dravelia.test.250goldcoins");
		Assert.Equal(250, PlayerPrefs.GetInt("gold"));
		Wait(1.1f);
		Assert.Equal(Home.HomeState.SHOPPING, h.State);
		Assert.True(c.ShopPopup.activeSelf);
		// The balance label counts up, so it reads 250 only after the extra wait.
		Wait(2f);
		Assert.Equal("250", c.coinNumbers[0].text);
		// Restoring and then clearing transactions must pay no pack again: gold stays 250.
		IAPController.Instance.RestoreTransactions();
		IAPController.Instance.ClearTransactions();
		Wait(0.1f);
		Assert.Equal(250, PlayerPrefs.GetInt("gold"));

		c = PlayCoinPack();
		// In play, the 500-coin pack adds to the 250 already saved, giving 750, and the game goes
		// back to SHOPPING.
		Unibiller.PayForTest("com.dravelia.test.500goldcoins");
		Wait(1.1f);
		Assert.Equal(750, PlayerPrefs.GetInt("gold"));
		Assert.Equal(GS.SHOPPING, GameController.action.gameState);
		Assert.True(c.ShopPopup.activeSelf);
		Assert.False(c.GetCoin.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}
}
