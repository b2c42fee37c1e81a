/// <summary>
/// How match data is sent: reliable (0) or unreliable (1).
/// </summary>
public enum GK_MatchSendDataMode {
	RELIABLE = 0,
	UNRELIABLE  = 1
}
