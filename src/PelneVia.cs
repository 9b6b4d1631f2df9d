/*
 * Persistent singleton that holds promotion, sharing and reward settings and wraps ad, analytics
 * and rating calls. Start initializes AdMob with a banner, then Vungle video ads and a Google
 * Analytics session. Most ad and analytics calls sit in empty catch blocks, so their failures are
 * silently ignored. The interstitial open and close callbacks pause and resume sound and music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PelneVia : MonoBehaviour{
	
	private const float INTERSTITIAL_DELAY = 2f;
	public string packageName;
	public static PelneVia pelneVia;
	
	public string RateURL;
	
	public List<MoreVo> MoreApp;
	public List<InstallItem> InstallApp;
	public CrossPromotionVo promition;
	
	public GoogleAnalyticsV4 GA;
	public bool _isInterstitialshow = false;
	public TextAnchor textAnchor =  TextAnchor.LowerCenter;
	public GADBannerSize bannerSize = GADBannerSize.BANNER;
	public string rate_condition = "10";
	private GoogleMobileAdBanner banner;
	
	//VideoAd
	public VungleController VideoAds;
	
	public FacebookShare facebookShare;
	
	public TwiterShare twiterShare;
	
	public string facebookInviteMessage;
	
	public RateReward rateReward;

	public int coinWatchVideo=Valuables.FREECOIN_WATCH_VIDEO;
    private static System.DateTime lastShowTime;
    int ShowCount = 0;
	#region static behavior
	/// <summary>
	/// A later instance, such as one in a reloaded scene, destroys its own GameObject, so pelneVia
	/// keeps pointing at the first instance.
	/// </summary>
	private void Awake () { 
		if(pelneVia == null)
		{
			DontDestroyOnLoad(gameObject);
			pelneVia = this;            
		}
		else if(pelneVia != this)
		{	
			Destroy(gameObject);
		}
	}
	#endregion
	
	void Start(){
		
		InitAdmob ();
		VideoAds.InitVungle ();
		
		
		try{
			GA.StartSession ();
		}catch{
			

		}
		
		if(SocialController.instance == null) SocialController.instance = new SocialController();

	}
	
	public void Rate(){
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=" + packageName);
	}
	
	
	void InitAdmob(){
		
		// Init is skipped if the plugin is already initialized; the targeting settings and
		// callbacks are applied on every call.
		if(!GoogleMobileAd.IsInited){
			
			GoogleMobileAd.Init();
		}
		GoogleMobileAd.SetGender(GoogleGender.Male);
		GoogleMobileAd.AddKeyword("game");
		GoogleMobileAd.SetBirthday(1989, AndroidMonth.MARCH, 18); // set birthday
		GoogleMobileAd.TagForChildDirectedTreatment(false);
		GoogleMobileAd.OnInterstitialOpened = OnInterstitialOpened;
		GoogleMobileAd.OnInterstitialClosed = OnInterstitialClosed;
		
		RequestBanner();
	}
	
	public void RequestBanner(){
		
		try{
			
			banner = GoogleMobileAd.CreateAdBanner(textAnchor, bannerSize);
			
			// The banner stays hidden after loading until ShowBanner is called. If creation
			// throws, banner stays null, and later banner calls fail quietly inside their catch
			// blocks.
			banner.ShowOnLoad = false;
			
		}catch{}
	}
	
	public void RequestInterstitial(){
		try{
			
			if(!_isInterstitialshow){
				
				GoogleMobileAd.LoadInterstitialAd();
				
			}
			
		}catch{}
	}
	
	public void ShowInterstitial(){
		try{

			Debug.Log("ShowInterstitial ");
			GoogleMobileAd.ShowInterstitialAd();

			// Each show attempt that does not throw resets the flag and increments ShowCount.
			_isInterstitialshow = false;
			ShowCount++;
		}catch{}
		
	}
	
	public void ShowBanner(){
		Debug.Log("ShowBanner");
		try{
			// A banner that has not loaded yet is left alone, so an early call has no effect.
			if(banner.IsLoaded)
			{
				banner.ShowOnLoad = true;
				banner.Show();
			}
		}catch{}
	}
	
	public void HideBanner(){
		Debug.Log("HideBanner");
		try{
			
			if(banner.IsLoaded || banner.IsOnScreen){
				
				banner.ShowOnLoad = false;
				banner.Hide();
			}
		}catch{}
	}
	
	public void DestroyAds(){
		
		try{	

			GoogleMobileAd.DestroyBanner (banner.id);
		}catch{}
	}

	public void OnInterstitialClosed(){
		SoundController.Sound.SoundResume();
		MusicController.Music.audiosource.Play();
	}

	public void OnInterstitialOpened(){
		SoundController.Sound.SoundPause();
		MusicController.Music.audiosource.Pause();
	}
	
	
	public void SendEvent(string label, string category="Social", string eventAction="Click"){
		try{
			
			// Every event carries value 1, and category and action default to Social and Click.
			GA.LogEvent (new EventHitBuilder().SetEventAction (eventAction).SetEventCategory (category).SetEventLabel (label).SetEventValue (1).Validate ());
			
		}catch{}
	}
	
	public bool isHaveInstallItem(){
		for(int i = 0; i < pelneVia.InstallApp.Count; i++){
			// Returns true as soon as any item offers coins and has no installed-<installUrl> flag
			// in PlayerPrefs. An empty list gives false.
			if(PlayerPrefs.GetInt("installed-"+pelneVia.InstallApp[i].installUrl,0) == 0 && InstallApp[i].coin > 0)
			{
				return true;
			}
		}
		return false;
	}
	
	public bool IsInternetConnection(){
		bool isInternetConnection = false;
		// Checks only the reported reachability type, so NotReachable is the only false case.
		if(Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork ||
		   Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork){
			isInternetConnection = true;
		}
		return isInternetConnection;
	}

	public IEnumerator HandleSetEnableGetFreeButton(GameObject obj, int secondsForLoadVideo = 30){
		int count = 0;
		// Polls once a second for at most secondsForLoadVideo seconds. With the default of 30, the
		// button may stay unchanged for about 30 s before it is set.
		while(!Vungle.isAdvertAvailable() && count < secondsForLoadVideo){
			count++;
			yield return new WaitForSeconds(1);
		}
		// The button is shown only when an ad is ready and the video reward is positive; otherwise
		// it is hidden.
		if(Vungle.isAdvertAvailable() && pelneVia.coinWatchVideo > 0){
			obj.SetActive(true);
		} else {
			obj.SetActive(false);
		}
		yield return null;
	}
}
