/// <summary>
/// Treats null and empty strings alike: IsNull is true for both.
/// </summary>
public class StringUtil
{
	public static bool IsNull(string s)
	{
		return string.IsNullOrEmpty(s);
	}
}
