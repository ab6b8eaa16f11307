/// <summary>
/// Two sizing modes; Parabola is zero, so an unset field holds it.
/// </summary>
public enum SizeMode
{
	Parabola,
	Constant
}
