/*
 * Judges and performs crafting against World.instance.itemPackage. A locked drawing is reported
 * before missing materials. The number of possible crafts is the smallest whole ratio of held to
 * needed over all ingredients, and Convert takes each ingredient before adding the product.
 */
using System.Linq;

// 用背包里的材料合成物品
public class ItemConverter
{
	public enum ConvertType
	{
		CraftOK,
		DrawingLocked,
		MaterialShort,
	}

	public int GetConvertType(Compound c, bool isInFurnace)
	{
		if (!c.IsDrawingOK())
			return (int)ConvertType.DrawingLocked;
		return GetCanConvertCompoundCount(c) > 0 ? (int)ConvertType.CraftOK : (int)ConvertType.MaterialShort;
	}

	// 背包里的材料够合成几次
	public int GetCanConvertCompoundCount(Compound c)
	{
		// Integer division per ingredient: with 5 Sticks and 7 Stones, recipe 1 gives min(5/2,
		// 7/3) = min(2, 2) = 2.
		return c.itemFromList.Select((id, i) => World.instance.itemPackage.GetItemCount(id) / c.itemNeedCountList[i]).Min();
	}

	public void Convert(Compound c)
	{
		// Nothing is taken or added unless at least one full craft is possible.
		if (GetCanConvertCompoundCount(c) <= 0)
			return;
		for (int i = 0; i < c.itemFromList.Length; i++)
			World.instance.itemPackage.TakeItem(c.itemFromList[i], c.itemNeedCountList[i]);
		World.instance.itemPackage.AddItem(c.itemTo, c.itemToCount);
	}

	// 能合成的排在前面
	public void SortCompounds(Compound[] compounds)
	{
		// OrderBy is stable, so craftable recipes move to the front while keeping their order, and
		// the sorted copy is written back into the same array.
		compounds.OrderBy(c => GetConvertType(c, false) != (int)ConvertType.CraftOK).ToArray().CopyTo(compounds, 0);
	}
}
