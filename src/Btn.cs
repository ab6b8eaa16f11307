/// <summary>
/// Controller buttons, polled through Input.GetGpDown and named in button hints.
/// </summary>
public enum Btn
{
	A,
	B,
	X,
	Y,
	DpUp,
	DpDown,
	DpLeft,
	DpRight,
	BumperL,
	BumperR,
	TriggerL,
	TriggerR,
	Start,
	Select,
	Any
}
