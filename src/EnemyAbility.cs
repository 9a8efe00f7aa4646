using UnityEngine;
using Emitter;
using Spine;

/// <summary>
/// A boss ability named in the boss config instead of an emitter (created by class name with a
/// (Boss, string) constructor). Cast starts the casting time; when it is over the ability is
/// released at the boss, offset by its bone.
/// </summary>
public class EnemyAbility : Ability
{
	protected Boss mOwner;
	protected Proj_Bullet mBullet;
	protected Bone mBone;
	private float mCastingTime;
	private float mCastDT = -1;

	public EnemyAbility(Boss owner, string bulletName)
	{
		mOwner = owner;
		GameObject o = AssetsManager.Singleton.LoadObjectFromPath(bulletName, "Prefabs/Projectiles/Boss", false);
		if (o != null)
		{
			mBullet = o.GetComponent<Proj_Bullet>();
		}
	}

	/// <summary>
	/// Abilities that summon crews load them for the boss here; bullet abilities have none.
	/// </summary>
	public void ReconstructCrews(int bossId)
	{
	}

	public void SetBone(Bone bone)
	{
		mBone = bone;
	}

	public void SetCastingTime(float t)
	{
		mCastingTime = t;
	}

	public override void Cast()
	{
		mCastDT = mCastingTime;
	}

	public override void Stop()
	{
		mCastDT = -1;
	}

	public override void OnGameUpdate(float dt)
	{
		if (mCastDT < 0)
		{
			return;
		}
		mCastDT -= dt;
		if (mCastDT < 0 && !mOwner.IsDead)
		{
			Vector3 pos = mOwner.transform.position;
			if (mBone != null)
			{
				pos += new Vector3(mBone.WorldX, 0, mBone.worldY);
			}
			Release(pos);
		}
	}

	protected virtual void Release(Vector3 position)
	{
	}
}

/// <summary>
/// A ring of 8 + 4 × level bullets around the boss.
/// </summary>
public class BulletRingAbility : EnemyAbility
{
	public BulletRingAbility(Boss owner, string bulletName) : base(owner, bulletName)
	{
	}

	protected override void Release(Vector3 position)
	{
		int count = 8 + 4 * Level;
		for (int i = 0; i < count && mBullet != null; i++)
		{
			Proj_Bullet.Fire(mBullet, position, 360f * i / count, mForce);
		}
	}
}
