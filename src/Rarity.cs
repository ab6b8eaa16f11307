/// <summary>
/// Ordered from common to rare; card lists sort by it.
/// </summary>
public enum Rarity
{
	common,
	uncommon,
	rare
}
