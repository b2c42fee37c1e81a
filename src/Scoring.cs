/// <summary>
/// Converts finish time against par into points, 200 per second under par (negative over par), and
/// formats scores with group separators.
/// </summary>
public static class Scoring
{
	public static int timeScore = 200;
	
	public static int TimeScore(float time, float parTime)
	{
		return (int)(timeScore * (parTime - time));	
	}
	
	public static string FormatScore(int _score)
	{
		return string.Format("{0:n0}", _score);
	}
}
