/*
 * Defines a mining-drill enemy with two drill-skinned cannons, fought inside an asteroid field
 * with a fill chance of 0.8. Each turn PickNextIntent passes three candidate decisions to
 * AI.MoveSet with the AI random source. Two of the candidates are identical drill patterns that
 * share the drillAttackCount field, so their multi-hit count rises each time one of them is built.
 * The third raises shields and fires a single shot.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapFirst))]
public class AsteroidDriller : AI
{
	public int aiCounter;

	/// <summary>
	/// Starts at 2 and is pre-incremented inside the drill lambdas, so the first drill decision
	/// built hits 3 times per cannon and the next 4.
	/// </summary>
	public int drillAttackCount = 2;

	public override string Name()
	{
		return "00-A Mining Drill";
	}

	public override Ship BuildShipForSelf(State s)
	{
		// The wing is weak to damage unless harder enemies are on, in which case it has no
		// modifier.
		PDamMod damageModifier = ((!s.GetHarderEnemies()) ? PDamMod.weak : PDamMod.none);
		character = new Character
		{
			type = "chunk"
		};
		return new Ship
		{
			x = 7,
			hull = 18,
			hullMax = 18,
			shieldMaxBase = 10,
			ai = this,
			chassisUnder = "chassis_drill",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.cockpit
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_drill"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_drill"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_ancient"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_pirate",
					flip = true,
					damageModifier = damageModifier
				}
			}
		};
	}

	public override MusicState? GetMusicState(State s)
	{
		// Music is set only while the route is a combat and the enemy ship still has hull above
		// zero; otherwise the method returns null.
		if (!(s.route is Combat { otherShip: var otherShip }) || otherShip.hull <= 0)
		{
			return null;
		}
		return new MusicState
		{
			scene = Song.Defiance,
			combat = 0.0
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		return new MAsteroidField
		{
			asteroidFillChance = 0.8
		};
	}

	public override EnemyDecision? PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return AI.MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, false, null, false, false),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					// The increment runs only when this lambda is invoked. The second cannon reads
					// the value after the increment, so both cannons hit the same number of times.
					damage = 1,
					fromX = 1,
					multiHit = ++drillAttackCount
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 2,
					multiHit = drillAttackCount
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, false, null, false, false),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 1,
					fromX = 1,
					multiHit = ++drillAttackCount
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 2,
					multiHit = drillAttackCount
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3, 99, false, null, false, false),
			intents = new List<Intent>
			{
				new IntentStatus
				{
					amount = 4,
					status = Status.shield,
					targetSelf = true
				},
				new IntentAttack
				{
					damage = 2,
					fromX = 4
				}
			}
		});
	}
}
