/*
 * Collects test-deck cards, each tagged unreleased and dontLoc, whose action lists are mostly
 * fixed. They cover a conditional large attack, an energy card with a use counter, drone and
 * missile spawns, a status dump on the enemy, a trash-card maker and a card with every flag set.
 * Eight of the ten classes hold no state. UnstableCore and FourthCardTest keep a public counter on
 * the card instance. Game hooks (AfterWasPlayed, OnDraw, OnOtherCardPlayedWhileThisWasInHand)
 * change that counter, and GetData reads it back to set playability, single use and the
 * description text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using static CobaltCore.GarnetGatling;
using static CobaltCore.OverflowingPower;
using static CobaltCore.ChiselAndSledgeCard;
using static CobaltCore.Glimmershot;
using static CobaltCore.BloodstoneBolt;
using static CobaltCore.PerfectSpecimen;
using static CobaltCore.QuantumQuarryCard;
using static CobaltCore.MiningDrillCard;
using static CobaltCore.MedusaField;
using static CobaltCore.PointlessOverkill;
using static CobaltCore.UnstableCore;
using static CobaltCore.IndestructibleDroneCard;

namespace CobaltCore
{

	[CardMeta(dontLoc = true, unreleased = true, deck = Deck.test)]
	public class PointlessOverkill : Card
	{
		const int BASE_DAMAGE = 420;
        public override string Name() => "Pointless Overkill";
		public override CardData GetData(State state)
		{
			// Outside combat there is no enemy hull to read, so the flag stays false. The card is
			// then playable and the condition text uses the heal colour.
			bool isAboveOneHP = false;
			// In combat the card is unplayable whenever enemy hull is above 1. For example, hull 5
			// gives unplayable and hurt-coloured text, while hull 1 gives playable and
			// heal-coloured text.
			if(state.route is Combat combat)
				isAboveOneHP = combat.otherShip.hull > 1;
			return new()
			{
				cost = 0,
				unplayable = isAboveOneHP,
                description = $"Deal <c=hurt>{GetDmg(state, BASE_DAMAGE)}</c> damage <c={(isAboveOneHP ? "hurt" : "heal")}>if enemy hull is 1 hp.</c>",
            };
		}
		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
			new AAttack()
			{
				damage = BASE_DAMAGE
			}
			];
		}
	}

	[CardMeta(dontLoc = true, unreleased = true, deck = Deck.test)]
	public class UnstableCore : Card
	{
		/// <summary>
		/// Counts down the uses left before the card turns single use. It starts at 5 on each new
		/// instance and is only ever decremented.
		/// </summary>
		public int counter = 5;
        public override string Name() => "Unstable Core";
		/// <summary>
		/// While counter is positive, the description shows it and singleUse is false. At 0 or
		/// below, the description is null and singleUse is true. For example, after five plays
		/// counter is 0, so the next GetData marks the card single use.
		/// </summary>
		public override CardData GetData(State state) => new()
		{
			cost = 0,
			description = counter > 0 ? $"<c=downside>+2</c> energy. In <c=downside>{counter}</c> uses, is destroyed." : null,
			singleUse = counter <= 0,
        };

		/// <summary>
		/// Runs after each play, lowering counter by one. Nothing in this class resets it.
		/// </summary>
		public override void AfterWasPlayed(State state, Combat c)
		{
			counter--;
		}

		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
				new AEnergy()
				{
					changeAmount = 2
				}
				];
		}
	}

	/// <summary>
	/// Costs 1 and spawns one IndestructibleDrone with yAnimation 0. A fresh drone object is built
	/// on every GetActions call.
	/// </summary>
	[CardMeta(dontLoc = true, unreleased = true, rarity = Rarity.rare, deck = Deck.test)]
	public class IndestructibleDroneCard : Card
	{
        public override string Name() => "WALL";
		public override CardData GetData(State state) => new()
		{
			cost = 1,
		};

		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
			new ASpawn
			{
				thing = new IndestructibleDrone
				{
					yAnimation = 0
				}
			}
			];
		}
	}

	/// <summary>
	/// Zero-cost card that gives the player 1 energyFragment status.
	/// </summary>
	[CardMeta(dontLoc = true, unreleased = true, rarity = Rarity.common, deck = Deck.test)]
	public class SmallFrag : Card
	{
        public override string Name() => "Small Fragment";
		public override CardData GetData(State state) => new()
		{
			cost = 0,
		};

		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
			new AStatus
			{
				status = Status.energyFragment,
				statusAmount = 1,
				targetPlayer = true
			}
			];
		}
	}

	/// <summary>
	/// Exhausts and is temporary. Each play adds a newly built ColorlessTrash to the deck.
	/// </summary>
	[CardMeta(dontLoc = true, unreleased = true, rarity = Rarity.common, deck = Deck.test)]
	public class MakeColorlessTrash : Card
	{
        public override string Name() => "Make Trash";
		public override CardData GetData(State state) => new()
		{
			cost = 1,
			exhaust = true,
			temporary = true
		};

		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
			new AAddCard
			{
				card = new ColorlessTrash(),
				destination = CardDestination.Deck,
			}
			];
		}
	}

	[CardMeta(dontLoc = true, unreleased = true, rarity = Rarity.common, deck = Deck.test, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
	public class HeavyMissileCard : Card
	{
        public override string Name() => "Heavy Missile";
		public override CardData GetData(State state) => new()
		{
			cost = 2,
			artTint = "9944de"
		};
		// All three levels spawn a heavy missile with targetPlayer false. Only A sets
		// bubbleShield, and B builds the same missile as None.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None =>
				[new ASpawn
				{
					thing = new Missile
					{
						yAnimation = 0,
						missileType = MissileType.heavy,
						targetPlayer = false
                    }
				}],
			Upgrade.A =>
				[new ASpawn
				{
					thing = new Missile
					{
						yAnimation = 0,
						missileType = MissileType.heavy,
						targetPlayer = false,
                        bubbleShield = true
                    }
				}],
			Upgrade.B =>
				[new ASpawn
				{
					thing = new Missile
					{
						yAnimation = 0,
						missileType = MissileType.heavy,
						targetPlayer = false,
					}
				}],
        };
	}

	/// <summary>
	/// upgradesTo lists A and B, but GetActions ignores upgrade, so every level spawns the same
	/// SevenDrone aimed away from the player.
	/// </summary>
	[CardMeta(dontLoc = true, unreleased = true, rarity = Rarity.common, deck = Deck.test, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
	public class SevenCard : Card
	{
        public override string Name() => "Lucky Seven";
		public override CardData GetData(State state) => new()
		{
			cost = 0,
		};

		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
			new ASpawn
			{
				thing = new SevenDrone
				{
					targetPlayer = false
				}
			}
			];
		}
	}

	[CardMeta(dontLoc = true, unreleased = true, rarity = Rarity.rare, deck = Deck.test, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
	public class FourthCardTest : Card
	{
		// Tracks progress toward the required play position. OnDraw sets it to 1, and each other
		// card played while this one is in hand adds 1, up to GetGoal().
		public int counter = 0;
        public override string Name() => "Fourth Card Test";
		// The card stays unplayable while counter is below the goal. For example, None has goal 4:
		// counter is 1 when drawn and goes 2, 3, 4 over three other plays, so the card becomes
		// playable as the fourth card. The counter is shown only during combat.
		public override CardData GetData(State state) => new()
		{
			cost = 0,
			unplayable = counter < GetGoal(),
			description = upgrade switch
			{
				Upgrade.None => $"+2 evade. Must be played 4th.{((state.route is Combat) ? $" (currently <c=hurt>{counter}</c>)." : "")}",
                Upgrade.A => $"+2 evade. Must be played 3rd.{((state.route is Combat) ? $" (currently <c=hurt>{counter}</c>)." : "")}",
                Upgrade.B => $"+3 evade. Must be played 5th.{((state.route is Combat) ? $" (currently <c=hurt>{counter}</c>)." : "")}",
			}
        };
		// Every draw resets counter to 1, so progress from an earlier stay in hand is discarded.
		public override void OnDraw(State s, Combat c)
		{
			counter = 1;
		}

		// Sets the goal per upgrade: None 4, A 3, B 5. These match the positions named in the
		// description text.
		int GetGoal() => upgrade switch
		{
			Upgrade.None => 4,
            Upgrade.A => 3,
            Upgrade.B => 5,
        };
        
		public override void OnOtherCardPlayedWhileThisWasInHand(State s, Combat c, int handPosition)
		{
			// Math.Min stops counter at the goal. Further plays leave it there, and the card stays
			// playable.
			counter = Math.Min(counter + 1, GetGoal());
		}

		// Grants 2 evade for None and A, and 3 for B, matching the description.
		public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
		{
			Upgrade.None => [new AStatus() { targetPlayer = true, statusAmount = 2, status = Status.evade }],
            Upgrade.A => [new AStatus() { targetPlayer = true, statusAmount = 2, status = Status.evade }],
            Upgrade.B => [new AStatus() { targetPlayer = true, statusAmount = 3, status = Status.evade }],
        };
	}

	/// <summary>
	/// Zero-cost card that puts five statuses on the enemy in a fixed order. Heat gets 1, corrode
	/// 2, tempShield 3, engineStall 4 and lockdown 5.
	/// </summary>
	[CardMeta(dontLoc = true, unreleased = true, deck = Deck.test)]
	public class CardEnemyGetsStatuses : Card
	{
        public override string Name() => "Status Time";
		public override CardData GetData(State state) => new()
		{
			cost = 0,
		};

		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
				new AStatus()
				{
					targetPlayer = false,
					status = Status.heat,
					statusAmount = 1,
				},
				new AStatus()
				{
                    targetPlayer = false,
                    status = Status.corrode,
                    statusAmount = 2,
                },
                new AStatus()
                {
                    targetPlayer = false,
                    status = Status.tempShield,
                    statusAmount = 3,
                },
                new AStatus()
                {
                    targetPlayer = false,
                    status = Status.engineStall,
                    statusAmount = 4,
                },
                new AStatus()
                {
                    targetPlayer = false,
                    status = Status.lockdown,
                    statusAmount = 5,
                },
            ];
		}
	}

	/// <summary>
	/// Sets every CardData flag listed here at once, with cost 99 and unplayable true. Its action
	/// list is the same five enemy statuses as CardEnemyGetsStatuses.
	/// </summary>
	[CardMeta(dontLoc = true, unreleased = true, deck = Deck.test)]
	public class ZTestCrowdedCard : Card
	{
        public override string Name() => "Crowded Card";
		public override CardData GetData(State state) => new()
		{
			cost = 99,
			exhaust = true,
			singleUse = true,
			retain = true,
			buoyant = true,
			infinite = true,
			recycle = true,
			temporary = true,
			unplayable = true,
		};

		public override List<CardAction> GetActions(State s, Combat c)
		{
			return [
				new AStatus()
				{
					targetPlayer = false,
					status = Status.heat,
					statusAmount = 1,
				},
				new AStatus()
				{
                    targetPlayer = false,
                    status = Status.corrode,
                    statusAmount = 2,
                },
                new AStatus()
                {
                    targetPlayer = false,
                    status = Status.tempShield,
                    statusAmount = 3,
                },
                new AStatus()
                {
                    targetPlayer = false,
                    status = Status.engineStall,
                    statusAmount = 4,
                },
                new AStatus()
                {
                    targetPlayer = false,
                    status = Status.lockdown,
                    statusAmount = 5,
                },
            ];
		}
	}
}
