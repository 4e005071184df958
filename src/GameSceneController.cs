/*
 * Lets other code reach the scene's panels through the static instance, which is set when Awake
 * runs.
 */
using UnityEngine;

public class GameSceneController : MonoBehaviour
{
	public static GameSceneController instance;
	public AdDisplayManager adDisplayManager;
	public NewUIInAppPurchase uiInAppPurchase;
	public NewUIBase uiPause;
	public NewUIPackage uiPackage;
	public NewUIPurchaseComfirmation uiPurchaseComfirmation;

	void Awake()
	{
		// Until Awake runs, instance stays null.
		instance = this;
	}
}
