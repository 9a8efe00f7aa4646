using System;
using System.Collections.Generic;

/// <summary>
/// Delayed calls in game time: GameScene ticks it every frame with its scaled delta, so the calls
/// wait while the game is paused.
/// </summary>
public class Timer
{
	private static Timer mSingleton = new Timer();
	private List<Schedule> mSchedules = new List<Schedule>();

	public static Timer Singleton
	{
		get { return mSingleton; }
	}

	public void SetSchedule(float delay, Action<Schedule> callback)
	{
		Schedule s = new Schedule();
		s.TimeLeft = delay;
		s.Callback = callback;
		mSchedules.Add(s);
	}

	public void Update(float dt)
	{
		// A callback may add schedules, so the due ones are taken out before any is called.
		List<Schedule> due = new List<Schedule>();
		for (int i = mSchedules.Count - 1; i >= 0; i--)
		{
			mSchedules[i].TimeLeft -= dt;
			if (mSchedules[i].TimeLeft <= 0)
			{
				due.Insert(0, mSchedules[i]);
				mSchedules.RemoveAt(i);
			}
		}
		for (int i = 0; i < due.Count; i++)
		{
			due[i].Callback(due[i]);
		}
	}

	public void Clear()
	{
		mSchedules.Clear();
	}
}
