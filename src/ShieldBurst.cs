/// <summary>
/// Boss artifact that queues 1 temp shield whenever the player gains shield.
/// </summary>
[ArtifactMeta(owner = Deck.dizzy, pools = new ArtifactPool[] { ArtifactPool.Boss }, extraGlossary = new string[] { "status.shieldAlt", "status.tempShieldAlt" }, unremovable = true)]
public class ShieldBurst : Artifact
{
	public override string Description()
	{
		return "Every time you gain any <c=status>SHIELD</c>, gain 1 <c=status>TEMP SHIELD</c>.";
	}

	public override void AfterPlayerStatusAction(State state, Combat combat, Status status, AStatusMode mode, int statusAmount)
	{
		// Only Add mode with a positive amount triggers, so setting shield or adding 0 does
		// nothing; the temp shield it grants cannot retrigger it, since status must be shield.
		if (status == Status.shield && mode == AStatusMode.Add && statusAmount > 0)
		{
			combat.QueueImmediate(new AStatus
			{
				status = Status.tempShield,
				statusAmount = 1,
				targetPlayer = true,
				artifactPulse = Key()
			});
		}
	}
}
