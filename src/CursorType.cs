public enum CursorType
{
	Default,
	Pointer,
	Hand
}
