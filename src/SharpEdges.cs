/// <summary>
/// Deals 1 hull damage to the enemy on each player deck reshuffle, at most cap times per turn.
/// </summary>
[ArtifactMeta(owner = Deck.colorless)]
public class SharpEdges : Artifact
{
	private const int cap = 3;

	public int count;

	public override string Description()
	{
		return "Every time your discard pile is shuffled back into your draw pile, the enemy loses 1 hull. <c=downside>Caps at 3 damage per turn.</c>";
	}

	public override int? GetDisplayNumber(State s)
	{
		if (count <= 0)
		{
			return null;
		}
		return count;
	}

	public override Spr GetSprite()
	{
		if (count >= cap)
		{
			return Spr.artifacts_SharpEdges_off;
		}
		return Spr.artifacts_SharpEdges;
	}

	public override void OnPlayerDeckShuffle(State state, Combat combat)
	{
		// count runs 0 to 3 per turn and resets at turn end and combat end; the display hides 0
		// and the sprite switches off once count reaches 3.
		if (count < cap)
		{
			count++;
			combat.QueueImmediate(new AHurt
			{
				targetPlayer = false,
				hurtAmount = 1,
				artifactPulse = Key()
			});
		}
	}

	public override void OnTurnEnd(State state, Combat combat)
	{
		count = 0;
	}

	public override void OnCombatEnd(State state)
	{
		count = 0;
	}
}
