/*
 * Holds each world's id and name in a static list and finds a world by id, giving null when none
 * matches. It writes all worlds to worlds.txt in the persistent data folder.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

public class WorldInfo
{
	public int id;
	public StringBuilder name = new StringBuilder();
}

public class WorldInfoManager
{
	public static List<WorldInfo> worldInfoList = new List<WorldInfo>();

	public static WorldInfo GetCurWorldInfo(int id)
	{
		return worldInfoList.Find(w => w.id == id);
	}

	// 每行: id 和名字
	public static void SaveWorldData()
	{
		// Overwrites the file with one line per world: the id, a tab, then the name.
		File.WriteAllLines(Path.Combine(Application.persistentDataPath, "worlds.txt"), worldInfoList.Select(w => w.id + "\t" + w.name));
	}
}
