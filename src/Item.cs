/// <summary>
/// Describes each item kind by a type, a name and a short text. itemPropertyList is indexed by item
/// id, so Wood is 0 and Sword is 5, the same order as the sprite names in UIItemIconFactory and the
/// ids used in recipes.
/// </summary>
public class Item
{
	public enum ItemType
	{
		Material,
		Tool,
		Weapon,
	}

	public class Description
	{
		public string name;
		public string brief;
	}

	public ItemType itemType;
	public Description description;

	public Item(ItemType itemType, string name, string brief)
	{
		this.itemType = itemType;
		description = new Description { name = name, brief = brief };
	}

	// 按物品 id
	public static Item[] itemPropertyList =
	{
		new Item(ItemType.Material, "Wood", "Cut from trees."),
		new Item(ItemType.Material, "Stone", "Dug from the ground."),
		new Item(ItemType.Material, "Stick", "Made from wood."),
		new Item(ItemType.Material, "Charcoal", "Burnt wood, made in a furnace."),
		new Item(ItemType.Tool, "Pickaxe", "Digs stone faster."),
		new Item(ItemType.Weapon, "Sword", "Hits harder than a hand."),
	};
}
