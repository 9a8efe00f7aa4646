using System.Collections.Generic;

/// <summary>
/// A flying actor: enemies, bosses and the boss warning banner.
/// </summary>
public class Aircraft : Actor
{
	// Boss FSM ids, one space with Actor.Behaviors and BasicBossBehaviors.BasicBossBehaviorSwitchs.
	// Boss_90019 turns its cabin in every state from FSM_MOVE on.
	public enum States
	{
		FSM_IDLE = 0,
		FSM_SPAWN = 1,
		FSM_TRANSFORM = 2,
		FSM_MOVE = 3,
		FSM_MOVE2 = 4,
		FSM_ATTACK = 5,
		FSM_MOVE_ATTACK = 6,
		FSM_DIE = 7
	}

	public enum Tiers
	{
		Normal,
		Elite,
		Boss
	}

	// Named flags; "PopLocking" lets only the death switch through (set once a boss is dying).
	public Dictionary<string, object> value = new Dictionary<string, object>();
}
