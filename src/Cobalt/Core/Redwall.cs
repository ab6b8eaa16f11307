/*
 * Turns shield gains into temp shield after each player status action. A positive shield change
 * queues shield set to 0 plus the same amount of temp shield, so gaining 2 leaves 0 shield and +2
 * temp shield. Any nonzero change to max shield sets it to 0, and only a positive change also
 * grants temp shield.
 */
namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, extraGlossary = new string[] { "status.tempShieldAlt" }, pools = new ArtifactPool[] { ArtifactPool.Unreleased })]
public class Redwall : Artifact
{
	public override string Description() => "Any time you would gain <c=status>SHIELD</c> or <c=status>SHIELD CAPACITY</c>, gain <c=status>TEMP SHIELD</c> instead.";
	
	public override void AfterPlayerStatusAction(State state, Combat combat, Status status, AStatusMode mode, int statusAmount)
	{
		if (status == Status.shield && statusAmount > 0)
		{
			combat.QueueImmediate(new AStatus()
			{
				status = Status.shield,
				statusAmount = 0,
				mode = AStatusMode.Set,
				targetPlayer = true,
				timer = 0,
			});
			combat.QueueImmediate(new AStatus()
			{
				status = Status.tempShield,
				statusAmount = statusAmount,
				targetPlayer = true,
				timer = 0,
				artifactPulse = this.Key(),
			});
		}
		
		// A status amount of 0, as the resetting actions use, passes neither check.
		if (status == Status.maxShield && statusAmount != 0)
		{
			combat.QueueImmediate(new AStatus()
			{
				status = Status.maxShield,
				statusAmount = 0,
				mode = AStatusMode.Set,
				targetPlayer = true,
				timer = 0,
				artifactPulse = this.Key(),
			});
			if (statusAmount > 0)
			{
				combat.QueueImmediate(new AStatus()
				{
					status = Status.tempShield,
					statusAmount = statusAmount,
					targetPlayer = true,
					timer = 0,
					artifactPulse = this.Key(),
				});
			}
		}
	}
}
