/*
 * Defines three unreleased cards whose cost, text and actions are chosen by upgrade level; any
 * other level throws. TurbineGenerators turns the player's evade into shield, ReclaimedEnergy
 * turns shield into temp shield or energy, and JustAGoodAttackCard makes a single attack. The
 * status-based cards read the current status when their text or action list is built and use 0
 * outside combat. For that reason their text shows the live number only in combat.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(deck = Deck.riggs, rarity = Rarity.uncommon, unreleased = true, dontLoc = true, extraGlossary = new string[] { "status.shieldAlt" }, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class TurbineGenerators : Card
{
	public override string Name() => "Turbine Generators";

	// All levels have the same effect except that B doubles the shield gained; only A drops the
	// cost to 0.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new System.Exception()
			},
			description = upgrade switch
			{
				Upgrade.None => state.route is Combat ? $"Gain shield equal to your evade (<c=hurt>{GetEvadeAmt(state)}</c>). Lose all evade." : "Gain shield equal to your evade. Lose all evade.",
				Upgrade.A => state.route is Combat ? $"Gain shield equal to your evade (<c=hurt>{GetEvadeAmt(state)}</c>). Lose all evade." : "Gain shield equal to your evade. Lose all evade.",
				Upgrade.B => state.route is Combat ? $"Gain shield equal to <c=hurt>2x</c> your evade (<c=hurt>{GetEvadeAmt(state)}</c>). Lose all evade." : "Gain shield equal to <c=hurt>2x</c> your evade. Lose all evade.",
				_ => throw new System.Exception()
			}
		};

	// Both amounts are read when the list is built, before either action runs, so the evade
	// removed equals the evade converted. Example: 3 evade on B gives 6 shield and removes 3
	// evade.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [
				new AStatus { status = Status.shield, statusAmount = GetEvadeAmt(s), targetPlayer = true, omitFromTooltips = true },
				new AStatus { status = Status.evade, statusAmount = -GetEvadeAmt(s), targetPlayer = true, omitFromTooltips = true },
			],
			Upgrade.A => [
				new AStatus { status = Status.shield, statusAmount = GetEvadeAmt(s), targetPlayer = true, omitFromTooltips = true },
				new AStatus { status = Status.evade, statusAmount = -GetEvadeAmt(s), targetPlayer = true, omitFromTooltips = true },
			],
			Upgrade.B => [
				new AStatus { status = Status.shield, statusAmount = GetEvadeAmt(s)*2, targetPlayer = true, omitFromTooltips = true },
				new AStatus { status = Status.evade, statusAmount = -GetEvadeAmt(s), targetPlayer = true, omitFromTooltips = true },
			],
			_ => throw new System.Exception()
		};

	// s.ship is read only in combat, so outside combat the card text and actions work with 0.
	private int GetEvadeAmt(State s)
	{
		int evadeAmt = 0;
		if(s.route is Combat)
		{
			evadeAmt = s.ship.Get(Status.evade);
		}
		return evadeAmt;
	}
}

[CardMeta(deck = Deck.dizzy, unreleased = true, dontLoc = true, rarity = Rarity.rare, extraGlossary = new string[] { "status.shieldAlt" }, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class ReclaimedEnergy : Card
{
	public override string Name() => "Reclamation";

	// None and A cost 0 and exhaust; B costs 1 and does not exhaust.
	public override CardData GetData(State state)
		=> new()
		{
			cost = upgrade switch
			{
				Upgrade.None => 0,
				Upgrade.A => 0,
				Upgrade.B => 1,
				_ => throw new System.Exception()
			},
			exhaust = upgrade switch 
			{
				Upgrade.None => true,
				Upgrade.A => true,
				Upgrade.B => false,
				_ => throw new System.Exception()
			},
			description = upgrade switch
			{
				Upgrade.None => state.route is Combat ? $"Shield (<c=hurt>{GetShieldAmt(state)}</c>) becomes <c=hurt>2x</c> temp shield." : "Shield becomes <c=hurt>2x</c> temp shield.",
				Upgrade.A => state.route is Combat ? $"Shield (<c=hurt>{GetShieldAmt(state)}</c>) becomes temp shield. Gain 2 energy." : "Gain energy equal to your shield. Shield becomes temp shield.",
				Upgrade.B => state.route is Combat ? $"Shield (<c=hurt>{GetShieldAmt(state)}</c>) becomes temp shield. Gain (<c=hurt>{GetShieldAmt(state)}</c>) energy." : "Shield becomes temp shield. Gain as much energy as you had shield.",
				_ => throw new System.Exception()
			}
		};

	// Returns 0 outside combat; the actions use it as both the shield removed and the energy or
	// temp shield gained.
	private int GetShieldAmt(State s)
	{
		int shieldAmt = 0;
		if (s.route is Combat)
		{
			shieldAmt = s.ship.Get(Status.shield);
		}
		return shieldAmt;
	}

	// The amounts are taken once when the list is built, so the energy or temp shield gain follows the
	// shield held before it was removed. B adds energy and leaves shield in place.
	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Example with 4 shield: None removes 4 shield and adds 8 temp shield, A removes 4 shield
		// and adds 4 energy, and B only adds 4 energy.
		return upgrade switch
			{
				Upgrade.None => [
					new AStatus { status = Status.shield, statusAmount = -GetShieldAmt(s), targetPlayer = true, omitFromTooltips = true },
					new AStatus { status = Status.tempShield, statusAmount = GetShieldAmt(s) * 2, targetPlayer = true, omitFromTooltips = true }],
				Upgrade.A => [
					new AStatus { status = Status.shield, statusAmount = -GetShieldAmt(s), targetPlayer = true, omitFromTooltips = true},
					new AEnergy { changeAmount = GetShieldAmt(s) }],
				Upgrade.B => [new AEnergy { changeAmount = GetShieldAmt(s) }],
				_ => throw new System.Exception()
			};
	}	
}

[CardMeta(deck = Deck.colorless, rarity = Rarity.common, unreleased = true, dontLoc = true, upgradesTo = new Upgrade[] { Upgrade.A, Upgrade.B })]
public class JustAGoodAttackCard : Card
{
	public override string Name() => "Just A Good Attack";

	// Cost and exhaust are the same at every upgrade level; only the attack differs.
	public override CardData GetData(State state)
		=> new()
		{
			cost = 1,
			exhaust = true
		};

	// The base damage goes through GetDmg. A keeps base 3 and adds piercing, and B raises the base
	// to 4.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => [
				new AAttack
				{
					damage = GetDmg(s, 3),
				}
			],
			Upgrade.A => [
				new AAttack
				{
					damage = GetDmg(s, 3),
					piercing = true
				}
			],
			Upgrade.B => [
				new AAttack
				{
					damage = GetDmg(s, 4),
				}
			],
			_ => throw new System.Exception()
		};
}
