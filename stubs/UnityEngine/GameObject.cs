// Stands in for the Unity engine (UnityEngine.GameObject), written from the callers in this project.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal bool mActive = true, mAsset, mKeep;
		internal List<Component> mComponents = new List<Component>();
		Transform mTransform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool asset)
		{
			mName = name;
			mAsset = asset;
			tag = "Untagged";
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			if (!asset) Host.sRoots.Add(this);
		}

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// This takes any string, while Unity throws for a tag that is not defined in the tag
		/// manager.
		/// </summary>
		public string tag { get; set; }
		public int layer { get; set; }
		public bool activeSelf { get { return mActive; } }
		public bool activeInHierarchy
		{
			get { return mActive && (mTransform.mParent == null || mTransform.mParent.mGameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (mActive == value) return;
			bool was = activeInHierarchy;
			mActive = value;
			if (was != activeInHierarchy) Host.Changed(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(r.mType) == null) AddComponent(r.mType);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			mComponents.Add(c);
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null) m.Refresh();
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Convert<T>(Collect(typeof(T), false, true)); }
		public Component[] GetComponents(Type type) { return Collect(type, false, true); }
		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
		public Component GetComponentInChildren(Type type)
		{
			Component[] r = Collect(type, false, false);
			return r.Length > 0 ? r[0] : null;
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Convert<T>(Collect(typeof(T), includeInactive, false)); }

		Component[] Collect(Type type, bool inactive, bool selfOnly)
		{
			List<Component> r = new List<Component>();
			Collect(type, inactive, selfOnly, r);
			return r.ToArray();
		}
		void Collect(Type type, bool inactive, bool selfOnly, List<Component> into)
		{
			if (!selfOnly && !inactive && !activeInHierarchy) return;
			foreach (Component c in mComponents) if (type.IsInstanceOfType(c)) into.Add(c);
			if (!selfOnly) foreach (Transform t in mTransform.mChildren) t.mGameObject.Collect(type, inactive, false, into);
		}
		static T[] Convert<T>(Component[] all) { return Array.ConvertAll(all, c => (T)(object)c); }

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		// to every MonoBehaviour with such a method; inactive objects get no messages (as in Unity)
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, so a message with no receiver passes silently,
			// whereas Unity logs an error for SendMessageOptions.RequireReceiver.
			if (!activeInHierarchy) return;
			foreach (Component c in mComponents.ToArray())
			{
				if (!(c is MonoBehaviour) || c.mDestroyed) continue;
				Type t = c.GetType();
				MethodInfo m = value != null ? Host.FindMethod(t, methodName, 1) ?? Host.FindMethod(t, methodName, 0)
					: Host.FindMethod(t, methodName, 0) ?? Host.FindMethod(t, methodName, 1);
				if (m != null) Host.Call(c, m, m.GetParameters().Length == 1 ? new object[] { value } : null);
			}
		}

		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') >= 0)
			{
				GameObject g = Host.Find(name.TrimStart('/'));
				return g != null && g.activeInHierarchy ? g : null;
			}
			foreach (GameObject g in Host.AllObjects()) if (g.mName == name && g.activeInHierarchy) return g;
			return null;
		}
	}
}
