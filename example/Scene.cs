using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

// The game scene as Unity loads it: each root named after its component's class, each child after the field that holds it.
public class Scene
{
	/// <summary>
	/// Array fields are filled only when their name is listed here, with that many children named
	/// after the field plus an index. For example, itemEntrys gets itemEntrys0 to itemEntrys5; an
	/// unlisted array field keeps its initial value.
	/// </summary>
	static readonly Dictionary<string, int> arraySizes = new Dictionary<string, int>
	{
		["itemEntrys"] = 6, ["imgShootMagic"] = 4, ["imgGainMagic"] = 4, ["imgMaterialIcons"] = 3, ["txtMaterialNums"] = 3, ["tabs"] = 3,
	};
	/// <summary>
	/// The constructor reads roots by position in this order (0 HUD, 2 package, 4 confirmation, 6
	/// game, 7 world), so reordering breaks it. Build also skips fields of these types, so such
	/// references are set by hand.
	/// </summary>
	static readonly Type[] rootTypes =
	{
		typeof(NewUIPlaying), typeof(NewUIPlayerStatus), typeof(NewUIPackage), typeof(NewUIInAppPurchase), typeof(NewUIPurchaseComfirmation),
		typeof(NewUIBase), typeof(GameSceneController), typeof(World), typeof(UIItemIconFactory), typeof(CameraController),
		typeof(TutorialManager), typeof(MissionController), typeof(AudioManager),
	};
	public readonly List<GameObject> roots = new List<GameObject>();
	public NewUIPlaying hud;
	public NewUIPlayerStatus status;
	public NewUIPackage package;
	public NewUITabCrafting crafting;
	public NewUIPurchaseComfirmation confirmation;
	public GameSceneController game;
	public World world;

	public Scene()
	{
		// With no parent, each root is a top-level object named after its class.
		foreach (Type type in rootTypes)
			roots.Add(Build(type.Name, type, null).gameObject);
		hud = roots[0].GetComponent<NewUIPlaying>();
		status = roots[1].GetComponent<NewUIPlayerStatus>();
		package = roots[2].GetComponent<NewUIPackage>();
		// NewUITabCrafting is not a root type, so Build already made it as a child of the package
		// object.
		crafting = package.uiTabCrafting;
		confirmation = roots[4].GetComponent<NewUIPurchaseComfirmation>();
		game = roots[6].GetComponent<GameSceneController>();
		world = roots[7].GetComponent<World>();

		// 指向其它根物体的引用, 和不在场景里的预制体
		status.extraPlayerStatus = (NewUIPlayerStatus)Build("extraPlayerStatus", typeof(NewUIPlayerStatus), status.transform);
		crafting.uiPackage = package;
		// Build skips fields starting with "prefab", so this object is made here without a parent;
		// Tree never reaches it, but GameObject.Find still does.
		crafting.prefabItemList = Build("NewUIItemCraftEntry", typeof(NewUIItemCraftEntry), null).gameObject;
		game.uiPackage = package;
		game.uiInAppPurchase = roots[3].GetComponent<NewUIInAppPurchase>();
		game.uiPurchaseComfirmation = confirmation;
		game.uiPause = roots[5].GetComponent<NewUIBase>();
		// objBtMount is a GameObject field, so Build gave it only a placeholder UISprite; each
		// added UIButton prints its own line in Screen while the object is shown.
		hud.objBtMount.AddComponent<UIButton>();
		hud.objBtMount.AddComponent<UIButton>();
		foreach (NewUIItemPackageEntry entry in hud.itemEntrys)
			entry.SetUnselected();
		// 开始时关着的界面 (背包, 商店, 确认, 暂停) 和 HUD 部件
		foreach (GameObject go in roots.GetRange(2, 4).Concat(new[] { hud.statusHealth, hud.statusFood, hud.objBtJump, hud.objBtMount }))
			go.SetActive(false);
		// Only the components are disabled and their objects stay active, so Screen omits these
		// widgets but still walks their children.
		hud.dropPercentageMask.enabled = hud.missionHint.enabled = hud.bossHealthBack.enabled = hud.bossHealthFore.enabled = hud.imgDismount.enabled = false;

		// Added before Awake and Start, so WorldInfoManager.GetCurWorldInfo(GlobalData.worldID)
		// finds an entry during them.
		WorldInfoManager.worldInfoList.Add(new WorldInfo { id = GlobalData.worldID });
		// Every object gets Awake before any gets Start. Results are not filtered by shown, so
		// objects hidden above receive both messages too.
		foreach (string message in new[] { "Awake", "Start" })
			foreach (GameObject root in roots)
				foreach (var node in Tree(root, root.name, true))
					node.go.SendMessage(message);
	}

	// 一个物体和它的组件, 组件的字段各是一个子物体 (GameObject 字段是一张空白占位图)
	static Component Build(string name, Type type, Transform parent)
	{
		// The constructor records the object in the stub's global list, which GameObject.Find
		// searches.
		var go = new GameObject(name);
		go.transform.parent = parent;
		// A null type gives an object with only its Transform, which is returned as the component.
		Component component = type == null ? go.transform : go.AddComponent(type.Name);
		foreach (FieldInfo f in component.GetType().GetFields())
		{
			Type fieldType = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Skips non-Unity-object fields, root types, prefabs and statics. It also skips fields
			// declared in namespaced classes; without this, the inherited Component.gameObject
			// would be overwritten with a new child.
			if (!typeof(Object).IsAssignableFrom(fieldType) || rootTypes.Contains(fieldType) || f.Name.StartsWith("prefab") || f.IsStatic || f.DeclaringType.Namespace != null)
				continue;
			if (!f.FieldType.IsArray)
				f.SetValue(component, Child(f.Name, fieldType, go.transform));
			else if (arraySizes.TryGetValue(f.Name, out int size))
			{
				// For example, imgShootMagic makes four children, imgShootMagic0 to
				// imgShootMagic3, each built through Child.
				Array array = Array.CreateInstance(fieldType, size);
				for (int i = 0; i < size; i++)
					array.SetValue(Child(f.Name + i, fieldType, go.transform), i);
				f.SetValue(component, array);
			}
		}
		return component;
	}

	/// <summary>
	/// A GameObject field becomes an object holding a blank UISprite, a Transform field becomes a
	/// bare object, and any other type becomes an object holding that component, built recursively
	/// by Build.
	/// </summary>
	static object Child(string name, Type type, Transform parent)
	{
		if (type == typeof(GameObject))
			return Build(name, typeof(UISprite), parent).gameObject;
		return Build(name, type == typeof(Transform) ? null : type, parent);
	}

	/// <summary>
	/// Yields each object before its children, with a slash path from the root that matches the
	/// form GameObject.Find accepts.
	/// </summary>
	static IEnumerable<(GameObject go, string path, bool shown)> Tree(GameObject go, string path, bool shown)
	{
		// An object counts as shown only if it and every ancestor are active, so the children of a
		// closed panel stay off the screen.
		shown &= go.activeSelf;
		yield return (go, path, shown);
		foreach (Transform child in go.transform.children)
			foreach (var node in Tree(child.gameObject, path + "/" + child.gameObject.name, shown))
				yield return node;
	}

	// 每个显示着的文字, 图片和按钮一行
	public string Screen()
	{
		var screen = new StringBuilder("== screen ==\n");
		foreach (GameObject root in roots)
			foreach (var node in Tree(root, root.name, true).Where(n => n.shown))
				foreach (Component c in node.go.components)
				{
					// UIInput derives from UILabel, so input boxes print their text through this
					// branch.
					if (c is UILabel label && label.enabled)
						screen.AppendLine(node.path + " \"" + label.text + "\"");
					else if (c is UISprite sprite && sprite.enabled)
						screen.AppendLine(node.path + " sprite=" + sprite.spriteName + " fill=" + sprite.fillAmount.ToString(CultureInfo.InvariantCulture));
					else if (c is UIButton button && button.enabled)
						screen.AppendLine(node.path + " colour=" + (button.defaultColor.r == 1 ? "white" : "grey") + " enabled=" + button.isEnabled);
				}
		return screen.ToString();
	}

	// <target> <member path> [args]: target is an object's name or path (its components are searched) or a class
	public string Run(string line)
	{
		try
		{
			// For example, "GlobalData coins 100" finds no object named GlobalData, so it takes
			// the class. The path is ["coins"] and the args are ["100"], so the static field is
			// set to 100 and "" is returned.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// An object name or path wins over a class name; the class is tried only when no
			// object matches.
			object owner = GameObject.Find(words[0]);
			Type type = owner?.GetType() ?? Type.GetType(words[0] + ", Game") ?? throw new ArgumentException("no object or class named " + words[0]);
			string[] path = words.Length > 1 ? words[1].Split('.') : new string[0];
			string[] args = words.Skip(2).ToArray();
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
			for (int i = 0; i < path.Length; i++)
			{
				bool last = i == path.Length - 1;
				// A numeric segment indexes arrays and lists, so "NewUIPlaying itemEntrys.2"
				// reaches the third entry; an index out of range becomes an error line.
				if (owner is IList list && int.TryParse(path[i], out int index))
					owner = list[index];
				else
				{
					// Only the first member with this name is used, so with overloads one is
					// picked without regard to the arguments.
					MemberInfo member = type.GetMember(path[i], flags).FirstOrDefault();
					if (member == null && owner is GameObject go)
					{
						// When the object itself lacks the member, the first component that has it
						// becomes the owner; for example, "NewUIPackage Show" calls the
						// NewUIPackage component's Show.
						owner = go.components.FirstOrDefault(c => c.GetType().GetMember(path[i], flags).Length > 0);
						member = owner?.GetType().GetMember(path[i], flags)[0];
					}
					if (member == null)
						throw new ArgumentException(type.Name + " has no member " + path[i]);
					if (member is MethodInfo method)
					{
						ParameterInfo[] ps = method.GetParameters();
						// Arguments map to parameters by position; missing ones take the
						// parameter's default value and extra ones are ignored. A returned value
						// becomes the next owner, so calls can sit mid-path.
						owner = method.Invoke(owner, ps.Select((p, k) => k < args.Length ? To(args[k], p.ParameterType) : p.DefaultValue).ToArray());
						// A void method mid-path leaves the owner null, and the null check below
						// reports it.
						if (last && method.ReturnType == typeof(void))
							return "";
					}
					else if (last && args.Length > 0)
					{
						// Only the final segment is assigned, using all args joined by spaces, so
						// "txtContent.text Buy it now" sets the text "Buy it now".
						if (member is FieldInfo field)
							field.SetValue(owner, To(string.Join(" ", args), field.FieldType));
						else
							((PropertyInfo)member).SetValue(owner, To(string.Join(" ", args), ((PropertyInfo)member).PropertyType));
						return "";
					}
					else
						owner = member is FieldInfo field ? field.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
				}
				// The next lookup uses the runtime type of the value just reached, not the
				// declared type.
				if (!last)
					type = owner?.GetType() ?? throw new ArgumentException(path[i] + " is null");
			}
			// Unity objects print their name, other values their ToString, and null prints "null".
			return (owner is Object o ? o.name : owner ?? "null") + "\n";
		}
		catch (Exception e)
		{
			// An exception thrown inside an invoked method arrives wrapped, so its inner message
			// is shown. Any failure becomes an error line instead of ending the input loop.
			return "error: " + (e is TargetInvocationException ? e.InnerException : e).Message + "\n";
		}
	}

	static object To(string text, Type type)
	{
		// Enums parse by name or number, ignoring case, for example "gem" becomes MoneyType.Gem.
		// Other types go through Convert.ChangeType, so "0.5" becomes a float and "true" a bool.
		return type.IsEnum ? Enum.Parse(type, text, true) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}
}
