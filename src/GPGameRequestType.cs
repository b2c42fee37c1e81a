/// <summary>
/// Game request kinds: gift (1) or wish (2); no value is 0.
/// </summary>
public enum GPGameRequestType {

	TYPE_GIFT = 1,
	TYPE_WISH = 2
}
