using System;

/// <summary>
/// The server's clock: time in unix seconds, DateTime the same instant (DateUtil.GetTime(time.ToString())).
/// </summary>
public class ServerTime
{
	public long time;
	public DateTime DateTime;
}
