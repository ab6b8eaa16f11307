/*
 * Defines a small scout enemy whose turns are picked through s.rngAi instead of a counter. On the
 * first turn it chooses between two shot-plus-autododge patterns and clears firstTurn. Later turns
 * add a third option, a heavy shot whose damage rises by one each time it is built. Harder enemies
 * get one more hull and a queued autododge at combat start.
 */
using System;
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class LightScouter : AI
{
	/// <summary>
	/// Added to the heavy shot's base of 4 and then incremented, so successive heavy shots deal 4,
	/// 5, 6 and so on.
	/// </summary>
	public int extraDamageCounter;
	public bool firstTurn = true;

	public override string Name()
	{
		return "GN-11 \"GNAT\" Scout";
	}

	public override MusicState? GetMusicState(State s)
	{
		Combat? c = s.route as Combat;
		// Returns null unless the route is a combat whose enemy ship still has hull.
		if (((c != null) ? new bool?(c.otherShip.hull > 0) : null) != true)
		{
			return null;
		}
		return new MusicState
		{
			scene = Song.EpochAlt,
			combat = 0.0
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGNebulaLightning();
		if (s.GetHarderEnemies())
		{
			// On harder enemies the scout gets one autododgeLeft before its first turn.
			c.Queue(
				new AStatus
				{
					status = Status.autododgeLeft,
					statusAmount = 1,
					targetPlayer = false
				}
			);
		}
	}

	public override Ship BuildShipForSelf(State s)
	{
		int num = (s.GetHarderEnemies() ? 6 : 5);
		this.character = new Character
		{
			type = "scrap"
		};
		return new Ship
		{
			x = 8,
			hull = num,
			hullMax = num,
			shieldMaxBase = 3,
			ai = this,
			chassisUnder = "chassis_gnat",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_scout"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_gnat"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_scout",
					flip = true
				}
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (s.GetWeirdWithIt())
		{
			// With weird-with-it on, there is a 15% chance of a minefield at 0.1 fill and
			// otherwise no modifier.
			return s.rngAi.Next().Roll<FightModifier>(new ValueTuple<double, FightModifier>(0.85, null), new ValueTuple<double, FightModifier>(0.15, new MMinefield
			{
				mineFillChance = 0.1
			}));
		}
		return null;
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (this.firstTurn)
		{
			this.firstTurn = false;
			// The first-turn choice leaves out the escalating heavy shot.
			return MoveSet(
				s.rngAi,
				() => new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
					intents = new List<Intent>
					{
						new IntentAttack
						{
							damage = 2,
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
				},
				() => new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
					intents = new List<Intent>
					{
						new IntentAttack
						{
							damage = 2,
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
				}
			);
		}

		return MoveSet(
			s.rngAi,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						// Post-increment: this shot uses the current counter, and the raised value
						// applies to the next heavy shot built.
						damage = 4 + this.extraDamageCounter++,
						fromX = 1
					}
				}
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						damage = 2,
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
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						damage = 2,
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
			}
		);
	}
}
