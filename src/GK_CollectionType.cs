/// <summary>
/// Leaderboard collection scope; GLOBAL is 1 and FRIENDS is 0, not in declared order.
/// </summary>
public enum GK_CollectionType {

	GLOBAL = 1,
	FRIENDS = 0
}
