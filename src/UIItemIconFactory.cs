/*
 * Maps item ids to sprite names by array index and exposes itself through instance once Awake
 * runs.
 */
using UnityEngine;

public class UIItemIconFactory : MonoBehaviour
{
	public static UIItemIconFactory instance;
	// 按物品 id
	public string[] spriteNames = { "wood", "stone", "stick", "charcoal", "pickaxe", "sword" };

	void Awake()
	{
		instance = this;
	}
}
