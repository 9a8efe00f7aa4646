using System;

/// <summary>
/// A float kept masked in memory, so a memory scanner does not find the plain value.
/// </summary>
public class SecureFloat
{
	private int mMask = UnityEngine.Random.Range(1, int.MaxValue);
	private int mBits;

	public float Value
	{
		get { return BitConverter.ToSingle(BitConverter.GetBytes(mBits ^ mMask), 0); }
	}

	public void Reset(float value)
	{
		mBits = BitConverter.ToInt32(BitConverter.GetBytes(value), 0) ^ mMask;
	}
}
