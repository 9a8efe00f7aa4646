using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs a battle needs: queued by the game mode, loaded before the battle starts, and handed
/// out as new instances.
/// </summary>
public class GamePreload
{
	private List<KeyValuePair<string, AssetsManager.ResType>> mTasks = new List<KeyValuePair<string, AssetsManager.ResType>>();
	private Dictionary<string, GameObject> mLoaded = new Dictionary<string, GameObject>();

	public void AddLoadTask(string name, AssetsManager.ResType type)
	{
		mTasks.Add(new KeyValuePair<string, AssetsManager.ResType>(name, type));
	}

	public void Reset()
	{
		mTasks.Clear();
	}

	public void LoadAll()
	{
		for (int i = 0; i < mTasks.Count; i++)
		{
			if (Load(mTasks[i].Key, mTasks[i].Value) == null)
			{
				KXDebug.LogError("preload: no prefab " + mTasks[i].Key);
			}
		}
	}

	/// <summary>
	/// A new instance of the prefab (loaded now if it was not queued), or null when there is none.
	/// </summary>
	public GameObject FetchPreloadedItem(string name, AssetsManager.ResType type, bool activate)
	{
		GameObject prefab = Load(name, type);
		if (prefab == null)
		{
			return null;
		}
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = name;
		go.SetActive(activate);
		return go;
	}

	private GameObject Load(string name, AssetsManager.ResType type)
	{
		string path = AssetsManager.RestType2PathName(type);
		GameObject prefab;
		if (!mLoaded.TryGetValue(path + "/" + name, out prefab))
		{
			prefab = AssetsManager.Singleton.LoadObjectFromPath(name, path, false);
			mLoaded[path + "/" + name] = prefab;
		}
		return prefab;
	}
}
