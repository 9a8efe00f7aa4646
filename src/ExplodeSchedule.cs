/*
 * Data record for one explosion: name, position, delay and audio flag.
 */
using UnityEngine;

public class ExplodeSchedule
{
	public string Name;
	public Vector3 Position;
	public float DelayTime;
	public bool PlayAudio;
}
