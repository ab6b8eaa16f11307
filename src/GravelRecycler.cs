/*
 * Queues 1 temp shield for the player each time an asteroid is destroyed.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.goat)]
public class GravelRecycler : Artifact
{
	public override string Description()
	{
		return "Gain 1 <c=status>TEMP SHIELD</c> every time an <c=drone>asteroid</c> is destroyed.";
	}

	/// <summary>
	/// Fires for every destroyed asteroid whatever its side or position, since wasPlayer and worldX
	/// are not read.
	/// </summary>
	public override void OnAsteroidIsDestroyed(State state, Combat combat, bool wasPlayer, int worldX)
	{
		combat.QueueImmediate(new AStatus
		{
			targetPlayer = true,
			status = Status.tempShield,
			statusAmount = 1,
			artifactPulse = Key(),
			timer = 0.5
		});
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		List<Tooltip> result = new List<Tooltip>();
		result.Add(new TTGlossary("midrow.asteroid"));
		result.Add(new TTGlossary("status.tempShield", "1"));
		return result;
	}
}
