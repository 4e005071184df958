/*
 * On click, hands the craft entry on this object's parent to the crafting tab as its selection.
 */
using UnityEngine;

// 点击合成列表的一行
public class UICompoundSelectButtonEvent : MonoBehaviour
{
	public NewUITabCrafting uiTabCrafting;

	public void OnClick()
	{
		uiTabCrafting.SetSelectItem(transform.parent.GetComponent<NewUIItemCraftEntry>());
	}
}
