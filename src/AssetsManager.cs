using UnityEngine;

/// <summary>
/// Loads prefabs from Resources by folder and name.
/// </summary>
public class AssetsManager
{
	public enum ResType
	{
		Effect,
		UIObject,
		Item,
		Boss,
		Aircraft,
		SuperMan
	}

	private static AssetsManager mSingleton = new AssetsManager();

	public static AssetsManager Singleton
	{
		get { return mSingleton; }
	}

	public static string RestType2PathName(ResType type)
	{
		switch (type)
		{
		case ResType.Effect:
			return "Prefabs/Effects";
		case ResType.UIObject:
			return "Prefabs/UI";
		case ResType.Item:
			return "Prefabs/Items";
		case ResType.Boss:
			return "Prefabs/Boss";
		case ResType.Aircraft:
			return "Prefabs/Aircraft";
		default:
			return "Prefabs/SuperMan";
		}
	}

	public GameObject LoadGameObjectByResType(string name, string path, ResType type, bool instantiate, bool cache = true)
	{
		return LoadObjectFromPath(name, path, instantiate);
	}

	/// <summary>
	/// The prefab at path/name, or a new instance of it; null when there is none.
	/// </summary>
	public GameObject LoadObjectFromPath(string name, string path, bool instantiate)
	{
		GameObject prefab = Resources.Load(path + "/" + name) as GameObject;
		if (prefab == null || !instantiate)
		{
			return prefab;
		}
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = name;
		return go;
	}

	public void DestroyGameObject(GameObject go, ResType type, string name, float delay, int unused)
	{
		Object.Destroy(go, delay);
	}
}
