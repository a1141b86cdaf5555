// Stand-in for the ad networks' plug-in (banner, interstitials, rewarded video): nothing is shown, each
// change of what would be on screen is written as an "ad:" line. A rewarded video watched to its end would
// set fuel_on_videoad or coin_on_videoad; this stand-in never sets them, a run or a test does.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static bool fuel_on_videoad;          // a video for the fuel refill was watched to its end
	public static bool coin_on_videoad;          // a video for the cash reward was watched to its end

	static AdsManager shared;
	bool banner;                                 // the banner is on screen
	bool heyzap;                                 // the heyzap interstitial is on screen

	public static AdsManager SharedObject()
	{
		if (!shared)
		{
			var ads = new GameObject("AdsManager");
			DontDestroyOnLoad(ads);
			shared = ads.AddComponent<AdsManager>();
		}
		return shared;
	}

	public void ShowBanner()
	{
		if (!banner) print_ad("banner shown");
		banner = true;
	}

	public void HideBanner()
	{
		if (banner) print_ad("banner hidden");
		banner = false;
	}

	public void ShowAdmobInterstitial()
	{
		print_ad("admob interstitial shown");
	}

	public void ShowUnityADS()
	{
		print_ad("video shown");
	}

	public void ShowHeyzapInterstitial()
	{
		heyzap = true;
		print_ad("heyzap interstitial shown");
	}

	public void HideHeyzapInterstitial()
	{
		if (heyzap) print_ad("heyzap interstitial hidden");
		heyzap = false;
	}

	static void print_ad(string what)
	{
		Engine.output.WriteLine("ad: " + what);
	}
}
