/*
 * On the first hull loss each turn, queues 1 overdrive and raises the damage of player attacks
 * already waiting in the action queue; alreadyActivated limits this to once per turn.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.peri)]
public class RevengeDrive : Artifact
{
	public bool alreadyActivated;

	public override string Description()
	{
		return "The first time you lose hull each turn, gain 1 <c=status>overdrive</c>.";
	}

	public override Spr GetSprite()
	{
		if (!alreadyActivated)
		{
			return Spr.artifacts_RevengeDrive;
		}
		return Spr.artifacts_RevengeDrive_off;
	}

	public override void OnPlayerLoseHull(State state, Combat combat, int amount)
	{
		if (!alreadyActivated)
		{
			combat.QueueImmediate(new AStatus
			{
				targetPlayer = true,
				status = Status.overdrive,
				statusAmount = 1
			});
			// Attacks already in combat.cardActions get the bonus written into their damage
			// directly. Only non-drone attacks aimed at the enemy count, and boost adds to it:
			// with boost 1 each gets +2.
			foreach (CardAction cardAction in combat.cardActions)
			{
				if (cardAction is AAttack attack && !attack.targetPlayer && !attack.fromDroneX.HasValue)
				{
					attack.damage += 1 + state.ship.Get(Status.boost);
				}
			}
			alreadyActivated = true;
		}
	}

	/// <summary>
	/// Re-arms the trigger each turn; combat end clears it as well.
	/// </summary>
	public override void OnTurnStart(State state, Combat combat)
	{
		alreadyActivated = false;
	}

	public override void OnCombatEnd(State state)
	{
		alreadyActivated = false;
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		List<Tooltip> result = new List<Tooltip>();
		result.Add(new TTGlossary("status.overdrive", "1"));
		return result;
	}
}
