// 购买确认
public class NewUIPurchaseComfirmation : NewUIBase
{
	public UILabel txtContent;
	public UILabel txtPrice;
	private int price;
	private MoneyType moneyType;
	private EventDelegate.Callback callback;
	private JumpType jumpType;

	/// <summary>
	/// Stores the price, currency, callback and jump type for OnOK to use later.
	/// </summary>
	public void Show(string text, int price, MoneyType moneyType, EventDelegate.Callback callback, JumpType jumpType)
	{
		this.price = price;
		this.moneyType = moneyType;
		this.callback = callback;
		this.jumpType = jumpType;
		txtContent.text = text;
		txtPrice.text = price.ToString();
		base.Show();
	}

	// 钱够就付钱, 不够就打开商店
	public void OnOK()
	{
		// The panel hides first, whatever the outcome.
		Hide();
		// With a price of 50 coins and 60 held, coins become 10 and the callback runs. With 40
		// held, the shop opens on the coin page with no callback, and Platform.FlurryPurchaseJump
		// gets the jump type as a number, for example 2 for Drawing.
		if (moneyType == MoneyType.Coin && GlobalData.coins >= price)
		{
			GlobalData.coins -= price;
			callback();
		}
		else if (moneyType == MoneyType.Gem && GlobalData.gems >= price)
		{
			GlobalData.gems -= price;
			callback();
		}
		else
		{
			GameSceneController.instance.uiInAppPurchase.Show(moneyType, null);
			Platform.FlurryPurchaseJump((int)jumpType);
		}
	}
}
