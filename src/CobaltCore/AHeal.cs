/*
 * Heals the player or the enemy ship by healAmount plus each artifact's modifier. The tooltip, the
 * icon and the upgrade text all show that modified amount.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

public class AHeal : CardAction
{
	public int healAmount;

	public bool targetPlayer;

	public string? extraArt;

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.heal", RealHealAmount(s, healAmount))
		};
	}

	/// <summary>
	/// Each artifact receives the base amount rather than the running total, so modifiers add
	/// instead of compounding: a base of 2 with two artifacts adding 1 each gives 4.
	/// </summary>
	public int RealHealAmount(State s, int baseHealAmount)
	{
		int num = baseHealAmount;
		foreach (Artifact item in s.EnumerateAllArtifacts())
		{
			num += item.ModifyHealAmount(baseHealAmount, s);
		}
		return num;
	}

	public override void Begin(G g, State s, Combat c)
	{
		// Lets this heal still run after a kill.
		canRunAfterKill = true;
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship != null)
		{
			ship.Heal(RealHealAmount(s, healAmount));
			Audio.Play(FSPRO.Event.Status_PowerUp);
		}
	}

	public override string GetUpgradeText(State s)
	{
		// The sign and the number both come from the modified amount, so -1 is shown as "- 1
		// Hull".
		return Loc.T("action.heal.GetUpgradeText", "{0} {1} Hull", (RealHealAmount(s, healAmount) >= 0) ? "+" : "-", Math.Abs(RealHealAmount(s, healAmount)));
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_heal, RealHealAmount(s, healAmount), Colors.heal);
	}
}
