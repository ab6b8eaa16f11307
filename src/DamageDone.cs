/// <summary>
/// Outcome of one damage application, split into shield and hull effects.
/// </summary>
public class DamageDone
{
	public bool hitShield;
	public bool hitHull;
	public int hullAmt;
	public bool poppedShield;
}
