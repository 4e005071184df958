// Stand-in for the Unity engine: the scene objects, components and helpers that src/ calls, with no drawing, sound or physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		// 复制物体及其子物体和组件, 复制体内的引用指向复制体
		public static GameObject Instantiate(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			Copy(original.transform, map);
			foreach (Object copy in map.Values)
				for (Type t = copy.GetType(); t != typeof(object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, Remap(f.GetValue(copy), map));
			return (GameObject)map[original];
		}

		static void Copy(Transform t, Dictionary<Object, Object> map)
		{
			// The copy keeps the original's name in this stub, whereas Unity appends "(Clone)".
			map[t.gameObject] = (Object)t.gameObject.MemberwiseClone();
			foreach (Component c in t.gameObject.components)
				map[c] = (Object)c.MemberwiseClone();
			foreach (Transform child in t.children)
				Copy(child, map);
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o)
				return map.GetValueOrDefault(o, o);
			if (!(value is IEnumerable<Object>))
				return value;
			var list = (IList)(value is Array a ? a.Clone() : Activator.CreateInstance(value.GetType(), value));
			for (int i = 0; i < list.Count; i++)
				list[i] = Remap(list[i], map);
			return list;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public List<Transform> children = new List<Transform>();
		Transform mParent;
		public Transform parent
		{
			get { return mParent; }
			set { mParent?.children.Remove(this); mParent = value; value?.children.Add(this); }
		}
	}

	public class GameObject : Object
	{
		static readonly List<GameObject> all = new List<GameObject>();
		public List<Component> components = new List<Component>();
		public Transform transform;
		public bool active = true;
		public bool activeSelf { get { return active; } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className)
		{
			return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
		}

		Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		// 调用每个组件上的同名方法 (私有的也可以)
		public void SendMessage(string method)
		{
			// A method that no component has is skipped silently here, whereas Unity's SendMessage
			// logs an error when there is no receiver.
			foreach (Component c in components.ToArray())
				c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(c, null);
		}

		// 按名字或路径 (a/b/c) 查找, 后建的优先
		public static GameObject Find(string path)
		{
			// This stub also finds inactive objects, unlike Unity's GameObject.Find, which returns
			// only active ones.
			for (int i = all.Count - 1; i >= 0; i--)
			{
				string p = "";
				for (Transform t = all[i].transform; t != null; t = t.parent)
					p = "/" + t.gameObject.name + p;
				if (p.EndsWith("/" + path))
					return all[i];
			}
			return null;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	// 只在本次运行中保存
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
		public static string GetString(string key, string defaultValue) { return prefs.GetValueOrDefault(key, defaultValue); }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Application
	{
		/// <summary>
		/// This stub uses a folder under the system temp path, not Unity's per-application data
		/// folder.
		/// </summary>
		public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "BlockCraft")).FullName;
	}
}
