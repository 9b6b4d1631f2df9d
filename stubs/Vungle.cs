// Stand-in for the Vungle video-ad SDK: an ad is cached at init and again after each one played.
using System;
public static class Vungle {
	const double Length = 15;
	public static bool noAds; // set by tests only: no ad is ever available
	public static bool skip; // set by tests only: the user closes the ad halfway
	static bool cached;
	public static event Action onAdStartedEvent, onAdEndedEvent, onCachedAdAvailableEvent;
	public static event Action<double, double> onAdViewedEvent;
	public static void init(string androidId, string iosId) { cached = !noAds; }
	public static bool isAdvertAvailable() { return cached && !noAds; }
	public static void playAd(bool incentivized, string user) {
		if (!isAdvertAvailable()) return;
		cached = false;
		onAdStartedEvent?.Invoke();
		onAdViewedEvent?.Invoke(skip ? Length / 2 : Length, Length);
		onAdEndedEvent?.Invoke();
		cached = !noAds;
		if (cached) onCachedAdAvailableEvent?.Invoke();
	}
}
