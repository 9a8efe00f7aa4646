/// <summary>
/// Invincible summoned actor placed 75 units up in the UI layer. Its Spine animation plays at 1.5x
/// speed, and it destroys itself when any animation track ends. Each update only syncs the
/// animation's time scale.
/// </summary>
public class BossWarning : Aircraft
{
    public override void OnGameInitialize()
    {
        mAnimator = new AircraftAnimator();
        mAnimator.Initialize(gameObject);
        mAnimator.SetPlaybackSpeed(1.5f);
        SetMaxHP(100.0f);
        tag = "Summoned";
        Invincible = true;
        transform.parent = Game.NGUICamera.transform.parent;
        transform.localPosition = UnityEngine.Vector3.up * 75.0f;
        mAnimator.SpineAnim.state.End += delegate(Spine.AnimationState state, int trackIndex)
        {
            Destroy();
        };
    }
    public override void OnGameStart()
    {
    }
    public override void OnGameUpdate(float dt)
    {
        if (mAnimator != null)
        {
            mAnimator.SyncGameSceneTimeScale();
        }
    }
}
