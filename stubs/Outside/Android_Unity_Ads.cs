// Stand-in for the ad bridge (not an ad service): shows no ad and prints what was asked.
using UnityEngine;

public static class Android_Unity_Ads
{
	public static int ChaPing_Id;

	public static void HengFuShow(int id) { Debug.Log("ad: banner " + id + " shown"); }

	public static void HengFuClose(int id) { Debug.Log("ad: banner " + id + " closed"); }

	public static void ChaPingShow() { Debug.Log("ad: interstitial " + ChaPing_Id + " shown"); }
}
