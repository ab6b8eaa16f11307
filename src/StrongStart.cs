using System.Collections.Generic;

/// <summary>
/// Queues 1 boost for the player at the start of the first turn of each combat.
/// </summary>
[ArtifactMeta(owner = Deck.hacker)]
public class StrongStart : Artifact
{
	public override string Description()
	{
		return "Gain 1 <c=status>BOOST</c> at the start of your first turn of combat.";
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		// No stored flag is needed: the turn number alone limits this to the first turn of every
		// combat.
		if (combat.turn == 1)
		{
			combat.Queue(new AStatus
			{
				status = Status.boost,
				statusAmount = 1,
				targetPlayer = true,
				artifactPulse = Key()
			});
		}
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		List<Tooltip> result = new List<Tooltip>();
		result.Add(new TTGlossary("status.boost", "1"));
		return result;
	}
}
