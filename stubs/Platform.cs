// Stand-in for the native bridge to Flurry analytics: each event is logged.
using UnityEngine;

public class Platform
{
	public static void FlurryPurchaseJump(int from)
	{
		Debug.Log("Flurry: purchase jump from " + from);
	}
}
