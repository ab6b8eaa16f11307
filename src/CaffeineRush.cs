/// <summary>
/// Grants 1 evade to the player each time the player's deck is reshuffled.
/// </summary>
[ArtifactMeta(owner = Deck.riggs)]
public class CaffeineRush : Artifact
{
	public override string Description()
	{
		return "Every time your discard pile is shuffled back into your draw pile, gain 1 <c=status>EVADE</c>.";
	}

	public override void OnPlayerDeckShuffle(State state, Combat combat)
	{
		// The status action carries this artifact's Key() as artifactPulse.
		combat.QueueImmediate(new AStatus
		{
			targetPlayer = true,
			status = Status.evade,
			statusAmount = 1,
			artifactPulse = Key()
		});
	}
}
