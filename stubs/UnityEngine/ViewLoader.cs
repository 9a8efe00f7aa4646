// Stands in for the Unity engine's asset loading (Resources, prefab views as JSON, Instantiate), written from the callers in this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			if (!sCache.TryGetValue(path, out o) || o == null)
			{
				string file = Path.Combine(Host.ResourcesRoot, path), dir = Path.GetDirectoryName(file);
				o = File.Exists(file + ".prefab") ? ViewLoader.Build(path) : null;
				if (o == null && !File.Exists(file) && Directory.Exists(dir))
				{
					// exactly one file <path>.<extension>
					string[] all = Directory.GetFiles(dir, Path.GetFileName(file) + ".*");
					file = all.Length == 1 ? all[0] : null;
				}
				// Every file that is not a prefab loads as a TextAsset, so asking for another
				// asset type, such as a texture for an image file, gives null, whereas Unity
				// imports images, audio and other files as their own asset types.
				if (o == null && File.Exists(file))
				{
					o = new TextAsset(Encoding.UTF8.GetString(File.ReadAllBytes(file)).TrimStart('\uFEFF'));
					o.name = Path.GetFileNameWithoutExtension(file);
				}
				if (o != null) sCache[path] = o;
			}
			return systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
	}

	internal static class ViewLoader
	{
		static JsonDocumentOptions sOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
		static Dictionary<string, Type> sTypes = new Dictionary<string, Type>();
		static Dictionary<Type, List<FieldInfo>> sSaved = new Dictionary<Type, List<FieldInfo>>();
		const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		// ---- views: JSON prefab files, built as assets outside the scene ----
		internal static GameObject Build(string path)
		{
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Host.ResourcesRoot, path + ".prefab")), sOptions))
			{
				List<KeyValuePair<object, JsonElement>> members = new List<KeyValuePair<object, JsonElement>>();
				GameObject root = Node(doc.RootElement, members);
				foreach (KeyValuePair<object, JsonElement> m in members) Assign(m.Key, m.Value, root);
				return root;
			}
		}

		static GameObject Node(JsonElement e, List<KeyValuePair<object, JsonElement>> members)
		{
			JsonElement v;
			GameObject g = e.TryGetProperty("prefab", out v) ? Build(v.GetString()) : new GameObject("GameObject", true);
			if (e.TryGetProperty("name", out v)) g.name = v.GetString();
			if (e.TryGetProperty("active", out v)) g.mActive = v.GetBoolean();
			if (e.TryGetProperty("tag", out v)) g.tag = v.GetString();
			if (e.TryGetProperty("layer", out v)) g.layer = v.ValueKind == JsonValueKind.Number ? v.GetInt32() : LayerMask.NameToLayer(v.GetString());
			if (e.TryGetProperty("localPosition", out v)) g.transform.mPos = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("localScale", out v))
			{
				g.transform.mScale = (Vector3)Convert(v, typeof(Vector3), null);
				if (v.GetArrayLength() == 2) g.transform.mScale.z = 1f;
			}
			if (e.TryGetProperty("localEulerAngles", out v)) g.transform.mRot = (Quaternion)Convert(v, typeof(Quaternion), null);
			if (e.TryGetProperty("components", out v))
			{
				foreach (JsonProperty p in v.EnumerateObject())
				{
					Type t = FindType(p.Name);
					if (t == null)
					{
						Debug.LogError("View: unknown component type " + p.Name);
						continue;
					}
					Component c = null;
					foreach (Component k in g.mComponents) if (k.GetType() == t) c = k;
					members.Add(new KeyValuePair<object, JsonElement>(c ?? g.AddComponent(t), p.Value));
				}
			}
			if (e.TryGetProperty("children", out v))
			{
				foreach (JsonElement child in v.EnumerateArray()) Node(child, members).transform.SetParent(g.transform, false);
			}
			return g;
		}

		static void Assign(object target, JsonElement values, GameObject root)
		{
			foreach (JsonProperty p in values.EnumerateObject())
			{
				Type t = target.GetType();
				try
				{
					for (; t != null; t = t.BaseType)
					{
						FieldInfo f = t.GetField(p.Name, All);
						PropertyInfo pi = f == null ? t.GetProperty(p.Name, All) : null;
						if (f != null) f.SetValue(target, Convert(p.Value, f.FieldType, root));
						else if (pi != null && pi.CanWrite) pi.SetValue(target, Convert(p.Value, pi.PropertyType, root));
						else continue;
						break;
					}
					if (t == null) Debug.LogError("View: no member " + target.GetType().Name + "." + p.Name);
				}
				catch (Exception ex)
				{
					Debug.LogError("View: " + target.GetType().Name + "." + p.Name + ": " + (ex.InnerException ?? ex).Message);
				}
			}
		}

		static object Convert(JsonElement v, Type t, GameObject root)
		{
			switch (v.ValueKind)
			{
				case JsonValueKind.True:
				case JsonValueKind.False:
					return v.GetBoolean();
				case JsonValueKind.Number:
					if (t.IsEnum) return Enum.ToObject(t, v.GetInt64());
					if (t == typeof(object)) return v.GetDouble() % 1 == 0 ? (object)(int)v.GetDouble() : v.GetSingle();
					return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
				case JsonValueKind.String:
					string s = v.GetString();
					if (s.StartsWith("@")) return Reference(s.Substring(1), t, root);
					if (t.IsEnum) return Enum.Parse(t, s);
					if (typeof(Object).IsAssignableFrom(t)) return Resources.Load(s, t);
					return s;
				case JsonValueKind.Array:
					int n = v.GetArrayLength();
					if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Vector4) || t == typeof(Color) || t == typeof(Quaternion))
					{
						float[] f = new float[4];
						f[3] = t == typeof(Color) ? 1f : 0f;
						for (int i = 0; i < n && i < 4; i++) f[i] = v[i].GetSingle();
						if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
						if (t == typeof(Vector3)) return new Vector3(f[0], f[1], f[2]);
						if (t == typeof(Vector4)) return new Vector4(f[0], f[1], f[2], f[3]);
						if (t == typeof(Color)) return new Color(f[0], f[1], f[2], f[3]);
						return Quaternion.Euler(f[0], f[1], f[2]);
					}
					Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
					IList list = t.IsArray ? (IList)Array.CreateInstance(et, n) : (IList)Activator.CreateInstance(t);
					for (int i = 0; i < n; i++)
					{
						object x = Convert(v[i], et, root);
						if (t.IsArray) list[i] = x; else list.Add(x);
					}
					return list;
				case JsonValueKind.Object:
					object o = Activator.CreateInstance(t, true);
					Assign(o, v, root);
					return o;
			}
			return null;
		}

		// "@" = the view's root, "@A/B" = a path below it, "#Type" picks a component
		static object Reference(string path, Type t, GameObject root)
		{
			int hash = path.IndexOf('#');
			string typeName = hash < 0 ? null : path.Substring(hash + 1);
			path = hash < 0 ? path : path.Substring(0, hash);
			Transform tr = path.Length == 0 ? root.transform : root.transform.Find(path);
			if (tr == null) throw new Exception("no object at @" + path);
			if (typeName != null) return tr.mGameObject.GetComponent(FindType(typeName));
			return typeof(Component).IsAssignableFrom(t) ? (object)tr.mGameObject.GetComponent(t) : tr.mGameObject;
		}

		internal static Type FindType(string name)
		{
			Type t;
			if (sTypes.TryGetValue(name, out t)) return t;
			int dot = name.LastIndexOf('.');
			string[] tries = { name, dot < 0 ? name : name.Substring(0, dot) + "+" + name.Substring(dot + 1), "UnityEngine." + name };
			foreach (string n in tries)
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					t = a.GetType(n);
					if (t != null) return sTypes[name] = t;
				}
			}
			return null;
		}

		// ---- Instantiate: a fresh copy of the tree; serialized fields copied, references into the tree re-pointed ----
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			Component comp = original as Component;
			GameObject src = comp != null ? comp.mGameObject : original as GameObject;
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			if (src == null)
			{
				// An object that is not a GameObject or a component is copied member by member, so
				// lists and other referenced objects stay shared with the original, whereas Unity
				// gives the copy its own serialized field values.
				Object copy = original is Material ? new Material((Material)original) : (Object)sMemberwiseClone.Invoke(original, null);
				copy.mId = ++Object.sNextId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<Component> pairs = new List<Component>();
			GameObject root = CloneTree(src, map, pairs);
			for (int i = 0; i < pairs.Count; i += 2)
			{
				foreach (FieldInfo f in Saved(pairs[i].GetType()))
				{
					object x;
					if (Copy(f.GetValue(pairs[i]), map, out x)) f.SetValue(pairs[i + 1], x);
				}
			}
			root.name = src.name + "(Clone)";
			if (place)
			{
				root.transform.mPos = position;
				root.transform.mRot = rotation;
			}
			GoLive(root);
			Host.sRoots.Add(root);
			if (root.mActive) Host.Changed(root);
			return (Object)map[original];
		}
		static readonly MethodInfo sMemberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map, List<Component> pairs)
		{
			GameObject g = new GameObject(src.mName, true);
			g.mActive = src.mActive;
			g.tag = src.tag;
			g.layer = src.layer;
			map[src] = g;
			Transform st = src.transform, t = g.transform;
			map[st] = t;
			t.mPos = st.mPos;
			t.mRot = st.mRot;
			t.mScale = st.mScale;
			foreach (Component c in src.mComponents)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.mGameObject = g;
				g.mComponents.Add(n);
				map[c] = n;
				pairs.Add(c);
				pairs.Add(n);
			}
			foreach (Transform child in st.mChildren) CloneTree(child.mGameObject, map, pairs).transform.SetParent(t, false);
			return g;
		}

		static void GoLive(GameObject g)
		{
			g.mAsset = false;
			foreach (Transform t in g.transform.mChildren) GoLive(t.mGameObject);
		}

		// the fields Unity would serialize: public or [SerializeField], not [NonSerialized], readonly or delegates
		static List<FieldInfo> Saved(Type type)
		{
			List<FieldInfo> r;
			if (sSaved.TryGetValue(type, out r)) return r;
			r = new List<FieldInfo>();
			for (Type t = type; t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(All))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
						&& !typeof(Delegate).IsAssignableFrom(f.FieldType)) r.Add(f);
				}
			}
			return sSaved[type] = r;
		}

		// the value for the clone: objects of the tree re-pointed, lists and plain objects copied; false for values Unity would not keep
		static bool Copy(object v, Dictionary<object, object> map, out object r)
		{
			r = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (map.TryGetValue(v, out r)) return true;
			r = v;
			if (v is Object) return true;
			Type t = v.GetType();
			Delegate d = v as Delegate;
			if (d != null)
			{
				object target;
				if (d.Target != null && map.TryGetValue(d.Target, out target)) r = Delegate.CreateDelegate(t, target, d.Method);
				return true;
			}
			IList list = v as IList;
			if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
			{
				IList n = t.IsArray ? Array.CreateInstance(t.GetElementType(), list.Count) : (IList)Activator.CreateInstance(t);
				map[v] = n;
				for (int i = 0; i < list.Count; i++)
				{
					object x;
					Copy(list[i], map, out x);
					if (t.IsArray) n[i] = x; else n.Add(x);
				}
				r = n;
				return true;
			}
			if (t.Namespace != null && t.Namespace.StartsWith("System")) return false;
			// The map keeps a plain object referenced from several fields shared, and cycles
			// intact, in the clone, whereas Unity's serializer gives each field its own copy;
			// plain classes are copied here without needing [Serializable].
			object o = sMemberwiseClone.Invoke(v, null);
			map[v] = o;
			for (; t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(All))
				{
					object x;
					if (Copy(f.GetValue(v), map, out x)) f.SetValue(o, x);
				}
			}
			r = o;
			return true;
		}
	}
}
