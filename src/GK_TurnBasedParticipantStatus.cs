/// <summary>
/// A turn-based participant's status, from Unknown (0) through Done (5).
/// </summary>
public enum GK_TurnBasedParticipantStatus {
	Unknown = 0,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}
