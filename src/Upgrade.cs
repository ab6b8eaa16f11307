/// <summary>
/// Order matters: RunSummary casts i % 3 onto it.
/// </summary>
public enum Upgrade
{
	None,
	A,
	B
}
