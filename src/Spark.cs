/// <summary>
/// Plain data for one spark: its position, its age advanced by dt, and a random seed.
/// </summary>
public class Spark
{
	public Vec pos;

	public double age;

	public double seed;
}
