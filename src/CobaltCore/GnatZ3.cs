/*
 * Defines a three-part scout whose hull is 13 when harder enemies are on and 10 otherwise. On its
 * first PickNextIntent call it gives itself one autododgeLeft immediately and picks between two
 * opening patterns. Every later call picks among three patterns, one of which grows its twin
 * attacks through extraDamageCounter. Both branches pass the AI random source to MoveSet.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapThree))]
public class GnatZ3 : AI
{
	/// <summary>
	/// Cleared on the first PickNextIntent call, so the opening branch runs once per instance.
	/// </summary>
	public bool firstTurn = true;

	public int extraDamageCounter;

	public override string Name()
	{
		return "GRS-49 \"HOPPER\" Scout";
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.JaggedRocks,
			showPlanets = false
		};
	}

	public override Ship BuildShipForSelf(State s)
	{
		int num = (s.GetHarderEnemies() ? 13 : 10);
		character = new Character
		{
			type = "scrap"
		};
		return new Ship
		{
			x = 8,
			hull = num,
			hullMax = num,
			shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_gnat",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_apollo"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless",
					flip = true
				}
			}
		};
	}

	public override EnemyDecision? PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (firstTurn)
		{
			firstTurn = false;
			// Applied directly at decision time, in addition to whatever self-status the chosen
			// opening intent grants.
			c.otherShip.Add(Status.autododgeLeft, 1);
			return AI.MoveSet(s.rngAi, () => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new List<Intent>
				{
					new IntentStatus
					{
						status = Status.autododgeLeft,
						targetSelf = true,
						amount = 1,
						fromX = 1
					},
					new IntentAttack
					{
						damage = 3,
						fromX = 0
					},
					new IntentAttack
					{
						damage = 1,
						fromX = 2,
						status = Status.engineStall,
						statusAmount = 1
					}
				}
			}, () => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						// Mirrors the first opening: the stall shot and the 3-damage shot swap
						// cannons, and the self-status becomes autododgeRight.
						damage = 1,
						fromX = 0,
						status = Status.engineStall,
						statusAmount = 1
					},
					new IntentAttack
					{
						damage = 3,
						fromX = 2
					},
					new IntentStatus
					{
						status = Status.autododgeRight,
						targetSelf = true,
						amount = 1,
						fromX = 1
					}
				}
			});
		}
		return AI.MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					// Both cannons read the same counter: the first uses it as is and the second
					// post-increments it. A counter of 0 gives two 3-damage shots, and the next
					// build of this decision gives two 4-damage shots.
					damage = 3 + extraDamageCounter,
					fromX = 0
				},
				new IntentMissile
				{
					missileType = MissileType.seeker,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 3 + extraDamageCounter++,
					fromX = 2
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new List<Intent>
			{
				new IntentStatus
				{
					status = Status.autododgeLeft,
					targetSelf = true,
					amount = 1,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 3,
					fromX = 0
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 2
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 1,
					fromX = 0
				},
				new IntentAttack
				{
					damage = 3,
					fromX = 2
				},
				new IntentStatus
				{
					status = Status.autododgeRight,
					targetSelf = true,
					amount = 1,
					fromX = 1
				}
			}
		});
	}
}
