/// <summary>
/// Boss artifact that adds 1 to base max shield on pickup and at each turn start either adds 1
/// shield or, if shield is already at max, queues 2 hull damage to the player.
/// </summary>
[ArtifactMeta(owner = Deck.dizzy, pools = new ArtifactPool[] { ArtifactPool.Boss }, extraGlossary = new string[] { "status.shieldAlt" }, unremovable = true)]
public class Prototype22 : Artifact
{
	public override string Description()
	{
		return "Permanently gain +1 <c=keyword>max shield</c> on pickup. Gain 1 <c=status>SHIELD</c> at the start of every turn. <c=downside>If shield was already full, take 2 hull damage.</c>";
	}

	public override string Name()
	{
		return "PROTOTYPE 22";
	}

	public override void OnReceiveArtifact(State state)
	{
		state.ship.shieldMaxBase++;
	}

	public override void OnRemoveArtifact(State state)
	{
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		// Uses >= against GetMaxShield: with max 5, shield 5 queues the hurt and no shield, while
		// shield 4 gains 1 to reach 5.
		if (state.ship.Get(Status.shield) >= state.ship.GetMaxShield())
		{
			combat.QueueImmediate(new AHurt
			{
				hurtAmount = 2,
				targetPlayer = true,
				artifactPulse = Key()
			});
		}
		else
		{
			combat.QueueImmediate(new AStatus
			{
				status = Status.shield,
				statusAmount = 1,
				targetPlayer = true,
				artifactPulse = Key()
			});
		}
	}
}
