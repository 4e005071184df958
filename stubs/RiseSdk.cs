// Stand-in for the RiseSdk ad service: no ad is shown; each one asked for is logged.
using UnityEngine;

public class RiseSdk
{
	public static RiseSdk Instance = new RiseSdk();

	public void ShowAd(string tag)
	{
		Debug.Log("RiseSdk: ad " + tag);
	}
}
