/*
 * Selection state is the imgSelected sprite's enabled flag itself, so IsSelected reads back
 * exactly what the setters wrote.
 */
using UnityEngine;

// 可选中的格子: 选中时显示选中图
public class NewUISelectEntry : NewUIBase
{
	public UISprite imgSelected;

	public void SetSelected()
	{
		imgSelected.enabled = true;
	}

	public void SetUnselected()
	{
		imgSelected.enabled = false;
	}

	public bool IsSelected()
	{
		return imgSelected.enabled;
	}
}
