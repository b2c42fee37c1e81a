/// <summary>
/// Gender values: Unknown (0), Male (1) or Female (2).
/// </summary>
public enum GoogleGender {
	
	Unknown = 0,
	Male = 1,
	Female = 2
}
