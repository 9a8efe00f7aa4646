// Stands in for the Unity engine (Component, Behaviour, MonoBehaviour, coroutines), written from the callers in this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }
		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return mGameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return mGameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName, SendMessageOptions options) { mGameObject.SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			mGameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		[SerializeField] bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set { if (mEnabled != value) { mEnabled = value; EnabledChanged(); } }
		}
		internal virtual void EnabledChanged() { }
	}

	public class MonoBehaviour : Behaviour
	{
		static Dictionary<Type, Host.Hooks> sHooks = new Dictionary<Type, Host.Hooks>();
		internal Host.Hooks mLife;
		internal bool mAwoken, mStarted, mRunning, mListed, mStartQueued, mUsedTimers;

		public MonoBehaviour()
		{
			Type t = GetType();
			if (!sHooks.TryGetValue(t, out mLife))
			{
				sHooks[t] = mLife = new Host.Hooks();
				foreach (FieldInfo f in typeof(Host.Hooks).GetFields()) f.SetValue(mLife, Host.FindMethod(t, f.Name, f.Name == "OnLevelWasLoaded" ? 1 : 0));
			}
		}

		internal override void EnabledChanged() { Refresh(); }

		internal void Refresh()
		{
			GameObject g = mGameObject;
			if (g.mAsset || mDying) return;
			bool act = g.activeInHierarchy;
			if (act && !mAwoken)
			{
				mAwoken = true;
				Host.Call(this, mLife.Awake, null);
			}
			if (!g.activeInHierarchy && mUsedTimers) Host.StopCoroutines(this, null);
			bool want = !mDying && enabled && g.activeInHierarchy;
			if (want == mRunning) return;
			mRunning = want;
			if (want)
			{
				if (!mListed && (mLife.Update != null || mLife.LateUpdate != null)) { mListed = true; Host.sLive.Add(this); }
				if (!mStarted && !mStartQueued) { mStartQueued = true; Host.sStarts.Add(this); }
				Host.Call(this, mLife.OnEnable, null);
			}
			else Host.Call(this, mLife.OnDisable, null);
		}

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			mUsedTimers = true;
			Host.sInvokes.Add(new Host.Invocation { mOwner = this, mName = methodName, mTime = Time.sTime + time, mRepeat = repeatRate });
		}
		public void CancelInvoke(string methodName = null)
		{
			foreach (Host.Invocation i in Host.sInvokes) if (i.mOwner == this && (methodName == null || i.mName == methodName)) i.mDone = true;
		}
		public bool IsInvoking(string methodName = null)
		{
			foreach (Host.Invocation i in Host.sInvokes) if (!i.mDone && i.mOwner == this && (methodName == null || i.mName == methodName)) return true;
			return false;
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!mGameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mGameObject.name + "' is inactive!");
				return null;
			}
			mUsedTimers = true;
			Coroutine c = new Coroutine { mOwner = this, mRoutine = routine };
			Host.sCoroutines.Add(c);
			Host.Step(c);
			return c;
		}
		public void StopCoroutine(IEnumerator routine) { Host.StopCoroutines(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.mDone = true; }
		public void StopAllCoroutines() { Host.StopCoroutines(this, null); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal IEnumerator mRoutine;
		internal bool mDone;
		internal int mFrame;
		internal double mWake;
		internal object mWait;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;
		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	/// <summary>
	/// A coroutine that yields this resumes on the next frame, the same as one that yields null,
	/// and not at the end of the current frame as in Unity.
	/// </summary>
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// This jumps from 0 to 1 when the load finishes, whereas Unity also reports progress in
		/// between.
		/// </summary>
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}
