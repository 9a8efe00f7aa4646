using UnityEngine;

/// <summary>
/// The pointer: the left mouse button or the first touch.
/// </summary>
public class RawInput
{
	// True on the frame the pointer goes down.
	public static bool IsPressed()
	{
		return Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began);
	}

	// True while the pointer is down.
	public static bool IsPressing()
	{
		return Input.GetMouseButton(0) || Input.touchCount > 0;
	}
}
