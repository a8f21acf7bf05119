/// <summary>
/// Pair of integer coordinates; as a class, it is compared by reference, not by value.
/// </summary>
public class Point
{
	public int I;
	public int J;

	public Point (int i, int j)
	{
		I = i;
		J = j;
	}
}
