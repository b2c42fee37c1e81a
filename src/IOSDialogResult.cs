/// <summary>
/// Five dialog results: yes, no, rated, remind or declined.
/// </summary>
public enum IOSDialogResult {

	YES,
	NO,
	RATED,
	REMIND,
	DECLINED
}
