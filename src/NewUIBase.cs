/*
 * Base panel that shows or hides its whole object through NGUITools.SetActive; subclasses override
 * to add steps.
 */
using UnityEngine;

// 界面基类
public class NewUIBase : MonoBehaviour
{
	public virtual void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}

	public virtual void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
