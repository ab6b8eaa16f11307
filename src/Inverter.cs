/*
 * Turns the player's current shield into overdrive. It grants overdrive equal to the shield count
 * and then sets shield to 0, or to 2 on B. A plays like the base card but costs 1 instead of 2.
 */
using System.Collections.Generic;
using Sentry;

[CardMeta(
	rarity = Rarity.rare,
	deck = Deck.peri,
	upgradesTo = [Upgrade.A, Upgrade.B],
	extraGlossary = [ "status.shieldAlt", "status.overdriveAlt" ],
	weirdCard = true
	)]
public class Inverter : Card
{


	public override string Name()
	{
		return "Inverter";
	}

	public override CardData GetData(State state)
	{
		return new CardData
		{
			cost = this.upgrade switch { Upgrade.None => 2, Upgrade.A => 1, Upgrade.B => 2 },
			art = Spr.cards_Inverter
		};
	}

	/// <summary>
	/// Returns the ship's shield count only while the current route is a Combat, and 0 otherwise.
	/// </summary>
	private int GetShieldAmt(State s) {
		return s.route is Combat c ? s.ship.Get(Status.shield) : 0;
	}

	public override List<CardAction> GetActions(State s, Combat c) {
		// The overdrive amount is read from shield when this list is built, before the Set action
		// clears it. For example, with 5 shield the base card grants 5 overdrive and leaves 0
		// shield, and B grants 5 and leaves 2. The hint action names shield as the variable, and
		// both status actions set omitFromTooltips.
		return upgrade switch {
			Upgrade.None => [
				new AVariableHint() { status = Status.shield },
				new AStatus() { status = Status.overdrive, statusAmount = GetShieldAmt(s), targetPlayer = true, omitFromTooltips = true, xHint = 1 }, 
				new AStatus() { status = Status.shield, statusAmount = 0, mode = AStatusMode.Set, targetPlayer = true, omitFromTooltips = true }
			],
			Upgrade.A => [
				new AVariableHint() { status = Status.shield },
				new AStatus() { status = Status.overdrive, statusAmount = GetShieldAmt(s), targetPlayer = true, omitFromTooltips = true, xHint = 1 }, 
				new AStatus() { status = Status.shield, statusAmount = 0, mode = AStatusMode.Set, targetPlayer = true, omitFromTooltips = true }
			],
			Upgrade.B => [
				new AVariableHint() { status = Status.shield },
				new AStatus() { status = Status.overdrive, statusAmount = GetShieldAmt(s), targetPlayer = true, omitFromTooltips = true, xHint = 1 }, 
				new AStatus() { status = Status.shield, statusAmount = 2, mode = AStatusMode.Set, targetPlayer = true, omitFromTooltips = true }
			]
		};
	}
}
