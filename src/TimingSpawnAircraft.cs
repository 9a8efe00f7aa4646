using UnityEngine;

/// <summary>
/// Spawns one escort (Enemy_Prefab_<id>) in front of the boss every SpawnInterval seconds while the
/// battle runs.
/// </summary>
public class TimingSpawnAircraft : BasicAbility
{
	private Boss mOwner;
	private TimingSpawnAircraftSchedule mSchedule;
	private float mDT;

	public TimingSpawnAircraft(Boss owner)
	{
		mOwner = owner;
	}

	public void SetSchedule(TimingSpawnAircraftSchedule schedule)
	{
		mSchedule = schedule;
	}

	public override void OnGameUpdate(float dt)
	{
		mDT += dt;
		if (mDT < mSchedule.SpawnInterval || mOwner.IsDead || !Game.Singleton.IsInCurrentState(GameState.States.Battle))
		{
			return;
		}
		mDT = 0;
		GameObject g = GameScene.Singleton.PreloadStuff.FetchPreloadedItem("Enemy_Prefab_" + mSchedule.Enemy1SpawnId, AssetsManager.ResType.Aircraft, true);
		if (g == null)
		{
			KXDebug.LogError("找不到Enemy_Prefab_" + mSchedule.Enemy1SpawnId);
			return;
		}
		// In front of the boss, in the hero's line of fire.
		Vector3 pos = mOwner.transform.position + Vector3.back * 2f;
		if (GameScene.Singleton.mSuperMan != null)
		{
			pos.x = GameScene.Singleton.mSuperMan.transform.position.x;
		}
		g.transform.position = pos;
		Actor escort = g.GetComponent<Actor>();
		GameScene.Singleton.Actors.Add(escort);
		escort.OnGameInitialize();
		escort.OnGameStart();
	}
}
