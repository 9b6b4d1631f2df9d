// Stand-in for the AdMob wrapper: banners load at once; a loaded interstitial is shown and dismissed at once.
using System;
using System.Collections.Generic;
using UnityEngine;
public enum GADBannerSize { BANNER, SMART_BANNER }
public enum GoogleGender { Unknown, Male, Female }
public enum AndroidMonth { JANUARY, FEBRUARY, MARCH, APRIL, MAY, JUNE, JULY, AUGUST, SEPTEMBER, OCTOBER, NOVEMBER, DECEMBER }
public class GoogleMobileAdBanner {
	public int id;
	public bool ShowOnLoad = true, IsLoaded, IsOnScreen;
	public void Show() { IsOnScreen = IsLoaded; }
	public void Hide() { IsOnScreen = false; }
}
public static class GoogleMobileAd {
	static readonly Dictionary<int, GoogleMobileAdBanner> banners = new Dictionary<int, GoogleMobileAdBanner>();
	static int lastId;
	static bool interstitial;
	public static Action OnInterstitialOpened = delegate { }, OnInterstitialClosed = delegate { };
	public static bool IsInited { get; private set; }
	public static void Init() { IsInited = true; }
	/// <summary>
	/// These targeting setters ignore their arguments, unlike the wrapper, which adds them to its
	/// ad requests.
	/// </summary>
	public static void SetGender(GoogleGender gender) { }
	public static void AddKeyword(string keyword) { }
	public static void SetBirthday(int year, AndroidMonth month, int day) { }
	public static void TagForChildDirectedTreatment(bool tag) { }
	/// <summary>
	/// Anchor and size are ignored here, while the wrapper uses them to place and size the banner.
	/// </summary>
	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) {
		var b = new GoogleMobileAdBanner { id = ++lastId, IsLoaded = true };
		return banners[b.id] = b;
	}
	public static void DestroyBanner(int id) {
		if (banners.Remove(id, out var b)) b.IsLoaded = b.IsOnScreen = false;
	}
	public static void LoadInterstitialAd() { interstitial = true; }
	public static void ShowInterstitialAd() {
		if (!interstitial) return;
		interstitial = false;
		OnInterstitialOpened();
		OnInterstitialClosed();
	}
}
