/// <summary>
/// Match kinds: turn-based (0) or real-time (1).
/// </summary>
public enum GK_MatchType {
	TurnBased = 0,
	RealTime
}
