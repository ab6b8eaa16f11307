/// <summary>
/// Boss artifact giving 1 base energy while held and taking 1 damage off player attacks from cards
/// outside its own owner deck.
/// </summary>
[ArtifactMeta(owner = Deck.peri, pools = new ArtifactPool[] { ArtifactPool.Boss }, unremovable = true)]
public class PowerDiversion : Artifact
{
	public override string Description()
	{
		return "Gain 1 extra <c=energy>ENERGY</c> every turn. <c=downside>All non-<c=peri>Peri</c> card attacks deal 1 less damage.</c>";
	}

	public override void OnReceiveArtifact(State state)
	{
		state.ship.baseEnergy++;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.baseEnergy--;
	}

	public override int ModifyBaseDamage(int baseDamage, Card card, State state, Combat combat, bool fromPlayer)
	{
		if (!fromPlayer)
		{
			return 0;
		}
		// Compares the card's deck with this artifact's owner from its meta. A null card or meta
		// gives a null deck, which also gets -1; cards of the owner deck get 0.
		Deck? deck = card?.GetMeta()?.deck;
		Deck value = base.GetMeta().owner;
		if (deck != value || !deck.HasValue)
		{
			return -1;
		}
		return 0;
	}
}
