/*
 * Drives a fan-shaped bullet emitter and the emitters beneath it. LoadSubEmiter collects the
 * sub-emitters, and SetOwner, SetForce, Initialize and DisableEmitter pass their call on to them.
 * So LoadSubEmiter must run before the others for the subs to be included. OnGameUpdate counts
 * down the cooldown, fires a volley when it runs out, then ticks the subs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Emitter
{
	/// <summary>
	/// Fires BulletPrefab along its yaw every FireInterval seconds while its owner drives it through
	/// OnGameUpdate: Count bullets Spread degrees apart. After Initialize it waits ParentAlertTime
	/// (the warning) before the first shot. Child emitters (LoadSubEmiter) fire with it.
	/// </summary>
	public class EmitterParent : MonoBehaviour
	{
		public Proj_Bullet BulletPrefab;
		public float FireInterval = 0.5f;
		public int Count = 1;
		public float Spread = 10f;
		public float ParentAlertTime;
		private Actor mOwner;
		private Actor.ForceType mForce;
		private float mCooldown;
		private bool mFiring = true;
		private List<EmitterParent> mSubs = new List<EmitterParent>();

		public void SetOwner(Actor owner)
		{
			mOwner = owner;
			for (int i = 0; i < mSubs.Count; i++)
			{
				mSubs[i].SetOwner(owner);
			}
		}

		public void SetForce(Actor.ForceType force)
		{
			mForce = force;
			for (int i = 0; i < mSubs.Count; i++)
			{
				mSubs[i].SetForce(force);
			}
		}

		public void LoadSubEmiter()
		{
			mSubs.Clear();
			foreach (EmitterParent e in GetComponentsInChildren<EmitterParent>(true))
			{
				if (e != this)
				{
					mSubs.Add(e);
				}
			}
		}

		public void Initialize()
		{
			// With ParentAlertTime 0, the first update fires at once.
			mCooldown = ParentAlertTime;
			mFiring = true;
			for (int i = 0; i < mSubs.Count; i++)
			{
				mSubs[i].Initialize();
			}
		}

		public void DisableEmitter()
		{
			mFiring = false;
			for (int i = 0; i < mSubs.Count; i++)
			{
				mSubs[i].DisableEmitter();
			}
		}

		public void SetOrientation(float yaw)
		{
			transform.rotation = Quaternion.Euler(0, yaw, 0);
		}

		public void OnGameUpdate(float dt)
		{
			// A disabled emitter or a dead owner also stops every sub; with no owner it keeps
			// firing.
			if (!mFiring || (mOwner != null && mOwner.IsDead))
			{
				return;
			}
			mCooldown -= dt;
			if (mCooldown <= 0 && BulletPrefab != null)
			{
				// Any overshoot past zero is dropped, so one call fires at most one volley.
				mCooldown = FireInterval;
				float yaw = transform.eulerAngles.y;
				for (int i = 0; i < Count; i++)
				{
					// The fan centres on yaw: Count 3 with Spread 10 gives offsets -10, 0 and 10.
					Proj_Bullet.Fire(BulletPrefab, transform.position, yaw + (i - (Count - 1) * 0.5f) * Spread, mForce);
				}
			}
			for (int i = 0; i < mSubs.Count; i++)
			{
				mSubs[i].OnGameUpdate(dt);
			}
		}
	}
}
