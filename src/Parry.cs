/*
 * Attacks for the summed damage of the attack intents on the enemy ship's parts, passed through
 * GetDmg. GetHandCannonTotal supplies both the attack and the number shown in the description. A
 * removes exhaust, and B keeps exhaust but retains the card in hand.
 */
using System.Collections.Generic;

[CardMeta(
	rarity = Rarity.rare,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B]
	)]
public class Parry : Card
{
	public override string Name() {
		return "Parry";
	}

	public override CardData GetData(State state) {
		return new CardData {
			cost = 3,
			exhaust = upgrade switch { Upgrade.None => true, Upgrade.A => false, Upgrade.B => true },
			retain = upgrade switch { Upgrade.None => false, Upgrade.A => false, Upgrade.B => true },
			description = Loc.T("card.Parry.desc", "Attack. Damage = total dmg of enemy's cannon attacks{0}.", state.route is Combat ? ": <c=hurt>" + GetDmg(state, GetHandCannonTotal(state)) + "</c>" : "")
		};
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		return [
			new AAttack() { damage = GetDmg(s, GetHandCannonTotal(s)) }
		];
	}

	private int GetHandCannonTotal(State s) {
		int total = 0;
		if (s.route is Combat c) {
			foreach (Part p in c.otherShip.parts) {
				if (p.intent is IntentAttack atk) {
					// Each attack intent adds its damage times multiHit. For example, intents of 2
					// damage x3 and 4 damage x1 give 6 + 4 = 10. Parts without an attack intent
					// add nothing.
					total += GetDmg(s, atk.damage, true) * atk.multiHit;
				}
			}
		}
		return total;
	}
}
