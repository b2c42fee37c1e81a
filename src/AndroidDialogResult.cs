/// <summary>
/// Six dialog outcomes, including rated, remind, declined and closed.
/// </summary>
public enum AndroidDialogResult {

	YES,
	NO,
	RATED,
	REMIND,
	DECLINED,
	CLOSED
}
