// Stands in for the Unity engine (UnityEngine.Object), written from the callers in this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideAndDontSave = 61 }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal static int sNextId;
		internal string mName = "";
		internal int mId = ++sNextId;
		internal bool mDestroyed, mDying;

		public virtual string name { get { return mName; } set { mName = value; } }
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return mId; }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return mId; }

		public static bool operator ==(Object x, Object y)
		{
			bool xn = (object)x == null || x.mDestroyed, yn = (object)y == null || y.mDestroyed;
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }
		public static implicit operator bool(Object o) { return o != null; }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj != null) Host.sDestroys.Add(new KeyValuePair<Object, double>(obj, Time.sTime + t)); }
		public static void DestroyImmediate(Object obj) { Host.Kill(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			Component c = target as Component;
			GameObject g = c != null ? c.gameObject : target as GameObject;
			// For an object that has a parent, this marks the root of its tree, while Unity only
			// accepts root objects and warns for any other.
			if (g != null) g.transform.root.gameObject.mKeep = true;
		}

		public static Object Instantiate(Object original) { return ViewLoader.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return ViewLoader.Clone(original, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject g in Host.AllObjects())
			{
				Component c = g.GetComponent(type);
				if (c != null && g.activeInHierarchy) return c;
			}
			return null;
		}
	}
}
