/// <summary>
/// Leaderboard time ranges: today (0), week (1) or all time (2).
/// </summary>
public enum GK_TimeSpan {

	TODAY = 0,
	WEEK,
	ALL_TIME
}
