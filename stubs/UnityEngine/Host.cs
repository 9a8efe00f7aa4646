// Stands in for the Unity engine's player loop (frames, lifecycle calls, log), written from the callers in this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public static List<string> Log = new List<string>();
		public static List<Exception> Exceptions = new List<Exception>();
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static bool QuitRequested;

		// the lifecycle methods of one MonoBehaviour type
		internal sealed class Hooks
		{
			/// <summary>
			/// Only these messages are ever called. FixedUpdate, OnGUI, collision messages and the
			/// rest of Unity's messages never run in this stub.
			/// </summary>
			public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy, OnLevelWasLoaded;
		}

		internal sealed class Invocation
		{
			public MonoBehaviour mOwner;
			public string mName;
			public double mTime;
			public float mRepeat;
			public bool mDone;
		}

		internal static List<GameObject> sRoots = new List<GameObject>();
		internal static List<MonoBehaviour> sLive = new List<MonoBehaviour>(), sStarts = new List<MonoBehaviour>();
		internal static List<Coroutine> sCoroutines = new List<Coroutine>();
		internal static List<Invocation> sInvokes = new List<Invocation>();
		internal static List<KeyValuePair<Object, double>> sDestroys = new List<KeyValuePair<Object, double>>();
		internal static string sPendingLevel;
		internal static AsyncOperation sPendingOp;
		static List<string> sLevels = new List<string>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> sMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static int sTaken;
		static bool sWasPressed;

		public static List<string> TakeLog()
		{
			sTaken = Math.Min(sTaken, Log.Count);
			List<string> r = Log.GetRange(sTaken, Log.Count - sTaken);
			sTaken = Log.Count;
			return r;
		}

		public static void SetMouse(float x, float y, bool pressed)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.sPressed = pressed;
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Ceiling(seconds * 30f - 0.001f); i > 0; i--) Frame(1f / 30f);
		}

		public static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.sTime += Time.deltaTime;
			Time.sReal += dt;
			Input.sDown = Input.sPressed && !sWasPressed;
			Input.sUp = !Input.sPressed && sWasPressed;
			sWasPressed = Input.sPressed;

			List<MonoBehaviour> now = new List<MonoBehaviour>(sStarts);
			sStarts.Clear();
			foreach (MonoBehaviour b in now)
			{
				b.mStartQueued = false;
				if (b.mRunning && !b.mStarted)
				{
					b.mStarted = true;
					Call(b, b.mLife.Start, null);
				}
			}
			sLive.RemoveAll(b => { b.mListed = b.mRunning; return !b.mRunning; });
			now = new List<MonoBehaviour>(sLive);
			foreach (MonoBehaviour b in now) if (b.mRunning && b.mStarted) Call(b, b.mLife.Update, null);

			for (int i = 0, n = sCoroutines.Count; i < n; i++)
			{
				Coroutine c = sCoroutines[i];
				c.mDone |= c.mOwner.mDying;
				if (!c.mDone && Due(c)) Step(c);
			}
			sCoroutines.RemoveAll(c => c.mDone);
			for (int i = 0, n = sInvokes.Count; i < n; i++)
			{
				Invocation v = sInvokes[i];
				v.mDone |= v.mOwner.mDying;
				if (v.mDone || v.mTime > Time.sTime + 1e-4) continue;
				v.mDone = v.mRepeat < 0f;
				v.mTime += v.mRepeat;
				MethodInfo m = FindMethod(v.mOwner.GetType(), v.mName, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + v.mOwner.GetType().Name + "." + v.mName + " couldn't be called.");
				Call(v.mOwner, m, null);
			}
			sInvokes.RemoveAll(v => v.mDone);

			foreach (MonoBehaviour b in now) if (b.mRunning && b.mStarted) Call(b, b.mLife.LateUpdate, null);
			for (int i = 0; i < sDestroys.Count; i++)
			{
				if (sDestroys[i].Value > Time.sTime + 1e-4) continue;
				Object o = sDestroys[i].Key;
				sDestroys.RemoveAt(i--);
				Kill(o);
			}
			if (sPendingLevel != null) LoadLevel();
		}

		static void LoadLevel()
		{
			string name = sPendingLevel;
			sPendingLevel = null;
			foreach (GameObject r in sRoots.ToArray()) if (!r.mKeep) Kill(r);
			if (!sLevels.Contains(name)) sLevels.Add(name);
			Application.loadedLevelName = name;
			// The index is the order in which levels were first loaded here, not the
			// build-settings index that Unity gives.
			Application.loadedLevel = sLevels.IndexOf(name);
			if (sPendingOp != null) sPendingOp.isDone = true;
			sPendingOp = null;
			object[] arg = { Application.loadedLevel };
			foreach (GameObject g in AllObjects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.mComponents.ToArray())
				{
					MonoBehaviour m = c as MonoBehaviour;
					if (m != null) Call(m, m.mLife.OnLevelWasLoaded, arg);
				}
			}
		}

		// "Root/Child/Grandchild" from the scene roots, inactive objects included
		public static GameObject Find(string path)
		{
			int i = path.IndexOf('/');
			foreach (GameObject r in sRoots)
			{
				if (r.mName != (i < 0 ? path : path.Substring(0, i))) continue;
				Transform t = i < 0 ? r.transform : r.transform.Find(path.Substring(i + 1));
				if (t != null) return t.gameObject;
			}
			return null;
		}

		internal static List<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject r in sRoots) Collect(r, all);
			return all;
		}
		static void Collect(GameObject g, List<GameObject> into)
		{
			into.Add(g);
			foreach (Transform t in g.transform.mChildren) Collect(t.mGameObject, into);
		}

		// g's activeInHierarchy flipped: wake, enable or disable its behaviours and its children's
		internal static void Changed(GameObject g)
		{
			if (g.mAsset || g.mDying) return;
			foreach (Component c in g.mComponents.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m != null) m.Refresh();
			}
			foreach (Transform t in g.transform.mChildren.ToArray()) if (t.mGameObject.mActive) Changed(t.mGameObject);
		}

		internal static void Kill(Object o)
		{
			if (o == null || o.mDying) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (c is Transform) Debug.LogError("Destroying the transform component is not permitted: " + c.name);
			else if (c != null)
			{
				Bye(c);
				c.mGameObject.mComponents.Remove(c);
				c.mDestroyed = true;
			}
			else if (g == null) o.mDestroyed = true;
			else
			{
				List<GameObject> all = new List<GameObject>();
				Collect(g, all);
				foreach (GameObject x in all) x.mDying = true;
				foreach (GameObject x in all) foreach (Component k in x.mComponents.ToArray()) Bye(k);
				g.transform.SetParent(null, false);
				sRoots.Remove(g);
				foreach (GameObject x in all)
				{
					x.mDestroyed = true;
					foreach (Component k in x.mComponents) k.mDestroyed = k.mDying = true;
				}
			}
		}
		static void Bye(Component c)
		{
			c.mDying = true;
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null) return;
			if (m.mUsedTimers)
			{
				StopCoroutines(m, null);
				m.CancelInvoke();
			}
			if (m.mRunning)
			{
				m.mRunning = false;
				Call(m, m.mLife.OnDisable, null);
			}
			if (m.mAwoken) Call(m, m.mLife.OnDestroy, null);
		}

		internal static void Step(Coroutine c)
		{
			object y;
			try
			{
				c.mDone = !c.mRoutine.MoveNext();
				if (c.mDone) return;
				y = c.mRoutine.Current;
			}
			catch (Exception e)
			{
				c.mDone = true;
				Fail(e);
				return;
			}
			c.mFrame = Time.frameCount + 1;
			WaitForSeconds w = y as WaitForSeconds;
			c.mWake = w != null ? Time.sTime + w.mSeconds : 0;
			c.mWait = y is IEnumerator ? c.mOwner.StartCoroutine((IEnumerator)y) : y is Coroutine || y is AsyncOperation ? y : null;
		}
		static bool Due(Coroutine c)
		{
			Coroutine w = c.mWait as Coroutine;
			AsyncOperation a = c.mWait as AsyncOperation;
			return c.mFrame <= Time.frameCount && c.mWake <= Time.sTime + 1e-4 && (w == null || w.mDone) && (a == null || a.isDone);
		}
		internal static void StopCoroutines(MonoBehaviour owner, object which)
		{
			foreach (Coroutine c in sCoroutines)
			{
				if (ReferenceEquals(c.mOwner, owner) && (which == null || which == (object)c.mRoutine)) c.mDone = true;
			}
		}

		// the most derived method of that name and parameter count, private ones too (cached)
		internal static MethodInfo FindMethod(Type t, string name, int args)
		{
			Dictionary<string, MethodInfo> known;
			if (!sMethods.TryGetValue(t, out known)) sMethods[t] = known = new Dictionary<string, MethodInfo>();
			MethodInfo found;
			if (known.TryGetValue(name + args, out found)) return found;
			for (Type b = t; found == null && b != null && b != typeof(MonoBehaviour); b = b.BaseType)
			{
				foreach (MethodInfo m in b.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == args) found = m;
				}
			}
			return known[name + args] = found;
		}

		internal static void Call(object target, MethodInfo m, object[] args)
		{
			if (m == null) return;
			try { m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Fail(e); }
		}

		internal static void Fail(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.ToString());
		}
	}
}
