/*
 * Handles the in-game buttons: pause, resume, restart, home, next level, shop, video ads and
 * booster purchases. Most of them go through WaitToChangeScene. It sets the shared
 * GameController.action.gameState to DELAY, plays an animation on a popup and waits. It then
 * either loads a scene or starts a follow-up coroutine that sets the final state. Pause, Resume,
 * Restart and Home first check gameState, so presses made during DELAY do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;

public class GPButtonController : MonoBehaviour {
	/// <summary>
	/// Awake sets this to the most recent instance, so other scripts can reach the controller
	/// without holding a reference.
	/// </summary>
	public static GPButtonController buttoncontroller;
	// Use this for initialization
	void Awake() {
		buttoncontroller = this;
	}
	public GameObject PauseUI, GameOverUI, WinTitle, WinUI, RateUI, StoreUI;
	public GameObject GetHearts;
	public Button pausebt;

	public void Pause() {
		if(GameController.action.gameState == Valuables.GameState.PLAYING) {
			if(Help.help != null) {
				Help.help.DisableHelp(true);
				Supporter.sp.DisableSP();
			}
			PauseUI.gameObject.SetActive(true);
			// The show animation plays while the state is DELAY. WaitToPause sets PAUSE only after
			// 0.5 s, so Resume has no effect until the popup has opened.
			WaitToChangeScene(null, PauseUI.transform.GetChild(0).gameObject, "ShowPopup", 0.5f,WaitToPause());
		}
	}

	IEnumerator WaitToPause() {
		GameController.action.gameState = Valuables.GameState.PAUSE;
		yield break;
	}

	public void Restart() {
		switch(GameController.action.gameState) {
		case Valuables.GameState.PAUSE:
			WaitToChangeScene(Valuables.SCENE_PLAY, PauseUI.transform.GetChild(0).gameObject, "HidePopup", 0.5f);
			break;
		case Valuables.GameState.WIN:
			// On the win screen, child 1 is the popup that animates and child 0 is hidden at once.
			WaitToChangeScene(Valuables.SCENE_PLAY, WinUI.transform.GetChild(1).gameObject, "HidePopup", 0.5f);
			WinUI.transform.GetChild(0).gameObject.SetActive(false);
			break;
		case Valuables.GameState.LOSE:
			WaitToChangeScene(Valuables.SCENE_PLAY, GameOverUI.transform.GetChild(0).gameObject, "HidePopup", 0.5f);
			break;
		}

	}
	public void WaitToChangeScene(string SceneName , GameObject popup, string AnimationName, float wait, IEnumerator NextStep=null) {
		StopCoroutine("IEWaitToChangeScene");
		StartCoroutine(IEWaitToChangeScene(SceneName, popup, AnimationName, wait,NextStep));
	}

	/// <summary>
	/// A non-empty SceneName takes priority over NextStep: if both are given, the scene loads and
	/// NextStep is never started.
	/// </summary>
	IEnumerator IEWaitToChangeScene(string SceneName, GameObject popup, string AnimationName, float wait, IEnumerator NextStep=null) {
		GameController.action.gameState = Valuables.GameState.DELAY;
		Animator animator = popup.GetComponent<Animator>();
		if (animator != null) {
			animator.Play(AnimationName);
		}
		else {
			// Used when the popup has no Animator, through the legacy Animation component.
			popup.animation.Play(AnimationName);
		}
		yield return new WaitForSeconds(wait);
		if (!string.IsNullOrEmpty(SceneName)) {
			Application.LoadLevel(SceneName);
		}
		else if (NextStep != null) {
			StartCoroutine(NextStep);
		}
	}

	public void Resume() {
		if(GameController.action.gameState == Valuables.GameState.PAUSE) {
			WaitToChangeScene(null, PauseUI.transform.GetChild(0).gameObject, "HidePopup", 0.5f,WaitToResume());
		}
	}

	IEnumerator WaitToResume() {
		PauseUI.SetActive(false);
		if(Help.help != null) {
			Help.help.HelpStart();
		}
		
		GameController.action.gameState = Valuables.GameState.PLAYING;
		yield break;
	}

	public void Home() {
		CameraMovement.StarPointMoveIndex = -1;
		switch(GameController.action.gameState) {
		case Valuables.GameState.PAUSE:
			WaitToChangeScene(Valuables.SCENE_SELECTMAP, PauseUI.transform.GetChild(0).gameObject, "HidePopup", 0.5f);
			break;
		case Valuables.GameState.WIN:
			WaitToChangeScene(Valuables.SCENE_SELECTMAP, WinUI.transform.GetChild(1).gameObject, "HidePopup", 0.5f);
			WinUI.transform.GetChild(0).gameObject.SetActive(false);
			break;
		case Valuables.GameState.LOSE:
			WaitToChangeScene(Valuables.SCENE_SELECTMAP, GameOverUI.transform.GetChild(0).gameObject, "HidePopup", 0.5f);
			break;
		}
		
	}

	public void NextLevel() {
		// Level is used directly as the MyData index of the map to load. When the state is not
		// WIN, or Level has reached MaxLevel, the map selection scene loads at once with no popup
		// animation.
		if( GameController.action.gameState == Valuables.GameState.WIN && PLayerInfo.MapPlayer.Level < Valuables.MaxLevel) {
			Preload.map =DataLoader.MyData[ PLayerInfo.MapPlayer.Level];
			PlayerPrefs.SetInt("LASTINDEX", PLayerInfo.MapPlayer.Level);
			WaitToChangeScene(Valuables.SCENE_PRELOAD, WinUI.transform.GetChild(1).gameObject, "HidePopup", 0.5f);
			WinUI.transform.GetChild(0).gameObject.SetActive(false);
			
		}
		else {
			Application.LoadLevel(Valuables.SCENE_SELECTMAP);
		}
	}

	public void WriteMaptoFile() {
		StreamWriter f = File.CreateText("C:\\Users\\Admin\\Desktop\\staticmap.txt");
		string s = string.Empty;
		// Walks the grid in snake order, with the direction flipping on each row. For example,
		// with mapSizeX 3 the columns run 0,1,2 and then 2,1,0. Empty cells are skipped, so the
		// text does not record their positions.
		int startX = 0, direction = 1;
		for (int j = 0; j < GribManager.manager.mapSizeY; j++) {
			while (startX >= 0 && startX < GribManager.manager.mapSizeX) {
				if (GribManager.manager.Jewels[startX, j] != null)
					s += GribManager.manager.Jewels[startX, j].JewelType.ToString() + ", ";
				startX += direction;
			}
			direction = -direction;
			if (direction > 0)
				startX = 0;
			else
				startX = GribManager.manager.mapSizeX - 1;
		}
		f.Write(s);
		f.Close();
	}

	public void OpenShop() {
		StoreUI.SetActive(true);
		StoreUI.GetComponent<CartController>().OpenShop();
	}

	public void CloseVideos() {
		// While the ad popup hides, DELAY blocks the state-checked buttons. After
		// POPUP_DELAY_TIME, IECloseVideos sets PREPARE, starts the game and destroys the popup.
		GameController.action.gameState = Valuables.GameState.DELAY;
		GameController.action.Videoads.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
		Invoke("IECloseVideos", Valuables.POPUP_DELAY_TIME);
	}

	void IECloseVideos() {
		GameController.action.gameState = Valuables.GameState.PREPARE;
		GameController.action.StartGame();
		Destroy(GameController.action.Videoads);
	}

	public void StartVideo() {
		PelneVia.pelneVia.VideoAds.StartVideo();
		CloseVideos();
	}

	public void BuyBoostersItem(int index) {
		// The slot index is mapped through rItemIndex to an item id from 0 to 3. Any other id buys
		// nothing.
		int Itemindex = GameController.action.rItemIndex[index];
		CartController cc = StoreUI.GetComponent<CartController>();
		switch (Itemindex) {
		case 0:
			cc.BuyHammer();
			break;
		case 1:
			cc.BuyBoom();
			break;
		case 2:
			cc.BuySpiral();
			break;
		case 3:
			cc.BuyRocket();
			break;
		}
	}
	public void ShowGameOver()
	{
		GameController.action.ShowGameOver();
	}
}
