/*
 * Supplies do-nothing defaults for tabs: a null error message, no item creation and no level
 * limit.
 */
using UnityEngine;

// 物品列表基类
public class NewUITabBase : NewUIBase
{
    public UIPanel uiPanel;  

	/// <summary>
	/// Returning null means no error.
	/// </summary>
	public virtual string GetErrorMessage()
	{
		return null;
	}
	
	public virtual void InstanceItems()
	{
		
	}
	
	public virtual bool IsLevelLimited()
	{
		return false;
	}
	
	public override void Show ()
	{
		base.Show ();
	}
}
