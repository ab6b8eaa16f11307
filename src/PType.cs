/// <summary>
/// Ship part kinds; LightFighter.Update finds its cannons by comparing against this type.
/// </summary>
public enum PType
{
	wing,
	cannon,
	missiles,
	cockpit,
	empty,
	special,
	comms
}
