/*
 * Shop panel that shows the coin page or the gem page and keeps a callback that runs when the
 * panel is hidden.
 */
using UnityEngine;

// 商店: 金币页或宝石页, 关闭时运行回调
public class NewUIInAppPurchase : NewUIBase
{
	public GameObject coinPage;
	public GameObject gemPage;
	/// <summary>
	/// The callback stays set after Hide, so it runs on every Hide until the next Show replaces it;
	/// null means nothing runs.
	/// </summary>
	private EventDelegate.Callback callback;

	public void Show(MoneyType moneyType, EventDelegate.Callback callback)
	{
		this.callback = callback;
		base.Show();
		// Exactly one page is active for a given MoneyType.
		NGUITools.SetActive(coinPage, moneyType == MoneyType.Coin);
		NGUITools.SetActive(gemPage, moneyType == MoneyType.Gem);
	}

	public override void Hide()
	{
		base.Hide();
		if (callback != null)
			callback();
	}
}
