/*
 * A 4-damage attack that costs 1, or 0 on B, and then adds TrashFumes cards to the draw pile. The
 * base card and B add 3 Fumes and A adds 2. The description built in GetData repeats both the
 * damage and the Fumes count, so the two switches must be changed together.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.uncommon,
	deck = Deck.peri,
	extraGlossary = ["cardtrait.temporary", "cardtrait.exhaust"],
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class FumeCannon : Card
{

	public override string Name()
	{
		return "Frontloaded Blast";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = this.upgrade switch { Upgrade.None => 1, Upgrade.A => 1, Upgrade.B => 0 },
			description = Loc.T("card.FumeCannon.desc", "Attack for {0} damage. Add {1} <c=card>Fumes</c> to your draw pile.", "<c=redd>" + GetDmg(state, 4) + "</c>",  upgrade switch { Upgrade.None => 3, Upgrade.A => 2, Upgrade.B => 3})
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		// Only A and B set a 0.20 waitBeforeMoving on the added cards; the base card leaves it
		// unset.
		return this.upgrade switch {
			Upgrade.None => [
				new AAttack() { targetPlayer = false, damage = GetDmg(s, 4) },
				new AAddCard() { card = new TrashFumes(), destination = CardDestination.Deck, amount = 3 }
			],
			Upgrade.A => [
				new AAttack() { targetPlayer = false, damage = GetDmg(s, 4) },
				new AAddCard() { card = new TrashFumes(), destination = CardDestination.Deck, amount = 2, waitBeforeMoving = 0.20 }
			],
			Upgrade.B => [
				new AAttack() { targetPlayer = false, damage = GetDmg(s, 4) },
				new AAddCard() { card = new TrashFumes(), destination = CardDestination.Deck, amount = 3, waitBeforeMoving = 0.20 }
			]
		};
	}
}
