// Stand-in for the ad services (video, interstitial and Chartboost ads): it shows no ad and only
// records each request, so that a run can show what the game asked for.
using System.Collections.Generic;

public class AdManager
{
	public static AdManager instence = new AdManager();
	internal List<string> requests = new List<string>();

	public void InitialAds () { requests.Add("InitialAds"); }
	public void ShowInterstitial () { requests.Add("ShowInterstitial"); }
	public void ShowChartBoost () { requests.Add("ShowChartBoost"); }
	public void ShowUnityAd () { requests.Add("ShowUnityAd"); }
}
