/*
 * Defines an enemy ship of seven parts: three cannons, two weak missile bays and two wings.
 * OnCombatStart sets hardStatus to heat on harder enemies, and PickNextIntent attaches it to the
 * centre cannon's attacks. Through aiCounter it alternates between a three-cannon volley and a
 * smaller attack with self-shielding.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class HeavyFighter : AI
{
	public int aiCounter;
	/// <summary>
	/// Stays null unless enemies are harder, and then the attacks that use it carry no status.
	/// </summary>
	public Status? hardStatus;

	public override string Name()
	{
		return "STG-04 \"STAG\" Fighter";
	}

	public override MusicState? GetMusicState(State s)
	{
		Combat? c = s.route as Combat;
		// Returns null unless the route is a combat whose enemy ship still has hull above zero.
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
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.SpaceStation
		};
		if (s.GetHarderEnemies())
		{
			this.hardStatus = Status.heat;
		}
	}

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character
		{
			type = "chunk"
		};
		return new Ship
		{
			x = 6,
			hull = 16,
			hullMax = 16,
			shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_stag",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_stag"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stag"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_stag",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stag"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_stag",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_stag"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_stag",
					flip = true
				}
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return MoveSet(
			this.aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
				intents =
				[
					new IntentAttack
					{
						damage = 1,
						fromX = 1
					},
					new IntentAttack
					{
						damage = 3,
						fromX = 3,
						status = this.hardStatus
					},
					new IntentAttack
					{
						damage = 1,
						fromX = 5
					}
				]
			},
			() => new EnemyDecision
			{
				intents =
				[
					new IntentAttack
					{
						damage = 2,
						fromX = 3,
						status = this.hardStatus
					},
					new IntentStatus
					{
						status = Status.shield,
						amount = 2,
						targetSelf = true,
						fromX = ownShip.GetStatusOrigin()
					}
				]
			}
		);
	}
}
