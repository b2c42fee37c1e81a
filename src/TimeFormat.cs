/*
 * Builds display strings from a number of seconds, either as one combined clock string or as
 * single components, with or without zero padding.
 */
using System;

public static class TimeFormat
{
	#region Playback
	
	public static string FormatTimeString(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		string time = string.Empty;
		string minutes = string.Empty;
		string hours = string.Empty;
		string days = string.Empty;
		// The fraction is rounded to two places and turned into a string such as "0.25".
		string MSeconds = Math.Round(_time-Math.Truncate(_time), 2).ToString();
		
		// Remove(0, 1) strips the leading "0", leaving ".25". A whole number gives "0" and so no
		// fraction at all.
		time = t.Seconds.ToString() + MSeconds.Remove(0, 1);
		
		// Seconds below ten get a leading zero, e.g. "05.25".
		if(t.Seconds < 10) time = "0" + t.Seconds.ToString() + MSeconds.Remove(0, 1);
		
		// Only more than one full minute adds a minutes part. For example, 75.25 seconds gives
		// "01:15.25".
		if(t.TotalMinutes > 1) {
			if(t.Minutes < 10) minutes = "0" + t.Minutes.ToString() + ":";
			else minutes = t.Minutes.ToString() + ":";
		}
		
		// Hours appear only past one full hour, e.g. 3725 seconds gives "01:02:05".
		if(t.TotalHours > 1) {
			if(t.Hours < 10) hours = "0" + t.Hours.ToString() + ":";
			else hours = t.Hours.ToString() + ":";
		}
		
		if(t.TotalDays > 1) {
			// Days are not padded and end with "d ".
			days = t.Days.ToString() + "d ";
		}
		
		return days + hours + minutes + time;
	}
	
	public static string ReturnMilliSeconds(float _time)
	{
		// Unlike FormatTimeString, the leading "0" is kept, e.g. 1.5 gives "0.5".
		return Math.Round(_time-Math.Truncate(_time), 2).ToString();
	}
	
	
	public static string ReturnSeconds(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		// Only the seconds within the minute are returned, so 75 gives "15", not "75".
		return t.Seconds.ToString();
	} 
	
	
	public static string ReturnMinutes(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		// Minutes within the hour, so 3725 seconds gives "2".
		return t.Minutes.ToString();
	}
	
	
	public static string ReturnHours(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		// Hours within the day, so 3725 seconds gives "1".
		return t.Hours.ToString();
	}
	
	
	public static string ReturnDays(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		return t.Days.ToString();
	}
	
	
	public static string ReturnFormattedMilliSeconds(float _time)
	{
		// The same as ReturnMilliSeconds: no padding or stripping.
		return Math.Round(_time-Math.Truncate(_time), 2).ToString();	
	}
	
	public static string ReturnFormattedSeconds(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		string time = t.Seconds.ToString();
		// Padded to two digits, so 5 seconds gives "05".
		if(t.Seconds < 10) time = "0" + t.Seconds.ToString();
		
		return time;
	}
	
	public static string ReturnFormattedMinutes(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		string minutes = t.Minutes.ToString();

        // Padded like seconds, so 125 seconds gives "02".
        if (t.Minutes < 10)
        {
            minutes = "0" + t.Minutes.ToString();
        }
		
		return minutes;
	}
	
	public static string ReturnFormattedHours(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		string hours = t.Hours.ToString();
		// Padded to two digits, e.g. 3600 seconds gives "01".
		if(t.Hours < 10) hours = "0" + t.Hours.ToString();
		
		return hours;
	}
	
	public static string ReturnFormattedDays(float _time)
	{
		TimeSpan t = TimeSpan.FromSeconds(_time);
		// Days are never padded.
		return t.Days.ToString();
	}
	
	#endregion
}
