/*
 * Defines a crab enemy with 12 hull, 18 base shield and two mirrored cannon and missile pairs,
 * fought over an underwater background. Its intents follow a script: turn 0 spawns two upgraded,
 * bubble-shielded attack drones, and turn 1 moves five spaces to a random side and fires one
 * seeker. Later turns pick among three decisions by aiCounter. Seekers carry bubble shields only
 * when harder enemies are on.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapFirst))]
public class CrabGuy : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "\"Evolutionary Perfection\"";
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "crab"
		};
		return new Ship
		{
			x = 6,
			hull = 12,
			hullMax = 12,
			shieldMaxBase = 18,
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_crab"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_crab"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_crab"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_crab",
					flip = true
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_crab",
					flip = true
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_crab",
					flip = true
				}
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (s.GetWeirdWithIt())
		{
			// The weights sum to 1.0, and one draw from the AI random source chooses among them.
			// Half the time there is no modifier; otherwise it is a solar flare (0.25), a light
			// asteroid field (0.15) or a minefield (0.1).
			return Mutil.Roll<FightModifier>(s.rngAi.Next(), (0.5, null), (0.25, new MSolarFlare()), (0.15, new MAsteroidField
			{
				asteroidFillChance = 0.35
			}), (0.1, new MMinefield()));
		}
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGUnderwater();
	}

	public override EnemyDecision? PickNextIntent(State s, Combat c, Ship ownShip)
	{
		bool bubbledSeekers = s.GetHarderEnemies();
		if (c.turn == 0)
		{
			// Passing the constant 0 with a single decision leaves aiCounter at 0 for the rotation
			// that begins on turn 2.
			return AI.MoveSet(0, () => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 99, true, null, false, false),
				intents = new List<Intent>
				{
					new IntentSpawn
					{
						fromX = 1,
						thing = new AttackDrone
						{
							targetPlayer = true,
							upgraded = true,
							bubbleShield = true
						}
					},
					new IntentSpawn
					{
						fromX = 4,
						thing = new AttackDrone
						{
							targetPlayer = true,
							upgraded = true,
							bubbleShield = true
						}
					}
				}
			});
		}
		if (c.turn == 1)
		{
			// A single draw picks the side. A draw above 0.5 gives a move of -5 with the missile
			// from fromX 4; otherwise the move is +5 with the missile from fromX 1.
			bool left = s.rngAi.Next() > 0.5;
			return AI.MoveSet(0, () => new EnemyDecision
			{
				actions = new List<CardAction>
				{
					new AMove
					{
						dir = (left ? (-5) : 5),
						targetPlayer = false
					}
				},
				intents = new List<Intent>
				{
					new IntentMissile
					{
						fromX = (left ? 4 : 1),
						missileType = MissileType.seeker,
						bubbleShield = bubbledSeekers
					}
				}
			});
		}
		// The post-increment passes 0 to MoveSet on turn 2, 1 on turn 3 and so on. The options are
		// a drone spawn, a pair of 2-damage shots, or a random 6-space move with two seekers.
		return AI.MoveSet(aiCounter++, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, true, null, false, false),
			intents = new List<Intent>
			{
				new IntentSpawn
				{
					fromX = 1,
					thing = new AttackDrone
					{
						targetPlayer = true,
						upgraded = true,
						bubbleShield = true
					}
				},
				new IntentSpawn
				{
					fromX = 4,
					thing = new AttackDrone
					{
						targetPlayer = true,
						upgraded = true,
						bubbleShield = true
					}
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 99, true, null, false, false),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 2,
					fromX = 2
				},
				new IntentAttack
				{
					damage = 2,
					fromX = 3
				}
			}
		}, () => new EnemyDecision
		{
			actions = new List<CardAction>
			{
				new AMove
				{
					dir = 6,
					isRandom = true,
					targetPlayer = false
				}
			},
			intents = new List<Intent>
			{
				new IntentMissile
				{
					fromX = 1,
					missileType = MissileType.seeker,
					bubbleShield = bubbledSeekers
				},
				new IntentMissile
				{
					fromX = 4,
					missileType = MissileType.seeker,
					bubbleShield = bubbledSeekers
				}
			}
		});
	}
}
