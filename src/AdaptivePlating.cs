/// <summary>
/// Bumps the ship's boss-kill and elite-kill hull gain counters while the artifact is held.
/// </summary>
[ArtifactMeta(owner = Deck.colorless)]
public class AdaptivePlating : Artifact
{
	public override string Description()
	{
		return "Gain <c=keyword>+1</c> <c=hull>max hull</c> and <c=healing>heal 1</c> every time you defeat a boss or elite.";
	}

	public override void OnReceiveArtifact(State state)
	{
		// Increments rather than assigns, so other sources adding to these counters keep their
		// share; removal subtracts the same 1.
		state.ship.hpGainFromBossKills++;
		state.ship.hpGainFromEliteKills++;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.hpGainFromBossKills--;
		state.ship.hpGainFromEliteKills--;
	}
}
