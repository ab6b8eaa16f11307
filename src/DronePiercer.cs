/// <summary>
/// Makes every drone attack on the enemy pierce by answering the drone pierce hook with true
/// unconditionally.
/// </summary>
[ArtifactMeta(owner = Deck.goat, extraGlossary = new string[] { "action.attackPiercing" })]
public class DronePiercer : Artifact
{
	public override string Description()
	{
		return "Drones that attack the enemy ship pierce.";
	}

	public override bool? OnDroneAttackEnemyMakeItPierce(State state, Combat combat)
	{
		return true;
	}
}
