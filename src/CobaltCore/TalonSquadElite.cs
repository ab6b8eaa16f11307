/*
 * Defines a three-craft squad modeled as one thirteen-part ship: three wing, cannon, wing groups
 * separated by two empty slots each, with no shield. Each craft's health lives in its own status
 * (talonSpike, talonBird, talonTooth), seeded from the HP fields at combat start, and the shared
 * hull is their sum. PickNextIntent plays one of two openers on its first call and afterwards
 * picks among three patterns using the AI random source.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapThree), omitFromScreenshots = true)]
public class TalonSquadElite : AI
{
	/// <summary>
	/// Cleared on the first PickNextIntent call, so the opener branch runs once per instance.
	/// </summary>
	public bool firstTurn = true;

	/// <summary>
	/// The three HP fields feed both the status values and the hull total, so each change applies
	/// to both. With 6 + 8 + 6 the hull is 20.
	/// </summary>
	public int spikeHP = 6;

	public int birdHP = 8;

	public int toothHP = 6;

	public override string Name()
	{
		return "Talon Squad";
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.Asteroids
		};
		c.otherShip.Add(Status.talonSpike, spikeHP);
		c.otherShip.Add(Status.talonBird, birdHP);
		c.otherShip.Add(Status.talonTooth, toothHP);
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "birdie"
		};
		int num = spikeHP + birdHP + toothHP;
		return new Ship
		{
			x = 8,
			hull = num,
			hullMax = num,
			shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_gnat",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_junker"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_junker"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_junker",
					flip = true
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_lawless"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_lawless",
					flip = true
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.empty
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_apollo"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_apollo"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_apollo",
					flip = true
				}
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (firstTurn)
		{
			firstTurn = false;
			// Both openers fire a single 1-damage shot from fromX 1. They differ only in the
			// self-dodge: left from fromX 0 or right from fromX 2.
			return AI.MoveSet(s.rngAi, () => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						damage = 1,
						fromX = 1
					},
					new IntentStatus
					{
						status = Status.autododgeLeft,
						targetSelf = true,
						amount = 1,
						fromX = 0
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
						fromX = 1
					},
					new IntentStatus
					{
						status = Status.autododgeRight,
						targetSelf = true,
						amount = 1,
						fromX = 2
					}
				}
			});
		}
		// Later turns offer a single 3-damage shot with no dodge, alongside the two openers
		// repeated unchanged.
		return AI.MoveSet(s.rngAi, () => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 3,
					fromX = 1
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
					fromX = 1
				},
				new IntentStatus
				{
					status = Status.autododgeLeft,
					targetSelf = true,
					amount = 1,
					fromX = 0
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
					fromX = 1
				},
				new IntentStatus
				{
					status = Status.autododgeRight,
					targetSelf = true,
					amount = 1,
					fromX = 2
				}
			}
		});
	}
}
