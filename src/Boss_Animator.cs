/// <summary>
/// Animation state ids of BossAnimator. Walk shares Idle's number, so the walk plays "Idle_n".
/// </summary>
public class Boss_Animator
{
	public enum AniType
	{
		Boss_Idle = 0,
		Boss_Walk = 0,
		Boss_Die = 1,
		Attack = 3
	}
}
