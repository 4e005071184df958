// Stand-in for NGUI: the widgets hold what they would draw; nothing is drawn or animated.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1;
}

public class UILabel : UIWidget
{
	public string text = "";
}

// 输入框: 显示它的值; 值改变时运行 onChange, 如同打字
public class UIInput : UILabel
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public string value
	{
		get { return text; }
		set { if (text != value) { text = value; EventDelegate.Execute(onChange); } }
	}
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public Color hover = Color.white;
	public Color pressed = Color.grey;
	public bool isEnabled = true;
	/// <summary>
	/// This stub does nothing here, whereas NGUI's UIButton changes the button's colour to match
	/// its state.
	/// </summary>
	public void UpdateColor(bool shouldBeEnabled, bool immediate) { }
}

public class EventDelegate
{
	public delegate void Callback();
	Callback callback;
	public EventDelegate(Callback call) { callback = call; }
	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list)
			d.callback();
	}
}

public class UIPanel : MonoBehaviour
{
	public void RebuildAllDrawCalls() { }
}

public class UIScrollView : MonoBehaviour
{
	public void ResetPosition() { }
}

public class UITweener : MonoBehaviour
{
	public void ResetToBeginning() { }
	public void PlayForward() { }
}

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state) { go.SetActive(state); }

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		go.transform.parent = parent.transform;
		return go;
	}
}
