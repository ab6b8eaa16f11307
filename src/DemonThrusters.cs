/*
 * Boss artifact that queues 1 evade at each turn start and, on pickup, caps the ship's evade
 * maximum at 3.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.riggs, pools = new ArtifactPool[] { ArtifactPool.Boss }, unremovable = true)]
public class DemonThrusters : Artifact
{
	private const int perTurn = 1;

	private const int maxEvade = 3;

	public override string Description()
	{
		return "Gain 1 <c=status>EVADE</c> every turn. <c=downside>You can no longer have more than 3 <c=status>EVADE</c> at a time.</c>";
	}

	public override void OnReceiveArtifact(State state)
	{
		int? num = state.ship.evadeMax;
		// evadeMax is nullable, and a lifted comparison with null is false, so the HasValue test
		// is what caps a null value. Examples: 5 becomes 3, null becomes 3, 2 stays 2.
		if (num > maxEvade || !num.HasValue)
		{
			state.ship.evadeMax = maxEvade;
		}
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		combat.QueueImmediate(new AStatus
		{
			status = Status.evade,
			statusAmount = perTurn,
			targetPlayer = true,
			artifactPulse = Key()
		});
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		return new List<Tooltip> { new TTGlossary("status.evade") };
	}
}
