/// <summary>
/// Invitation kinds: real-time match (0) or turn-based match (1).
/// </summary>
public enum GP_InvitationType {

	INVITATION_TYPE_REAL_TIME = 0,
	INVITATION_TYPE_TURN_BASED = 1
}
