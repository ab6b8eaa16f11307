/*
 * Defines an elite with high shields and low hull that opens combat with a short delay, a
 * mid-combat dialogue and a second delay. PickNextIntent alternates through aiCounter between a
 * defensive turn of temporary payback and temporary shield and an attack turn. The attack turn
 * also adds a trash auto-shoot card to the player's discard pile.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class PaybackBruiserZ1 : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "Needler";
	}

	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override Ship BuildShipForSelf(State s)
	{
		// Shield maximum is 16 on harder elites, otherwise 12. Hull stays at 6.
		var shieldMax = (s.GetHarderElites() ? 16 : 12);
		this.character = new Character
		{
			type = "spike"
		};
		return new Ship
		{
			x = 8,
			hull = 6,
			hullMax = 6,
			shieldMaxBase = shieldMax,
			ai = this,
			chassisUnder = "chassis_bramblepelt",
			parts =
			[
				new Part
				{
					type = PType.wing,
					skin = "wing_bruiser"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_goliath",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_bruiser",
					flip = true,
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cicada"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_bramblepelt"
				}
			]
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGPlanetCraters();
		// Queue order matters: the dialogue plays between the 0.3 and 0.5 timers.
		c.Queue(new ADelay
		{
			time = 0.0,
			timer = 0.3
		});
		c.Queue(new AMidCombatDialogue
		{
			script = ".bramblepelt_midcombat"
		});
		c.Queue(new ADelay
		{
			time = 0.0,
			timer = 0.5
		});
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return MoveSet(
			this.aiCounter++,
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1, 99, false, false),
				intents =
				[
					new IntentStatus
					{
						targetSelf = true,
						status = Status.tempPayback,
						amount = 2,
						fromX = 1
					},
					new IntentStatus
					{
						targetSelf = true,
						status = Status.tempShield,
						amount = 2,
						fromX = 3
					}
				]
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3, 99, false, false),
				intents =
				[
					new IntentGiveCard
					{
						card = new TrashAutoShoot(),
						destination = CardDestination.Discard,
						fromX = 1
					},
					new IntentAttack
					{
						damage = 2,
						fromX = 3,
						multiHit = 1
					}
				]
			}
		);
	}
}
