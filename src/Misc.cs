/// <summary>
/// Tests whether flags and mask share any set bit; FlagAnd(6, 3) is true.
/// </summary>
public class Misc
{
	public static bool FlagAnd(int flags, int mask)
	{
		return (flags & mask) != 0;
	}
}
