// Stands in for the Unity engine (UnityEngine.Transform), written from the callers in this project.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 mPos, mScale = Vector3.one;
		internal Quaternion mRot = Quaternion.identity;
		internal Transform mParent;
		internal List<Transform> mChildren = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return mPos; } set { mPos = value; } }
		public Quaternion localRotation { get { return mRot; } set { mRot = value; } }
		public Vector3 localScale { get { return mScale; } set { mScale = value; } }
		public Vector3 localEulerAngles { get { return mRot.eulerAngles; } set { mRot = Quaternion.Euler(value); } }
		public Vector3 position
		{
			get { return mParent == null ? mPos : mParent.TransformPoint(mPos); }
			set { mPos = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? mRot : mParent.rotation * mRot; }
			set { mRot = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Scales multiply axis by axis and ignore rotation, so under a rotated, non-uniformly
		/// scaled parent this differs from Unity, whose lossyScale comes from the combined world
		/// matrix.
		/// </summary>
		public Vector3 lossyScale { get { return mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = mPos + mRot * Vector3.Scale(mScale, p);
			return mParent == null ? v : mParent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(mRot) * ((mParent == null ? p : mParent.InverseTransformPoint(p)) - mPos);
			return new Vector3(Div(v.x, mScale.x), Div(v.y, mScale.y), Div(v.z, mScale.z));
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public Transform parent { get { return mParent; } set { SetParent(value, true); } }
		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == mParent) return;
			GameObject g = mGameObject;
			bool was = g.activeInHierarchy;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (mParent != null) mParent.mChildren.Remove(this);
			else if (!g.mAsset) Host.sRoots.Remove(g);
			mParent = p;
			if (p != null) p.mChildren.Add(this);
			else if (!g.mAsset) Host.sRoots.Add(g);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				mScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (was != g.activeInHierarchy) Host.Changed(g);
		}

		public int childCount { get { return mChildren.Count; } }
		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list, whereas Unity
		/// throws a UnityException saying the transform child is out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return mChildren[index]; }
		public Transform FindChild(string name) { return Find(name); }
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.mChildren) if (c.mGameObject.mName == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }
	}
}
