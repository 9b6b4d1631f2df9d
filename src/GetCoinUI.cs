/*
 * Only with an internet connection, starts the coroutine that enables the free-coin button after
 * Home.secondsForLoadVideo.
 */
using UnityEngine;

public class GetCoinUI : MonoBehaviour {

	public GameObject getFreeCoinBtn;

	void Start () {
		if (PelneVia.pelneVia.IsInternetConnection ()) {
			StartCoroutine (PelneVia.pelneVia.HandleSetEnableGetFreeButton (getFreeCoinBtn, Home.secondsForLoadVideo));
		}
	}
}
