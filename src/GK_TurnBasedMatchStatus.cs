/// <summary>
/// Turn-based match status: Unknown (0), Open, Ended or Matching.
/// </summary>
public enum GK_TurnBasedMatchStatus {
	Unknown = 0,
	Open,
	Ended,
	Matching
}
