using UnityEngine;

/// <summary>
/// A life bar with colour layers: mIndex extra bars remain under the current one, each drawn in
/// colors[index] (the next one shows in the Background).
/// </summary>
public class Lifebar : MonoBehaviour
{
	public UISprite Background;
	public UISprite Foreground;
	public Color[] colors;
	protected int mIndex;

	public virtual void OnGameInitialize()
	{
	}

	public void SetMaxIndex(int index)
	{
		mIndex = index;
		Foreground.color = colors[index];
		if (index >= 1)
		{
			Background.color = colors[index - 1];
		}
	}

	public virtual void SetValue(float value)
	{
	}

	/// <summary>
	/// Moves to the next bar; false when none is left.
	/// </summary>
	public virtual bool ChangeColor()
	{
		if (mIndex <= 0)
		{
			return false;
		}
		mIndex--;
		return true;
	}
}
