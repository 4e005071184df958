/*
 * Holds the fixed recipe list and looks recipes up. GetCompund searches by id rather than by
 * position and gives null when no recipe has that id.
 */
using System.Collections.Generic;

public class CompundTable
{
	/// <summary>
	/// Item ids follow Item.itemPropertyList: recipe 1 turns two Sticks (2) and three Stones (1)
	/// into one Pickaxe (4) and needs a crafting table, while recipe 0 makes four Sticks from one
	/// Wood.
	/// </summary>
	public static List<Compound> availableCompounds = new List<Compound>
	{
		new Compound { id = 0, itemTo = 2, itemToCount = 4, itemFromList = new[] { 0 }, itemNeedCountList = new[] { 1 } },
		new Compound { id = 1, itemTo = 4, itemToCount = 1, itemFromList = new[] { 2, 1 }, itemNeedCountList = new[] { 2, 3 }, needCraftingTable = true },
		new Compound { id = 2, itemTo = 3, itemToCount = 1, itemFromList = new[] { 0 }, itemNeedCountList = new[] { 1 }, needFurnance = true },
		new Compound { id = 3, itemTo = 5, itemToCount = 1, itemFromList = new[] { 2, 1 }, itemNeedCountList = new[] { 1, 2 }, drawingID = 0 },
	};

	public static Compound GetCompund(int id)
	{
		return availableCompounds.Find(c => c.id == id);
	}

	public static int GetAvailableCount()
	{
		return availableCompounds.Count;
	}
}
