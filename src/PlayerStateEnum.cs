/// <summary>
/// The rider's states, kept by PlayerStateMachine.
/// </summary>
public enum PlayerStateEnum
{
	IDDLE,
	MOVING,
	STUN,
	DEATH
}
