/// <summary>
/// An ability that is cast and stopped, and grows stronger by level (from 1).
/// </summary>
public class Ability : BasicAbility
{
	private int mLevel = 1;

	public int Level
	{
		get { return mLevel; }
	}

	public void SetLevel(int level)
	{
		mLevel = level;
	}

	public virtual void Cast()
	{
	}

	public virtual void Stop()
	{
	}
}
