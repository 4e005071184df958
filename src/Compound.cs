// 配方
public class Compound
{
	public int id;
	public int itemTo;
	public int itemToCount;
	public int[] itemFromList;
	public int[] itemNeedCountList;
	public bool needFurnance;
	public bool needOven;
	public bool needCraftingTable;
	/// <summary>
	/// -1 means no drawing is needed; any other value indexes GlobalData.drawingArray.
	/// </summary>
	public int drawingID = -1;

	// 不需要图纸, 或图纸已解锁
	public bool IsDrawingOK()
	{
		// Recipe 3 has drawingID 0, so it can be made only after drawingArray[0] is unlocked.
		return drawingID < 0 || GlobalData.drawingArray[drawingID].unlocked;
	}

	/// <summary>
	/// Requires drawingID to be at least 0; -1 is out of range.
	/// </summary>
	public void UnlockDrawing()
	{
		GlobalData.drawingArray[drawingID].unlocked = true;
	}
}

// 图纸
public class CompoundDrawing
{
	public int price;
	public MoneyType moneyType;
	public bool unlocked;
}
