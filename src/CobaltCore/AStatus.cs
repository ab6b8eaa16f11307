/*
 * Adds to, sets or multiplies a status on the player ship or the enemy ship, and does nothing if
 * that ship is missing or has no hull. The change is measured as the value after minus the value
 * before. That difference drives the per-turn gained-status records, the heat overheat flags and
 * the gain or loss sound. Artifacts are notified only for player-targeted actions. Tooltips and
 * the icon describe the action before it runs.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AStatus : CardAction
{
	public Status status;

	public int statusAmount;

	public bool targetPlayer;

	public int fromX;

	public HashSet<Status>? extraStatusPulses;

	public AStatusMode mode;

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = new List<Tooltip>();
		if (!targetPlayer)
		{
			list.Add(new TTGlossary("actionMisc.outgoing"));
		}
		if (status == Status.maxShield && statusAmount < 0)
		{
			// A negative max-shield change is shown as a positive number under the lowering text.
			list.Add(new TTGlossary("status.maxShieldLower", $"<c=boldPink>{statusAmount * -1}</c>"));
			return list;
		}
		if (status == Status.heat)
		{
			// The heat tooltip shows the player's own heat trigger, and a fixed 3 for the enemy.
			list.Add(new TTGlossary("status.heat", $"<c=boldPink>{(targetPlayer ? s.ship.heatTrigger : 3)}</c>"));
			return list;
		}
		if (status == Status.shield && mode == AStatusMode.Set)
		{
			list.Add(new TTGlossary("status.shieldAlt"));
			return list;
		}
		list.AddRange(StatusMeta.GetTooltips(status, statusAmount));
		return list;
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship? ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship == null || ship.hull <= 0)
		{
			return;
		}
		// Serenity absorbs a heat gain: one serenity is queued for removal and no heat is applied.
		if (ship.Get(Status.serenity) > 0 && status == Status.heat && statusAmount > 0)
		{
			c.QueueImmediate(new AStatus
			{
				status = Status.serenity,
				statusAmount = -1,
				targetPlayer = targetPlayer,
				timer = 0.0
			});
			return;
		}
		int num = ship.Get(status);
		// Boost applies only to positive Add actions and is used up entirely. Example: adding 2
		// shield with 1 boost adds 3 and sets boost to 0.
		if (mode == AStatusMode.Add && statusAmount > 0 && ship.Get(Status.boost) > 0)
		{
			statusAmount += ship.Get(Status.boost);
			ship.Set(Status.boost, 0);
		}
		switch (mode)
		{
		case AStatusMode.Add:
			ship.Add(status, statusAmount);
			break;
		case AStatusMode.Set:
			ship.Set(status, statusAmount);
			break;
		case AStatusMode.Mult:
			ship.Set(status, ship.Get(status) * statusAmount);
			break;
		}
		int num2 = ship.Get(status);
		int num3 = num2 - num;
		if (extraStatusPulses != null)
		{
			foreach (Status extraStatusPuls in extraStatusPulses)
			{
				ship.PulseStatus(extraStatusPuls);
			}
		}
		if (num3 > 0)
		{
			if (targetPlayer)
			{
				g.state.storyVars.statusesPlayerGainedThisTurn.Add(status);
			}
			if (!targetPlayer)
			{
				g.state.storyVars.statusesEnemyGainedThisTurn.Add(status);
			}
		}
		if (status == Status.heat && targetPlayer)
		{
			if (num2 >= s.ship.heatTrigger)
			{
				g.state.storyVars.goingToOverheat = true;
				g.state.storyVars.wasGoingToOverheatButStopped = false;
			}
			// Both flags are updated only when heat crosses the trigger, in either direction.
			if (num >= s.ship.heatTrigger && num2 < s.ship.heatTrigger)
			{
				g.state.storyVars.goingToOverheat = false;
				g.state.storyVars.wasGoingToOverheatButStopped = true;
			}
		}
		// The player's fragments are checked whatever the target. Three are traded for one energy
		// once per action, so 4 fragments become 1 fragment and +1 energy.
		if (status == Status.energyFragment && g.state.ship.Get(Status.energyFragment) >= 3)
		{
			g.state.ship.Set(Status.energyFragment, g.state.ship.Get(Status.energyFragment) - 3);
			c.energy++;
		}
		if (targetPlayer)
		{
			foreach (Artifact item in s.EnumerateAllArtifacts())
			{
				item.AfterPlayerStatusAction(s, c, status, mode, statusAmount);
			}
		}
		Audio.Play(StatusMeta.GetSound(status, num3 >= 0));
	}

	public override Icon? GetIcon(State s)
	{
		// Set mode shows no number on the icon.
		int? amount = ((mode == AStatusMode.Set) ? ((int?)null) : new int?(statusAmount));
		return new Icon(DB.statuses[status].icon, amount, Colors.textMain);
	}
}
