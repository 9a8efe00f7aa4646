using System.Collections;

/// <summary>
/// The lucky draw: rewards drawn by weight from LuckDraw.csv.
/// </summary>
public class LuckDrawContainer
{
	private ArrayList mPool;

	public LuckDrawContainer(ArrayList pool)
	{
		mPool = pool;
	}

	public ArrayList LuckDraw(int count)
	{
		ArrayList list = new ArrayList();
		for (int i = 0; i < count; i++)
		{
			list.Add(RewardModel.Pick(mPool));
		}
		return list;
	}
}
