/// <summary>
/// Returns a constant 1 from the heal hook whatever baseAmount is, giving one extra point per heal.
/// </summary>
[ArtifactMeta(owner = Deck.colorless)]
public class HealBooster : Artifact
{
	public override string Description()
	{
		return "Every time you <c=healing>heal</c>, heal 1 more.";
	}

	public override int ModifyHealAmount(int baseAmount, State state)
	{
		return 1;
	}
}
