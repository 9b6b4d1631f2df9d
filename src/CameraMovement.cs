using UnityEngine;
using System.Collections;

// The map scene's popup state, shared with CartController's map branches.
public class CameraMovement : MonoBehaviour {
	public enum MapState { STOP, POPUP, DELAY, BUYCOIN, GETFREECOIN }
	public static CameraMovement mcamera;
	public static int StarPointMoveIndex;
	public MapState state, lastState;
	public GameObject PopUp;

	void Awake(){
		mcamera = this;
	}

	public void GetCoinClose(){
		StartCoroutine(IEClose(CartController.cartController.GetCoin, false));
	}

	public void GetFreeCoinClose(){
		StartCoroutine(IEClose(CartController.cartController.GetFreeCoinPopup, true));
	}

	// Hides a cart popup, then returns to the panel it was opened from.
	IEnumerator IEClose(GameObject popup, bool backToCoin){
		state = MapState.DELAY;
		popup.GetComponent<Animator>().Play(Valuables.POPUP_HIDE_ANIMATION);
		yield return new WaitForSeconds(Valuables.POPUP_DELAY_TIME);
		popup.SetActive(false);
		if(backToCoin && lastState == MapState.BUYCOIN){
			CartController.cartController.GetCoin.SetActive(true);
			state = MapState.BUYCOIN;
		}else if(lastState == MapState.POPUP){
			PopUp.SetActive(true);
			state = MapState.POPUP;
		}else{
			state = MapState.STOP;
		}
	}
}
