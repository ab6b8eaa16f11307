/// <summary>
/// Part damage modifiers; the Knight's duel breaks when its weak or brittle part is hit.
/// </summary>
public enum PDamMod
{
	none,
	weak,
	armor,
	brittle
}
