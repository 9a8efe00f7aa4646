/// <summary>
/// Data record linking an animation name to an emitter, bullet, skeleton bone, timing, duration and
/// ability.
/// </summary>
public class BossEmitterSchedule
{
	public string AnimName;
	public Emitter.EmitterParent Emitter;
	public Emitter.Proj_Bullet Bullet;
	public SkeletonAnimation SkeletonAnimation;
	public Spine.Bone Bone;
	public Timing timing;
	public int TimeScale;
	public float Duration;
	public bool Stationary;
	public Ability Ability;

	public enum Timing
	{
		Begin = 0,
		End = 1,
	}
}
