// Stand-in for the AdMob plug-in's GoogleMobileAd: no ad service is reached; an interstitial is
// only announced.
using System;

public static class GoogleMobileAd
{
	public static bool initialized;
	public static void Init() { initialized = true; }
	public static void StartInterstitialAd() { Console.WriteLine("Interstitial ad shows"); }
}
