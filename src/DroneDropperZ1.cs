/*
 * Defines an enemy that fights mainly through drones. OnCombatStart places a shield drone, and on
 * harder enemies also an attack drone and a second shield drone. Each turn, PickNextIntent
 * advances aiCounter through MoveSet and spawns upgraded attack drones, and on some turns shield
 * drones, from its missile bays.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class DroneDropperZ1 : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "LPD-77 \"MONARCH\" Drone Hub";
	}

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character
		{
			type = "biped"
		};
		return new Ship
		{
			x = 7,
			hull = 4,
			hullMax = 4,
			shieldMaxBase = 8,
			ai = this,
			chassisUnder = "chassis_pod",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.missiles,
					skin = "missiles_pod"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_pod"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_sandwich"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_pod",
					flip = true
				}
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (s.GetWeirdWithIt())
		{
			// With weird-with-it on, there is a 70% chance of no modifier and a 30% chance of
			// solar wind.
			return s.rngAi.Next().Roll<FightModifier>((0.7, null), (0.3, new MSolarWind()));
		}
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGDroneFactory();
		// Each drone is keyed by the same x position it is given.
		c.stuff.Add(8, new ShieldDrone
		{
			x = 8,
			targetPlayer = false
		});
		if (s.GetHarderEnemies())
		{
			c.stuff.Add(9, new AttackDrone
			{
				x = 9,
				targetPlayer = true
			});
			c.stuff.Add(10, new ShieldDrone
			{
				x = 10,
				targetPlayer = false
			});
		}
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return MoveSet(
			this.aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
				intents =
				[
					new IntentSpawn
					{
						fromX = 2,
						thing = new AttackDrone
						{
							upgraded = true,
							targetPlayer = true
						}
					}
				]
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 0),
				intents =
				[
					new IntentSpawn
					{
						// Both missile bays act this turn: index 0 spawns a shield drone and index
						// 2 an attack drone.
						fromX = 0,
						thing = new ShieldDrone
						{
							targetPlayer = false
						}
					},
					new IntentSpawn
					{
						fromX = 2,
						thing = new AttackDrone
						{
							upgraded = true,
							targetPlayer = true
						}
					}
				]
			}
		);
	}
}
