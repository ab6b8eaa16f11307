/// <summary>
/// Order matters: the editor combo maps its entries onto (Platform)(index - 1). The other
/// names are what callers use for mouse and keyboard, so they share the Desktop value.
/// </summary>
public enum Platform
{
	Desktop,
	Xbox,
	NX,
	PS,
	MK = Desktop,
	MouseKeyboard = Desktop,
	PC = Desktop,
	Standard = Desktop,
	Null = Desktop
}
