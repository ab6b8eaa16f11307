/// <summary>
/// Event-only artifact counting normal damage hits taken; on the tenth it queues a heal of 99 and 2
/// max hull, once.
/// </summary>
[ArtifactMeta(owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.EventOnly })]
public class ScrapArmor : Artifact
{
	public int count;

	public bool alreadyActivated;

	public override string Description()
	{
		return "A single-use repair kit!\nThe 10th time you're hit while you have <c=artifact>SCRAP ARMOR</c>, gain 2 <c=hull>max hull</c> and <c=healing>heal to full</c>. <c=downside>This only works once.</c>";
	}

	public override Spr GetSprite()
	{
		if (!alreadyActivated)
		{
			return Spr.artifacts_ScrapArmor;
		}
		return Spr.artifacts_ScrapArmor_off;
	}

	public override int? GetDisplayNumber(State s)
	{
		if (count < 10)
		{
			return count;
		}
		return null;
	}

	public override void OnPlayerTakeNormalDamage(State state, Combat combat)
	{
		if (count < 10)
		{
			count++;
		}
		// On reaching 10, count jumps to 99 so this branch never runs again and the display
		// returns null. Example: the ninth hit shows 9, the tenth triggers.
		if (count == 10)
		{
			alreadyActivated = true;
			count = 99;
			combat.QueueImmediate(new AHeal
			{
				healAmount = 99,
				targetPlayer = true,
				artifactPulse = Key()
			});
			combat.QueueImmediate(new AHullMax
			{
				targetPlayer = true,
				amount = 2
			});
		}
	}
}
