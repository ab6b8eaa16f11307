/*
 * Defines a one-cost card that makes a small attack and grants the player one autopilot.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(rarity = Rarity.common, deck = Deck.hacker, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class RerouteCard : Card
{
	public override string Name() => "Reroute";

	public override CardData GetData(State state)
		=> new() { cost = 1, art = Spr.cards_Desktop };

	// A raises the base damage from 1 to 2. B keeps 1 damage but draws a card between the attack
	// and the autopilot.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None =>
			[
				new AAttack { damage = GetDmg(s, 1) },
				new AStatus { targetPlayer = true, status = Status.autopilot, statusAmount = 1 }
			],
			Upgrade.A =>
			[
				new AAttack { damage = GetDmg(s, 2) },
				new AStatus { targetPlayer = true, status = Status.autopilot, statusAmount = 1 }
			],
			Upgrade.B =>
			[
				new AAttack { damage = GetDmg(s, 1) },
				new ADrawCard { count = 1 },
				new AStatus { targetPlayer = true, status = Status.autopilot, statusAmount = 1 }
			]
		};
}
