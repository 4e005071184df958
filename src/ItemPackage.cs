/*
 * Keeps 24 slots, each holding an id and a count, with id -1 meaning empty. Counts are summed
 * across slots, adding stacks onto the first slot holding the id, and taking empties a slot once
 * its count drops to zero or below.
 */
using System.Linq;

// 背包: 前六格是快捷栏
public class ItemPackage
{
	public ItemPackageEntry[] itemEntrys = Enumerable.Range(0, 24).Select(i => new ItemPackageEntry()).ToArray();

	public ItemPackageEntry GetItemPackageEntry(int index)
	{
		return itemEntrys[index];
	}

	public int GetItemCount(int id)
	{
		return itemEntrys.Where(e => e.id == id).Sum(e => e.count);
	}

	// 叠在放着该物品的格子上, 否则放进第一个空格
	public void AddItem(int id, int count)
	{
		// When no slot holds the id and none is empty, First throws InvalidOperationException.
		ItemPackageEntry entry = itemEntrys.FirstOrDefault(e => e.id == id) ?? itemEntrys.First(e => e.id < 0);
		entry.id = id;
		entry.count += count;
	}

	public void TakeItem(int id, int count)
	{
		// Takes only from the first slot with the id, and throws when none holds it.
		ItemPackageEntry entry = itemEntrys.First(e => e.id == id);
		entry.count -= count;
		if (entry.count <= 0)
		{
			entry.id = -1;
			entry.durability = entry.maxDurability = 0;
		}
	}
}

public class ItemPackageEntry
{
	public int id = -1;
	public int count;
	public int durability;
	public int maxDurability;
}
