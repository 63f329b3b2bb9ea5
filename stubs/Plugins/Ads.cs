// Stand-ins for the RevMob and Chartboost ad SDKs: no ad network here, an ad "shows" by logging it.
using System.Collections.Generic;
using UnityEngine;

public class RevMob
{
	public static int shown;

	public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
	{
		return new RevMob();
	}

	public void ShowFullscreen()
	{
		shown++;
		Debug.Log("RevMob fullscreen ad shown");
	}
}

public static class ChartboostAndroid
{
	public static int shown;

	public static void cacheInterstitial(string location) { }

	public static void showInterstitial(string location)
	{
		shown++;
		Debug.Log("Chartboost interstitial shown: " + location);
	}
}
