/*
 * Exercises the play scene, the map scene's coin popups and the movement helpers through
 * GameTest's simulated engine. Play() loads the first map into PlayScene and returns the button
 * controller; tests call its handlers and GameController methods, then read
 * GameController.action.gameState. Most transitions pass through DELAY and settle within 0.6
 * seconds, which is why that wait recurs. Board() gives jewels distinct types so the matching and
 * landing tests control exactly which runs exist. The asserted scene indices are 1 for home, 2 for
 * map, 3 for play and 5 for AdsScene.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using S = Valuables.GameState;

public class PlayTests : GameTest
{
	static GPButtonController Play()
	{
		// Preload.map is set before the load because the play scene builds its board from it.
		Preload.map = DataLoader.MyData[0];
		Load("PlayScene");
		return GPButtonController.buttoncontroller;
	}

	// Gives every jewel its own type, so only the runs a test makes can match.
	static Jewel[,] Board()
	{
		Jewel[,] b = GribManager.manager.Jewels;
		// The type is 10 + x + 7y, so with x below 7 every cell differs: (2, 3) gets 33, and no
		// cell falls under 10, where a test's own types lie.
		foreach (Jewel j in b) j.JewelType = 10 + (int)j.JewelPosition.x + 7 * (int)j.JewelPosition.y;
		return b;
	}

	/// <summary>
	/// Short form for the live game state.
	/// </summary>
	static S State { get { return GameController.action.gameState; } }

	/// <summary>
	/// By 2.38 seconds the bar is full while AdsScene, level 5, is still loaded; one more frame
	/// switches to home, level 1.
	/// </summary>
	[Fact]
	public void LoadWaitingFillsBarThenOpensHome()
	{
		Load("AdsScene");
		Image bar = Find<LoadWaiting>().loadbar;
		Wait(2.38f);
		Assert.Equal(1, bar.fillAmount, 3);
		Assert.Equal(5, Application.loadedLevel);
		Engine.Frame();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PauseAndResume()
	{
		GPButtonController ui = Play();
		GameController.action.StartGame();
		// Pause hides both hint objects and enters DELAY, reaching PAUSE by 0.6 seconds; Resume
		// reverses it and shows the Help hint again.
		ui.Pause();
		Assert.Equal(S.DELAY, State);
		Assert.True(ui.PauseUI.activeSelf);
		Assert.False(Help.help.hint.activeSelf);
		Assert.False(Supporter.sp.hint.activeSelf);
		Wait(0.6f);
		Assert.Equal(S.PAUSE, State);
		ui.Resume();
		Wait(0.6f);
		Assert.Equal(S.PLAYING, State);
		Assert.False(ui.PauseUI.activeSelf);
		Assert.True(Help.help.hint.activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RestartReloadsPlayScene()
	{
		GPButtonController ui = Play();
		GameController old = GameController.action;
		// Restart is tested from LOSE; the old controller is destroyed and the reloaded play scene
		// starts in PREPARE.
		old.gameState = S.LOSE;
		ui.Restart();
		Wait(0.6f);
		Assert.True(old == null);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(S.PREPARE, State);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void HomeGoesToMapScene()
	{
		// Home from each of PAUSE, WIN and LOSE opens the map and resets StarPointMoveIndex from 3
		// to -1.
		foreach (S s in new[] { S.PAUSE, S.WIN, S.LOSE })
		{
			GPButtonController ui = Play();
			CameraMovement.StarPointMoveIndex = 3;
			GameController.action.gameState = s;
			ui.Home();
			Wait(0.6f);
			Assert.Equal(2, Application.loadedLevel);
			Assert.Equal(-1, CameraMovement.StarPointMoveIndex);
		}
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NextLevelAfterWinPlaysNextMap()
	{
		GPButtonController ui = Play();
		// From level 1 a win saves LASTINDEX 1, raises the level to 2 and loads the second map.
		PLayerInfo.MapPlayer.Level = 1;
		GameController.action.gameState = S.WIN;
		ui.NextLevel();
		Wait(0.6f);
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("LASTINDEX"));
		Assert.Equal(2, PLayerInfo.MapPlayer.Level);
		Assert.Same(DataLoader.MyData[1], Preload.map);
		// The corner jewel takes the first comma field of the map string, so a map beginning with
		// 5, gives it type 5.
		Assert.Equal(int.Parse(DataLoader.MyData[1].Split(',')[0]), GribManager.manager.Jewels[0, 0].JewelType);
		// A fresh play scene, with the level now 2 and no WIN set, goes to the map after one frame
		// instead.
		Play().NextLevel();
		Engine.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void NextLevelAtLastLevelGoesToMapWithoutSaving()
	{
		GPButtonController ui = Play();
		// At level 48 a win goes to the map after one frame, saves no prefs and leaves Preload.map
		// at the first map.
		PLayerInfo.MapPlayer.Level = 48;
		GameController.action.gameState = S.WIN;
		ui.NextLevel();
		Engine.Frame();
		Assert.Equal(2, Application.loadedLevel);
		Assert.Empty(Engine.Prefs);
		Assert.Same(DataLoader.MyData[0], Preload.map);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void WriteMaptoFileWritesTheLoadedMap()
	{
		GPButtonController ui = Play();
		string cwd = Directory.GetCurrentDirectory(), tmp = Directory.CreateTempSubdirectory().FullName;
		// The working directory moves to a temporary folder so the write lands there; the finally
		// block restores it and deletes the folder even when the check fails.
		Directory.SetCurrentDirectory(tmp);
		try
		{
			ui.WriteMaptoFile();
			// The file is expected to hold the loaded map string exactly.
			Assert.Equal(DataLoader.MyData[0], File.ReadAllText(Path.Combine(tmp, "C:\\Users\\Admin\\Desktop\\staticmap.txt")));
		}
		finally
		{
			Directory.SetCurrentDirectory(cwd);
			Directory.Delete(tmp, true);
		}
	}

	[Fact]
	public void VideoOfferStartsTheGame()
	{
		GPButtonController ui = Play();
		GameObject video = GameController.action.Videoads;
		// StartVideo hides the video popup and passes through DELAY to PLAYING, destroying the
		// popup and hiding Parent[4].
		ui.StartVideo();
		Assert.Equal(S.DELAY, State);
		Assert.Equal("HidePopup", video.GetComponent<Animator>().lastPlayed);
		Wait(0.6f);
		Assert.Equal(S.PLAYING, State);
		Assert.True(video == null);
		Assert.False(GribManager.manager.Parent[4].activeSelf);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void PrepareBoostersWarnThenBuy()
	{
		GPButtonController ui = Play();
		CartController cart = ui.StoreUI.GetComponent<CartController>();
		// rItemIndex maps a button to an item slot: button 0 buys slot 3 and button 1 slot 2.
		GameController.action.rItemIndex = new[] { 3, 2, 1, 0 };
		// With no coins saved, the purchase falls into WARNING and shows the not-enough popup
		// without adding an item.
		ui.BuyBoostersItem(0);
		Wait(1.1f);
		Assert.Equal(S.WARNING, State);
		Assert.True(cart.NotEnoughPopup.activeSelf);
		Assert.Equal(0, GameController.action.ItemCount[3]);
		cart.CloseWarning();
		Wait(1.1f);
		Assert.Equal(S.PREPARE, State);
		Assert.False(cart.NotEnoughPopup.activeSelf);
		// Closing the warning returns to PREPARE and replays the popup on Parent[4].
		Assert.Equal("ShowPopup", GribManager.manager.Parent[4].GetComponent<Animator>().lastPlayed);
		PlayerPrefs.SetInt(Valuables.KEY_COIN, 100);
		// With exactly 100 coins, button 1 succeeds and spends all of them.
		ui.BuyBoostersItem(1);
		Assert.Equal(1, GameController.action.ItemCount[2]);
		Assert.Equal(0, PlayerPrefs.GetInt(Valuables.KEY_COIN));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ShowGameOver()
	{
		GPButtonController ui = Play();
		// ShowGameOver switches straight to LOSE and shows the game over UI.
		ui.ShowGameOver();
		Assert.Equal(S.LOSE, State);
		Assert.True(ui.GameOverUI.activeSelf);
	}

	[Fact]
	public void MapCoinPopups()
	{
		// On the map, the coin popups move the camera state between STOP, BUYCOIN and GETFREECOIN;
		// closing free coins returns to the buy popup they came from.
		Load("MapScene");
		CameraMovement cam = CameraMovement.mcamera;
		CartController cart = CartController.cartController;
		cart.OpenGetCoin();
		Wait(0.6f);
		Assert.True(cart.GetCoin.activeSelf);
		Assert.Equal(CameraMovement.MapState.BUYCOIN, cam.state);
		cart.GetFreeCoinOpen();
		Wait(1.1f);
		Assert.False(cart.GetCoin.activeSelf);
		Assert.True(cart.GetFreeCoinPopup.activeSelf);
		Assert.Equal(CameraMovement.MapState.GETFREECOIN, cam.state);
		cart.GetFreeCoinClose();
		Wait(0.6f);
		Assert.False(cart.GetFreeCoinPopup.activeSelf);
		Assert.True(cart.GetCoin.activeSelf);
		Assert.Equal(CameraMovement.MapState.BUYCOIN, cam.state);
		cart.CloseGetCoin();
		Wait(0.6f);
		Assert.False(cart.GetCoin.activeSelf);
		Assert.Equal(CameraMovement.MapState.STOP, cam.state);
		cart.OpenGetCoin();
		Wait(0.6f);
		Assert.True(cart.GetCoin.activeSelf);
		cart.CloseGetCoin();
		Wait(0.6f);
		// From the level popup, free coins return to it.
		cam.state = CameraMovement.MapState.POPUP;
		cam.PopUp.SetActive(true);
		cart.GetFreeCoinOpen();
		Wait(1.1f);
		Assert.False(cam.PopUp.activeSelf);
		cart.GetFreeCoinClose();
		Wait(1.1f);
		Assert.True(cam.PopUp.activeSelf);
		Assert.Equal(CameraMovement.MapState.POPUP, cam.state);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void RuleCheckerClearsRunsOfThree()
	{
		// Row 0 cells 0 to 2 become type 0 and column 6 cells 2 to 4 type 1; the type 3 pairs at
		// (0,3),(1,3) and (3,5),(3,6) are only two long, so RuleChecker reports no match for them.
		Play();
		Jewel[,] b = Board();
		GameController gc = GameController.action;
		Jewel[] runs = { b[0, 0], b[1, 0], b[2, 0], b[6, 2], b[6, 3], b[6, 4] };
		for (int i = 0; i < 6; i++) runs[i].JewelType = i / 3;
		b[0, 3].JewelType = b[1, 3].JewelType = b[3, 5].JewelType = b[3, 6].JewelType = 3;
		Assert.False(gc.RuleChecker(b[0, 3]));
		Assert.False(gc.RuleChecker(b[3, 6]));
		Assert.True(gc.RuleChecker(b[2, 0]));
		Assert.True(gc.RuleChecker(b[6, 3]));
		// The destruction shows only after a frame.
		Engine.Frame();
		foreach (Jewel j in runs)
		{
			// A destroyed jewel compares equal to null yet its fields still read, so isDestroy and
			// JewelPosition are checked afterwards and each grid cell must be emptied.
			Assert.True(j == null && j.isDestroy);
			Assert.Null(b[(int)j.JewelPosition.x, (int)j.JewelPosition.y]);
		}
		Assert.True(b[0, 3] != null && b[1, 3] != null && b[3, 5] != null && b[3, 6] != null);
	}

	[Fact]
	public void JewelLandingRunsRuleCheck()
	{
		Play();
		Jewel[,] b = Board();
		Common c = Common.common;
		float cs = Valuables.cellSize;
		Jewel[] run = { b[0, 0], b[1, 0], b[2, 0] };
		foreach (Jewel j in run) j.JewelType = 1;
		// The middle jewel starts 2 units above its cell and drops back into line, completing the
		// three.
		run[1].transform.localPosition = new Vector3(cs, 2, 0);
		c.moveTolocal(run[1], new Vector3(cs, 0, 0), 0.1f);
		Wait(0.2f);
		Assert.True(run.All(j => j == null));
		// No match: the player may act again after the landing.
		Jewel e = b[4, 4];
		Vector3 cell = e.transform.localPosition;
		e.transform.localPosition = cell + new Vector3(0, 1, 0);
		// DELAY is set so the return to PLAYING after a matchless landing is visible; the landing
		// also plays bounce.
		GameController.action.gameState = S.DELAY;
		c.moveFromLocal(e, cell, 5);
		Wait(0.6f);
		Assert.Equal(cell, e.transform.localPosition);
		Assert.Equal("bounce", e.RenderAnimator.lastPlayed);
		Assert.Equal(S.PLAYING, State);
		// A drop along a list fills its cell; with a tornado pending, every run on the board clears.
		Jewel f = b[5, 5];
		// The cell is emptied so the test can see moveFromList write the jewel back into the grid.
		b[5, 5] = null;
		Jewel[] other = { b[0, 6], b[1, 6], b[2, 6] };
		foreach (Jewel j in other) j.JewelType = 2;
		// The tornado flag makes the landing clear the unrelated row 6 run, and the flag is then
		// reset.
		EffectManager.manager.isTornado = true;
		GameController.action.gameState = S.DELAY;
		cell = f.transform.localPosition;
		f.transform.localPosition = cell + new Vector3(0, 2, 0);
		c.moveFromList(f, new List<Vector2> { cell + new Vector3(0, 1, 0), cell }, 10);
		Wait(0.6f);
		Assert.Same(f, b[5, 5]);
		Assert.Equal("bounce", f.RenderAnimator.lastPlayed);
		Assert.True(other.All(j => j == null));
		Assert.False(EffectManager.manager.isTornado);
		Assert.Equal(S.PLAYING, State);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void CommonMovesObjectsBirdsAndEffects()
	{
		Play();
		Common c = Common.common;
		bool next = false;
		IEnumerator Next() { next = true; yield break; }
		GameObject o = new GameObject("o");
		// The callback runs only when the 0.2 second move ends: not by 0.1 seconds, but by 0.3.
		c.moveTolocal(o, new Vector3(1, 2, 0), 0.2f, Next());
		Wait(0.1f);
		Assert.False(next);
		Wait(0.2f);
		Assert.True(next);
		Assert.Equal(new Vector3(1, 2, 0), o.transform.localPosition);

		List<BirdFlying> box = EffectManager.manager.birdFlyingBox;
		BirdFlying bird = box[0];
		// Emptying the pool first shows the bird is put back when its flight ends, inactive and at
		// its target.
		box.Clear();
		bird.gameObject.SetActive(true);
		c.moveTolocal(bird, new Vector3(3, 3, 0), 0.2f, null);
		Wait(1.3f);
		Assert.Contains(bird, box);
		Assert.False(bird.gameObject.activeSelf);
		Assert.Equal(new Vector3(3, 3, 0), bird.transform.localPosition);

		GameObject p = new GameObject("p"), fx = new GameObject("fx");
		p.transform.position = new Vector3(1, 1, 0);
		fx.transform.SetParent(p.transform, false);
		c.moveEffectTo(fx, new Vector3(3, 1, 0), 10);
		Wait(0.4f);
		// The target is in world space: (3, 1) minus the parent's (1, 1) gives local (2, 0).
		Assert.Equal(new Vector3(2, 0, 0), fx.transform.localPosition);

		Jewel j = GribManager.manager.Jewels[3, 3];
		Vector3 cell = j.transform.localPosition;
		j.transform.localPosition = cell + new Vector3(0, 1, 0);
		SoundController.Sound.audiosource.lastOneShot = null;
		// The static moveFromLocal, started here as a coroutine, lands the jewel on its cell and
		// plays sound clip 12 as a one-shot.
		c.StartCoroutine(Common.moveFromLocal(j, cell, 10));
		Wait(0.2f);
		Assert.Equal(cell, j.transform.localPosition);
		Assert.Same(SoundController.Sound.clips[12], SoundController.Sound.audiosource.lastOneShot);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void UltiMoveToMovesOverTime()
	{
		GameObject g = new GameObject("g");
		Animation anim = g.AddComponent<Animation>();
		g.SetActive(false);
		// MoveTo activates the object and moves it linearly, so halfway through 0.2 seconds x is 1
		// of 2; at the end the Animation is disabled.
		Ulti.MoveTo(g, new Vector2(2, 4), 0.2f);
		Assert.True(g.activeSelf);
		Wait(0.1f);
		Assert.Equal(1, g.transform.localPosition.x, 3);
		Wait(0.2f);
		Assert.Equal(new Vector3(2, 4, 0), g.transform.localPosition);
		Assert.False(anim.enabled);
		// An optional last argument sets z, here 5.
		Ulti.MoveTo(g, new Vector2(0, 0), 0.2f, 5);
		Wait(0.3f);
		Assert.Equal(new Vector3(0, 0, 5), g.transform.localPosition);
		Assert.False(anim.enabled);
		// The overload with a start point moves from (1, 1) to (3, 3) with z 1; halfway, y is 2.
		Ulti.MoveTo(g, new Vector2(1, 1), new Vector2(3, 3), 0.2f, 1);
		Wait(0.1f);
		Assert.Equal(2, g.transform.localPosition.y, 3);
		Wait(0.2f);
		Assert.Equal(new Vector3(3, 3, 1), g.transform.localPosition);
		Assert.False(anim.enabled);
		Assert.Empty(Engine.Exceptions);
	}
}
