using UnityEngine;

/// <summary>
/// A formation cell; mPos is in pixels of a 640x960 screen.
/// </summary>
public class BonusGemCell
{
	public Vector3 mPos;
}
