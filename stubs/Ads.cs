// Stand-ins for the ad services, not rebuilt: they show nothing, print each call and keep what was asked.
using System;
using UnityEngine;

public static class AdsManager
{
	public static bool bannerShown;

	public static int interstitials;

	public static void HideBanner()
	{
		Console.WriteLine("ad: HideBanner");
		bannerShown = false;
	}

	public static void ShowBanner()
	{
		Console.WriteLine("ad: ShowBanner");
		bannerShown = true;
	}

	public static void ShowAdmobInterstitial() => Console.WriteLine("ad: interstitial " + ++interstitials);
}

public class AdManager : MonoBehaviour
{
	public int adsShown;

	public void ShowAd(string zone) => Console.WriteLine("ad: Unity ad " + ++adsShown);
}
