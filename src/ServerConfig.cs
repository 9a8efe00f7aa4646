using System;

/// <summary>
/// The game server's address: environment variable GAME_SERVER_URL, else the local default.
/// </summary>
public class ServerConfig
{
	public static string Url
	{
		get
		{
			string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			return StringUtil.IsNull(url) ? "http://127.0.0.1:17080" : url.TrimEnd('/');
		}
	}

	public static string TimeUrl
	{
		get { return Url + "/time"; }
	}

	public static string GiftCodeUrl(string giftCode, string uid)
	{
		return Url + "/giftcode?cdk=" + Uri.EscapeDataString(giftCode) + "&uid=" + Uri.EscapeDataString(uid);
	}
}
