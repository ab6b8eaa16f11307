/*
 * Defines the cards of the dizzy deck, each a Card subclass that supplies a display name, a
 * CardData (cost, art, tint, exhaust, retain) and a list of CardAction objects. Every card
 * branches on its upgrade field to pick the None, A or B variant. The switch expressions have no
 * default arm, so any other Upgrade value makes them throw at runtime. GetActions builds new
 * action objects on each call and returns them in list order. ShieldGun and Converter read the
 * ship through a private GetShieldAmt helper, so their numbers are fixed when the list is built,
 * not when the actions run.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// CardMeta puts the card in the dizzy deck at common rarity and declares A and B as its upgrade
/// paths, so each switch below needs an arm for both.
/// </summary>
[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class BlockParty : Card
{
	public override string Name() => "Shield Surge";
	
	public override CardData GetData(State state) => new()
	{
        cost = 1,
        art = Spr.cards_ShieldSurge
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// None gives the player 1 shield and 1 tempShield. A raises the shield part to 2. B trades
		// the shield for 1 maxShield and doubles tempShield to 2.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus {status = Status.shield, statusAmount = 1, targetPlayer = true},
				new AStatus {status = Status.tempShield, statusAmount = 1, targetPlayer = true}
			],
			Upgrade.A => [
				new AStatus {status = Status.shield, statusAmount = 2, targetPlayer = true},
				new AStatus {status = Status.tempShield, statusAmount = 1, targetPlayer = true}
			],
			Upgrade.B => [	
				new AStatus {status = Status.maxShield, statusAmount = 1, targetPlayer = true},
				new AStatus {status = Status.tempShield, statusAmount = 2, targetPlayer = true}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class Deflection : Card
{
	public override string Name() => "Deflection";
	
	public override CardData GetData(State state) => new()
    {
        cost = 2,
        art = Spr.cards_Deflection,
        artTint = "ffffff"
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Every variant fires one attack before its player statuses. Base damage goes through
		// GetDmg with the current state, so A starts from 3 while None and B start from 2. B adds
		// a maxShield step ahead of the same shield and tempShield that None gives.
		return upgrade switch
		{
			Upgrade.None => [
				new AAttack {damage = GetDmg(s, 2)},
				new AStatus {status = Status.shield, statusAmount = 1, targetPlayer = true},
				new AStatus {status = Status.tempShield, statusAmount = 1, targetPlayer = true}
			],
			Upgrade.A => [
				new AAttack {damage = GetDmg(s, 3)},
				new AStatus {status = Status.shield, statusAmount = 2, targetPlayer = true},
				new AStatus {status = Status.tempShield, statusAmount = 1, targetPlayer = true}
			],
			Upgrade.B => [
				new AAttack {damage = GetDmg(s, 2)},
				new AStatus {status = Status.maxShield, statusAmount = 1, targetPlayer = true},
				new AStatus {status = Status.shield, statusAmount = 1, targetPlayer = true},
				new AStatus {status = Status.tempShield, statusAmount = 1, targetPlayer = true}
				
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BigShield : Card
{
	public override string Name() => "Big Shield";

	public override CardData GetData(State state) => new()
    {
        cost = 2,
        art = Spr.cards_BigShield
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// No variant attacks. None gives 3 shield, A gives 5, and B keeps 3 shield but adds 2
		// tempShield.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus {status = Status.shield, statusAmount = 3, targetPlayer = true},
			],

			Upgrade.A => [
				new AStatus {status = Status.shield, statusAmount = 5, targetPlayer = true},
			],

			Upgrade.B => [
				new AStatus {status = Status.shield, statusAmount = 3, targetPlayer = true},
				new AStatus {status = Status.tempShield, statusAmount = 2, targetPlayer = true}

			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B])]
public class AcidCannon : Card
{
	public override string Name() => "Acid Cannon";

	/// <summary>
	/// A lowers the cost from 3 to 2 and leaves its attack the same as None's, so cost is its only
	/// difference.
	/// </summary>
	public override CardData GetData(State state) => new()
    {
        cost = upgrade switch
        {
            Upgrade.None => 3,
            Upgrade.A => 2,
            Upgrade.B => 3
        },
        artTint = "24ff4f",
        art = Spr.cards_Corrode
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Each variant is a single attack with corrode 1 set on the AAttack itself rather than as
		// a separate AStatus. B doubles the base damage to 4.
		return upgrade switch
		{
			Upgrade.None => [
				new AAttack
				{
					damage = GetDmg(s, 2),
					status = Status.corrode,
					statusAmount = 1
				}
			],
			Upgrade.A => [
				new AAttack
				{
					damage = GetDmg(s, 2),
					status = Status.corrode,
					statusAmount = 1
				}
			],
			Upgrade.B => [
				new AAttack
				{
					damage = GetDmg(s, 4),
					status = Status.corrode,
					statusAmount = 1
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class StunShot : Card
{
	public override string Name() => "Stun Shot";
	
	public override CardData GetData(State state) => new()
    {
        cost = 1,
        art = Spr.cards_Cannon,
        artTint = "ff3366"
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// None is a stun attack with a base damage of 0. A raises the base to 1. B keeps 0 but
		// also gives the player 1 stunCharge after the shot.
		return upgrade switch
		{
			Upgrade.None => [
				new AAttack
				{
					damage = GetDmg(s, 0),
					stunEnemy = true
				}
			],
			Upgrade.A => [
				new AAttack
				{
					damage = GetDmg(s, 1),
					stunEnemy = true
				}
			],
			Upgrade.B => [
				new AAttack
				{
					damage = GetDmg(s, 0),
					stunEnemy = true
				},
				new AStatus()
				{
					status = Status.stunCharge,
					statusAmount = 1,
					targetPlayer = true
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class StunCharge : Card
{
	public override string Name() => "Stun Charge";
	
	public override CardData GetData(State state) => new()
    {
        cost = 0,
        art = Spr.cards_StunCharge
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// This is a zero-cost card. None gives 1 stunCharge, A gives 2, and B gives 1 stunCharge
		// plus 1 tempShield.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus()
				{
					status = Status.stunCharge,
					statusAmount = 1,
					targetPlayer = true
				}
			],
			Upgrade.A => [
				new AStatus()
				{
					status = Status.stunCharge,
					statusAmount = 2,
					targetPlayer = true
				}
			],
			Upgrade.B => [
				new AStatus()
				{
					status = Status.stunCharge,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus()
				{
					status = Status.tempShield,
					statusAmount = 1,
					targetPlayer = true
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B])]
public class DualStun : Card
{
	public override string Name() => "Multi Stun";
	
	public override CardData GetData(State state) => new()
    {
        cost = 2,
        art = Spr.cards_ScootLeft
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// The pattern is attack, move the player with dir = -1, then attack again, so the second
		// shot is fired after the move. A repeats the move-and-attack pair, which makes three
		// shots across two moves.
		return upgrade switch
		{
			Upgrade.None => [
				new AAttack
				{
					// Every shot is fast. Only this first attack appears in the tooltip, because
					// the follow-up attacks set omitFromTooltips.
					damage = GetDmg(s, 0),
					fast = true,
					stunEnemy = true
				},
				new AMove
				{
					dir = -1,
					targetPlayer = true
				},
				new AAttack
				{
					damage = GetDmg(s, 0),
					fast = true,
					stunEnemy = true,
					omitFromTooltips = true
				}
			],
			Upgrade.A => [
				new AAttack
				{
					damage = GetDmg(s, 0),
					fast = true,
					stunEnemy = true
				},
				new AMove
				{
					dir = -1,
					targetPlayer = true
				},
				new AAttack
				{
					damage = GetDmg(s, 0),
					fast = true,
					stunEnemy = true,
					omitFromTooltips = true
				},
				new AMove
				{
					dir = -1,
					targetPlayer = true
				},
				new AAttack
				{
					damage = GetDmg(s, 0),
					fast = true,
					stunEnemy = true,
					omitFromTooltips = true
				}
			],
			Upgrade.B => [
				new AAttack
				{
					// B differs from None only here: the opening shot has a base damage of 2,
					// while the follow-up after the move stays at 0.
					damage = GetDmg(s, 2),
					fast = true,
					stunEnemy = true
				},
				new AMove
				{
					dir = -1,
					targetPlayer = true
				},
				new AAttack
				{
					damage = GetDmg(s, 0),
					fast = true,
					stunEnemy = true,
					omitFromTooltips = true
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B])]
public class CorrosionBeam : Card
{
	public override string Name() => "Corrosion Beam";
	
	/// <summary>
	/// A lowers the cost to 1 and B raises it to 3. Every variant exhausts.
	/// </summary>
	public override CardData GetData(State state) => new()
    {
        cost = upgrade switch
        {
            Upgrade.None => 2,
            Upgrade.A => 1,
            Upgrade.B => 3
        },
        artTint = "24ff4f",
        art = Spr.cards_Corrode,
        exhaust = true
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// The switch picks one action and wraps it in a one-element list. targetPlayer is left
		// unset on every arm. A matches None apart from its lower cost, and B applies 2 corrode
		// instead of 1.
		return [
			upgrade switch
			{
				Upgrade.None => new AStatus()
				{
					status = Status.corrode,
					statusAmount = 1
				},
				Upgrade.A => new AStatus()
				{
					status = Status.corrode,
					statusAmount = 1
				},
				Upgrade.B => new AStatus()
				{
					status = Status.corrode,
					statusAmount = 2
				}
			}
		];
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class ButtonMash : Card
{
	public override string Name() => "Button Mash";

	/// <summary>
	/// Every variant costs 3 and exhausts, and only B sets retain. No art is assigned here.
	/// </summary>
	public override CardData GetData(State state) => new()
	{
        cost = 3,
        retain = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => false,
            Upgrade.B => true
        },
        artTint = "ffffff",
        exhaust = true
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Each variant gives shield, then moves the player by dir, then gives evade, in that
		// order. A scales all three steps (4 shield, move -4, 2 evade). B uses the same actions as
		// None and differs only in retain from GetData.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus
				{
					status = Status.shield,
					statusAmount = 3,
					targetPlayer = true
				},
				new AMove
				{
					dir = -3,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.evade,
					statusAmount = 1,
					targetPlayer = true
				}
			],
			Upgrade.A => [
				new AStatus
				{
					status = Status.shield,
					statusAmount = 4,
					targetPlayer = true
				},
				new AMove
				{
					dir = -4,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.evade,
					statusAmount = 2,
					targetPlayer = true
				}
			],
			Upgrade.B => [
				new AStatus
				{
					status = Status.shield,
					statusAmount = 3,
					targetPlayer = true
				},
				new AMove
				{
					dir = -3,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.evade,
					statusAmount = 1,
					targetPlayer = true
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.rare, extraGlossary = ["status.shieldAlt"], upgradesTo = [Upgrade.A, Upgrade.B], weirdCard = true)]
public class ShieldGun : Card
{
	public override string Name() => "Shield Gun";

	public override CardData GetData(State state) => new()
	{
        cost = 2,
        art = Spr.cards_ShieldGun,
        artTint = "ff3366"
    };

	/// <summary>
	/// Works out the X value that the attack uses as damage. It returns 0 whenever s.route is not a
	/// Combat.
	/// </summary>
	int GetShieldAmt(State s)
	{
		int shieldAmt = 0;
		if (s.route is Combat)
		{
			// Every variant starts from the ship's current shield.
			shieldAmt = s.ship.Get(Status.shield);
			if (upgrade is Upgrade.B)
			{
				// B also counts tempShield, so 2 shield and 3 tempShield give 5.
				shieldAmt += s.ship.Get(Status.tempShield);
			}
			if (upgrade is Upgrade.A)
			{
				// A's action list grants 1 shield before the attack, but this total is computed
				// while the list is built. Adding 1 here counts the shield that action will add.
				shieldAmt++;
				// boost is added on top. For example, 2 shield and 1 boost give 2 + 1 + 1 = 4.
				shieldAmt += s.ship.Get(Status.boost);
				// Only A's total is capped at GetMaxShield(). With a max of 4, shield 4 and boost
				// 1, the sum of 6 becomes 4. The None and B totals have no cap.
				if (shieldAmt > s.ship.GetMaxShield())
				{
					shieldAmt = s.ship.GetMaxShield();
				}
			}
		}
		
		return shieldAmt;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// The amount is read once, so damage reflects the state at the moment GetActions is
		// called, not when the attack resolves.
		int shieldGunBoostResultant = GetShieldAmt(s);
		return upgrade switch
		{
			Upgrade.None => [
				new AVariableHint
				{
					// AVariableHint together with xHint = 1 on the attack marks the damage as X
					// equal to shield. B's hint also names tempShield, matching its sum.
					status = Status.shield
				},
				new AAttack
				{
					damage = GetDmg(s, shieldGunBoostResultant),
					xHint = 1
				}
			],
			Upgrade.A => [
				new AStatus
				{
					// omitFromTooltips keeps this step out of the tooltip. It runs before the
					// attack in list order.
					targetPlayer = true,
					status = Status.shield,
					statusAmount = 1,
					omitFromTooltips = true
				},
				new AVariableHint
				{
					status = Status.shield
				},
				new AAttack
				{
					damage = GetDmg(s, shieldGunBoostResultant),
					xHint = 1
				}
			],
			Upgrade.B => [
				new AVariableHint
				{
					status = Status.shield,
					secondStatus = Status.tempShield
				},
				new AAttack
				{
					damage = GetDmg(s, shieldGunBoostResultant),
					xHint = 1
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B], weirdCard = true)]
public class EMPCard : Card
{
	public override string Name() => "EMP";
	/// <summary>
	/// B lowers the cost from 3 to 2. Every variant exhausts.
	/// </summary>
	public override CardData GetData(State state) => new()
	{
        cost = upgrade switch
        {
            Upgrade.None => 3,
            Upgrade.A => 3,
            Upgrade.B => 2
        },
        exhaust = true
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// With mode Set, an AStatus overwrites shield with 0 instead of changing it by an amount.
		// None and B first clear the player's shield (targetPlayer = true), then clear shield on
		// the AStatus that has no targetPlayer; A skips the player's reset. Every variant then
		// runs AStunShip and finishes with AEndTurn, so the turn ends after the stun.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus
				{
					// The player's reset is hidden from tooltips, so the card text shows only the
					// other shield wipe.
					status = Status.shield,
					statusAmount = 0,
					mode = AStatusMode.Set,
					targetPlayer = true,
					omitFromTooltips = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 0,
					mode = AStatusMode.Set
				},
				new AStunShip(),
				new AEndTurn()
			],
			Upgrade.A => [
				new AStatus
				{
					status = Status.shield,
					statusAmount = 0,
					mode = AStatusMode.Set
				},
				new AStunShip(),
				new AEndTurn()
			],
			Upgrade.B => [
				new AStatus
				{
					status = Status.shield,
					statusAmount = 0,
					mode = AStatusMode.Set,
					targetPlayer = true,
					omitFromTooltips = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 0,
					mode = AStatusMode.Set
				},
				new AStunShip(),
				new AEndTurn()
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.common, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BoostCapacitors : Card
{
	public override string Name() => "Boost Capacitors";
	
	public override CardData GetData(State state) => new()
    {
        cost = 2,
        art = Spr.cards_BoostCapacitors
    };

	/// <summary>
	/// A single list serves all three variants, built from two counters instead of a switch.
	/// </summary>
	public override List<CardAction> GetActions(State s, Combat c)
	{
		// By default the card gives 1 maxShield and 2 shield. A raises shield to 3, and B raises
		// maxShield to 2.
		int maxAmount = 1;
		int shieldAmount = 2;

		if (upgrade is Upgrade.A)
		{
			shieldAmount++;
		}

		if (upgrade is Upgrade.B)
		{
			maxAmount++;
		}
		
		// maxShield comes before shield in the list, so it runs first.
		return [
			new AStatus
			{
				status = Status.maxShield,
				statusAmount = maxAmount,
				targetPlayer = true
			},
			new AStatus
			{
				status = Status.shield,
				statusAmount = shieldAmount,
				targetPlayer = true
			}
		];
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B])]
public class BlockerBurnout : Card
{
	public override string Name() => "Blocker Burnout";
	
	public override CardData GetData(State state) => new()
    {
        cost = 0,
        art = Spr.cards_BlockerBurnout
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Each variant uses a negative amount to trade maxShield for tempShield. None gives up 1
		// maxShield for 4 tempShield. A adds 1 shield between the two steps. B gives up 2
		// maxShield for 6 tempShield.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus
				{
					status = Status.maxShield,
					statusAmount = -1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.tempShield,
					statusAmount = 4,
					targetPlayer = true
				}
			],
			Upgrade.A => [
				new AStatus
				{
					status = Status.maxShield,
					statusAmount = -1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.tempShield,
					statusAmount = 4,
					targetPlayer = true
				}
			],
			Upgrade.B => [
				new AStatus
				{
					status = Status.maxShield,
					statusAmount = -2,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.tempShield,
					statusAmount = 6,
					targetPlayer = true
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.uncommon, extraGlossary = ["status.shieldAlt", "status.evade"], upgradesTo = [Upgrade.A, Upgrade.B])]
public class Converter : Card
{
	public override string Name() => "Converter";
	
	/// <summary>
	/// A makes the card free and B raises its cost to 3.
	/// </summary>
	public override CardData GetData(State state) => new()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 0,
            Upgrade.B => 3
        }
    };

	/// <summary>
	/// Same approach as ShieldGun's helper but with no upgrade branches: the current shield in
	/// combat, otherwise 0.
	/// </summary>
	int GetShieldAmt(State s)
	{
		int shieldAmt = 0;
		if (s.route is Combat)
		{
			shieldAmt = s.ship.Get(Status.shield);
		}
		
		return shieldAmt;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// The amount is captured before any action runs. The evade is therefore the shield held
		// when GetActions is called, even though a later action clears shield.
		int convertedEvadeAmt = GetShieldAmt(s);

		// None and A grant evade equal to shield and then Set the player's shield to 0. B grants
		// the same evade but leaves shield in place. For example, 3 shield gives 3 evade; shield
		// then ends at 0 for None and A and stays at 3 for B.
		return upgrade switch
		{
			Upgrade.None => [
				new AVariableHint
				{
					// The hint with xHint = 1 labels the evade amount as X equal to shield. The
					// evade and reset steps themselves are hidden from tooltips.
					status = Status.shield
				},
				new AStatus
				{
					status = Status.evade,
					statusAmount = convertedEvadeAmt,
					targetPlayer = true,
					omitFromTooltips = true,
					xHint = 1
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 0,
					mode = AStatusMode.Set,
					targetPlayer = true,
					omitFromTooltips = true
				}
			],
			Upgrade.A => [
				new AVariableHint
				{
					status = Status.shield
				},
				new AStatus
				{
					status = Status.evade,
					statusAmount = convertedEvadeAmt,
					targetPlayer = true,
					omitFromTooltips = true,
					xHint = 1
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 0,
					mode = AStatusMode.Set,
					targetPlayer = true,
					omitFromTooltips = true
				}
			],
			Upgrade.B => [
				new AVariableHint
				{
					status = Status.shield
				},
				new AStatus
				{
					status = Status.evade,
					statusAmount = convertedEvadeAmt,
					targetPlayer = true,
					omitFromTooltips = true,
					xHint = 1
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B], weirdCard = true)]
public class MitosisCard : Card
{
	public override string Name() => "Mitosis";
	
	public override CardData GetData(State state) => new()
    {
        cost = 1,
        art = Spr.cards_Mitosis,
        artTint = "ffffff",
        exhaust = true
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// None grants 1 mitosis, A adds 2 shield on top, and B grants 2 mitosis. Every variant
		// exhausts.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus
				{
					status = Status.mitosis,
					statusAmount = 1,
					targetPlayer = true
				}
			],
			Upgrade.A => [
				new AStatus
				{
					status = Status.mitosis,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 2,
					targetPlayer = true
				}
			],
			Upgrade.B => [
				new AStatus
				{
					status = Status.mitosis,
					statusAmount = 2,
					targetPlayer = true
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.rare, upgradesTo = [Upgrade.A, Upgrade.B], weirdCard = true)]
public class PaybackCard : Card
{
	public override string Name() => "Payback";
	
	public override CardData GetData(State state) => new()
    {
        cost = upgrade switch
        {
            Upgrade.None => 3,
            Upgrade.A => 3,
            Upgrade.B => 4
        },
        exhaust = true,
        art = Spr.cards_Payback,
        artTint = "ffffff"
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// None pairs 1 payback with 1 shield. A keeps payback at 1 with 3 shield. B gives 2
		// payback with 2 shield, at a cost of 4.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus
				{
					status = Status.payback,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				}
			],
			Upgrade.A => [
				new AStatus
				{
					status = Status.payback,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 3,
					targetPlayer = true
				}
			],
			Upgrade.B => [
				new AStatus
				{
					status = Status.payback,
					statusAmount = 2,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 2,
					targetPlayer = true
				}
			]
		};
	}
}

[CardMeta(deck = Deck.dizzy, rarity = Rarity.uncommon, upgradesTo = [Upgrade.A, Upgrade.B])]
public class PulseBarrierCard : Card
{
	public override string Name() => "Pulse Barrier";
	
	/// <summary>
	/// A makes the card free. Every variant exhausts.
	/// </summary>
	public override CardData GetData(State state) => new()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 0,
            Upgrade.B => 1
        },
        exhaust = true
    };

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// None and A both give 1 maxShield and then 1 shield. B raises the maxShield to 2.
		return upgrade switch
		{
			Upgrade.None => [
				new AStatus
				{
					status = Status.maxShield,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				}
			],
			Upgrade.A => [
				new AStatus
				{
					status = Status.maxShield,
					statusAmount = 1,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				}
			],
			Upgrade.B => [
				new AStatus
				{
					status = Status.maxShield,
					statusAmount = 2,
					targetPlayer = true
				},
				new AStatus
				{
					status = Status.shield,
					statusAmount = 1,
					targetPlayer = true
				}
			]
		};
	}
}
