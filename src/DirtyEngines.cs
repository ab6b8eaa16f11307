/*
 * Adds 1 base energy while held and adds a colorless Trash card to the draw pile on every second
 * turn start, with count tracking progress between drops.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss }, extraGlossary = new string[] { "cardtrait.temporary" }, unremovable = true)]
public class DirtyEngines : Artifact
{
	public int count;

	public override string Description()
	{
		return "Gain 1 extra <c=energy>ENERGY</c> every turn. <c=downside>Add a <c=card>Trash</c> to your draw pile every 2 turns.</c>";
	}

	public override int? GetDisplayNumber(State s)
	{
		return count;
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		return new List<Tooltip> { new TTCard
		{
			card = new ColorlessTrash()
		} };
	}

	public override void OnReceiveArtifact(State state)
	{
		state.ship.baseEnergy++;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.baseEnergy--;
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		count++;
		// count cycles 1, then 2 which resets it to 0 and queues the Trash, so the display shows 0
		// or 1. count is not reset at combat end, so the cycle continues into the next fight.
		if (count == 2)
		{
			count = 0;
			combat.QueueImmediate(new AAddCard
			{
				card = new ColorlessTrash(),
				destination = CardDestination.Deck,
				artifactPulse = Key()
			});
		}
	}
}
