/// <summary>
/// A whole-number pair: a grid index or an item size in ScrollBox.
/// </summary>
public struct Point
{
	public int x;
	public int y;

	public Point(int _x, int _y)
	{
		x = _x;
		y = _y;
	}
}
