/*
 * Drives the home screen's back-button states: a one-time full-screen promotion, the more-apps
 * panel, and quitting. Start tries to show the promotion and hides the banner. Escape closes
 * whichever view State names, and quits the app when none is open.
 */
using UnityEngine;
using UnityEngine.UI;

public class VGAdsController : MonoBehaviour {
	
	public GameObject FullScreen;
	public GameObject MoreApp;
	
	/// <summary>
	/// Static, so the promotion is shown at most once per process, even when the home scene
	/// reloads.
	/// </summary>
	public static bool isFirstTime = false;
	
	public enum HomeState {
		NOTHING,
		FULLSCREEN,
		MOREAPP
	}
	public HomeState State = HomeState.NOTHING;
	public HomeState LastState = HomeState.NOTHING;
	
	void Start () {
		
		ShowFullScreen ();
		PelneVia.pelneVia.HideBanner ();
		
	}
	
	void Update()
	{
		
		if(Input.GetKeyDown(KeyCode.Escape) ){			
			BackPress();
		}
		
		
	}
	
	private void BackPress(){
		
		switch(State){
			
		case HomeState.FULLSCREEN:
			
			CloseFullScreen();
			break;			
		case HomeState.MOREAPP:
			
			MoreAppHide();
			break;
		case HomeState.NOTHING:
			
			Application.Quit();
			break;
			
			
		}
		
	}
	
	private void ShowFullScreen(){
		
		if(!isFirstTime){
			
			// Without both a sprite and a URL, the promotion is skipped and State stays NOTHING.
			if(PelneVia.pelneVia.promition.image != null && !string.IsNullOrEmpty(PelneVia.pelneVia.promition.url)){
				isFirstTime = 	true;
				State  = HomeState.FULLSCREEN;
				FullScreen.transform.GetChild(0).GetComponent<Image>().sprite=PelneVia.pelneVia.promition.image;
				FullScreen.SetActive(true);
				
			}
			
		}
		
		
	}
	
	public void ClickImageFull(){
		
		
		Application.OpenURL(PelneVia.pelneVia.promition.url);
		CloseFullScreen();
		
		
	}
	
	public void CloseFullScreen(){
		
		Destroy(FullScreen);
		State = HomeState.NOTHING;
		
	}
	
	public void MoreAppShow(){
		
		// LastState lets MoreAppHide return to whatever was open before, such as the promotion.
		LastState = State;
		State = HomeState.MOREAPP;
		this.MoreApp.SetActive (true);
		this.MoreApp.GetComponent<MoreApp> ().ShowMoreApp ();
		
	}
	
	public void MoreAppHide(){
		
		State = LastState;
		
		this.MoreApp.GetComponent<MoreApp>().HideMoreApp();
		
	}
	
	public void ExitOK(){
		Application.Quit();
	}
	
}
