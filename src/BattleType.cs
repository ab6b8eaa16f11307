/// <summary>
/// Names four battle kinds: Easy, Normal, Elite and Boss.
/// </summary>
public enum BattleType
{
	Easy,
	Normal,
	Elite,
	Boss
}
