/*
 * Drives rewarded video ads and the coin balance. InitVungle must run first to subscribe the
 * handlers. When an ad starts, sound and music pause and an analytics event is logged. The viewed
 * callback records whether the whole video played. The end callback resumes audio and grants
 * PelneVia's coinWatchVideo coins, but only after a full view. Coins live in PlayerPrefs under
 * Valuables.KEY_COIN, and the CoinText labels count up to the new total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class VungleController : MonoBehaviour {
	


	public string androidAppID;
	public string iosAppID;
	public Text[] CoinText;
	bool isViewed;

	public void InitVungle(){
		Vungle.init(androidAppID, iosAppID);
		Vungle.onAdStartedEvent += adStarted;
		Vungle.onAdEndedEvent += adFinished;
		Vungle.onAdViewedEvent += videoViewed;
		Vungle.onCachedAdAvailableEvent += onCachedAdAvailable;
	}

	public void StartVideo(){
		if(Vungle.isAdvertAvailable())
		{
			Vungle.playAd( true, string.Empty );
		}
	}

	public void adStarted()
	{
		string eventName = string.Empty;

		// Scene index 2 gets the level label; every other scene is counted as the free-coin
		// screen.
		if (Application.loadedLevel != 2){
			eventName = "Get Free coin - Watch video";
		}else{
			eventName = "Level - watch video";
		}
		PelneVia.pelneVia.SendEvent (eventName, "Get Free Coins", "Watching video");

		SoundController.Sound.SoundPause ();
		MusicController.Music.audiosource.Pause ();
	}
	
	
	public void adFinished()
	{
		string eventName = string.Empty;
		
		if (Application.loadedLevel != 2){
			eventName = "Get Free coin - Watch video successfull";
		}else{
			eventName = "Level - Watch video successfull";
		}
		
		SoundController.Sound.SoundResume ();
		MusicController.Music.audiosource.Play ();
		if (isViewed) {
			AddCoin (PelneVia.pelneVia.coinWatchVideo);

			PelneVia.pelneVia.SendEvent (eventName, "Get Free Coins", "Watching video");
		}
	}
	
	
	public void videoViewed (double timeWatched, double totalDuration) { 
		// A partial view leaves isViewed false, so adFinished grants no coins.
		isViewed = timeWatched >= totalDuration;
	}

	public void onCachedAdAvailable(){
		// Nothing changes when the cart has no watch-video button.
		if (CartController.cartController.watchVideo != null) {
			CartController.cartController.watchVideo.interactable = true;
			CartController.cartController.watchVideo.gameObject.SetActive (true);
			CartController.cartController.nodata.SetActive (false);
		}
	}

	public void AddCoin(int coin)
	{
		int num = PlayerPrefs.GetInt(Valuables.KEY_COIN, 0);
		// The new total is saved at once; the labels start from the old value and count up.
		PlayerPrefs.SetInt(Valuables.KEY_COIN, num+ coin);
		CoinText[0].text = num.ToString();
		CoinText[1].text = num.ToString();
		StartCoroutine (IEIncCoins (coin, num));
	}
	public void MinusCoin(int coin)
	{
		int num = PlayerPrefs.GetInt(Valuables.KEY_COIN, 0);
		num-=coin;
		//tru~ luon giá trị coin
		PlayerPrefs.SetInt (Valuables.KEY_COIN, num);
	}

	IEnumerator IEIncCoins(int coins, int start) {
		int oldcoins = start;
		yield return new WaitForSeconds(0.5f);
		for(int i =0; i< 20; i++){
			// Integer steps of coins / 20: 250 coins rises 12 per step to old+240, and the final
			// assignment below sets old+250.
			start += coins / 20;
			
			for (int j = 0; j < CoinText.Length; j++) {
				if(CoinText[j] != null){
					CoinText[j].text = start.ToString();
				}
			}
			yield return new WaitForSeconds (0.1f);
		}

		start = oldcoins + coins;
		
		for (int j = 0; j < CoinText.Length; j++) {
			if(CoinText[j] != null){
				CoinText[j].text = start.ToString();
			}
		}
	}
}
