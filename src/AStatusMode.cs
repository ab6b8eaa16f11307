/// <summary>
/// Add is the default for AStatus.
/// </summary>
public enum AStatusMode
{
	Add,
	Set,
	Mult
}
