/*
 * Shows the full-screen ad through RiseSdk only when show is true; false does nothing.
 */
using UnityEngine;

public class AdDisplayManager : MonoBehaviour
{
	public void ShowFullScreenAd(bool show)
	{
		if (show)
			RiseSdk.Instance.ShowAd("full_screen");
	}
}
