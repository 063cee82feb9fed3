/// <summary>
/// Holds the player's current PlayerStateEnum, which PlayerData reads and sets each physics step.
/// </summary>
public class PlayerStateMachine
{
	private PlayerStateEnum m_index_state;

	public PlayerStateMachine(PlayerStateEnum m_index_state)
	{
		this.m_index_state = m_index_state;
	}

	public PlayerStateEnum index_state
	{
		get{return m_index_state;}
		set{m_index_state = value;}
	}


}
