/// <summary>
/// Holds the player's coins, gems and current world id as static values, plus the drawing table
/// that Compound.drawingID indexes.
/// </summary>
public class GlobalData
{
	public static int coins;
	public static int gems;
	public static int worldID;
	public static CompoundDrawing[] drawingArray = { new CompoundDrawing { price = 50, moneyType = MoneyType.Coin } };
}

public enum MoneyType
{
	Coin,
	Gem,
}

// 从哪里跳到商店
public enum JumpType
{
	Coin,
	Gem,
	Drawing,
}
