/*
 * Keeps exactly one tab marked and reports each change with the previous and new index; the
 * previous index is -1 on the first call.
 */
using UnityEngine;

public class NewUITabHolder : MonoBehaviour
{
	public delegate void ChangeTab(int fromIndex, int toIndex);
	public ChangeTab eventChangeTab;
	public NewUISelectEntry[] tabs;
	private int currentSelect = -1;

	public void SetSelect(int index)
	{
		for (int i = 0; i < tabs.Length; i++)
		{
			if (i == index)
				tabs[i].SetSelected();
			else
				tabs[i].SetUnselected();
		}
		int fromIndex = currentSelect;
		currentSelect = index;
		// eventChangeTab must be set before the first call, because invoking a null delegate
		// throws.
		eventChangeTab(fromIndex, index);
	}
}
