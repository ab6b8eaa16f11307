/*
 * Puts one Glissade card into the player's hand at each combat start.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.peri)]
public class Premeditation : Artifact
{
	public override string Description()
	{
		return "At the start of combat, gain a <c=card>Glissade</c>.";
	}

	/// <summary>
	/// Runs in OnCombatStart with no flag, so a Glissade is added in every fight, not only the
	/// first.
	/// </summary>
	public override void OnCombatStart(State state, Combat combat)
	{
		combat.QueueImmediate(new AAddCard
		{
			card = new Glissade(),
			destination = CardDestination.Hand,
			amount = 1
		});
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		return new List<Tooltip>
		{
			new TTCard
			{
				card = new Glissade()
			},
			new TTGlossary("cardtrait.retain"),
			new TTGlossary("cardtrait.flippable")
		};
	}
}
