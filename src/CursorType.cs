/// <summary>
/// Pointer aliases Default, so there are only two distinct values.
/// </summary>
public enum CursorType
{
	Default,
	Pointer = Default,
	Hand
}
