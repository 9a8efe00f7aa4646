using System;

public class DateUtil
{
	/// <summary>
	/// Reads back ServerTime.time.ToString(): unix seconds, as local time.
	/// </summary>
	public static DateTime GetTime(string s)
	{
		return new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(long.Parse(s)).ToLocalTime();
	}

	public static int DateDiffOfSecond(DateTime now, DateTime ago)
	{
		return (int)(now - ago).TotalSeconds;
	}

	/// <summary>
	/// 3725 gives "01:02:05"; time already up shows "00:00:00".
	/// </summary>
	public static string TransTimeSecondIntToString(int seconds)
	{
		if (seconds < 0)
		{
			seconds = 0;
		}
		return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
	}
}
