/// <summary>
/// Grants 1 energy the first time the player receives a temporary card mid-combat, using active as
/// a once-per-combat flag.
/// </summary>
[ArtifactMeta(owner = Deck.catartifact)]
public class MultiThreading : Artifact
{
	public bool active = true;

	public override string Description()
	{
		return "The first time you get a <c=cardtrait>temporary</c> card each combat, gain 1 <c=energy>ENERGY</c>.";
	}

	public override Spr GetSprite()
	{
		if (!active)
		{
			return Spr.artifacts_MultiThreading_off;
		}
		return Spr.artifacts_MultiThreading;
	}

	public override void OnPlayerRecieveCardMidCombat(State state, Combat combat, Card card)
	{
		// Reads temporary through GetDataWithOverrides, so overridden data counts. active clears
		// before the energy is queued, and only OnCombatEnd sets it back.
		if (card.GetDataWithOverrides(state).temporary && active)
		{
			active = false;
			combat.QueueImmediate(new AEnergy
			{
				changeAmount = 1,
				artifactPulse = Key()
			});
		}
	}

	public override void OnCombatEnd(State state)
	{
		active = true;
	}
}
