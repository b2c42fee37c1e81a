/// <summary>
/// Date/time picker modes, numbered 1–4; no value is 0.
/// </summary>
public enum IOSDateTimePickerMode {

	Time = 1,
	Date = 2,
	DateAndTime = 3,
	CountdownTimer = 4,
}
