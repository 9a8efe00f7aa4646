using System;

/// <summary>
/// One delayed call of the Timer: the game time left and the callback.
/// </summary>
public class Schedule
{
	public float TimeLeft;
	public Action<Schedule> Callback;
}
