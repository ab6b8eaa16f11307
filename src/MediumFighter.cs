/*
 * Defines a six-part interceptor that alternates, via aiCounter and MoveSet, between two turns.
 * One aims its two central cannons at the player; the other hands out three trash cards plus one
 * shield. Harder enemies raise hull from 11 to 13 and send the middle trash card into the deck
 * instead of the hand.
 */
using System.Collections.Generic;

[AIMeta(homeZone = typeof(MapFirst))]
public class MediumFighter : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "PPA-94 \"PUPA\" Interceptor";
	}

	public override Ship BuildShipForSelf(State s)
	{
		int num = (s.GetHarderEnemies() ? 13 : 11);
		this.character = new Character
		{
			type = "wasp"
		};
		return new Ship
		{
			x = 6,
			hull = num,
			hullMax = num,
			shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_pupa",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_sandwich"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_sandwich"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sandwich"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_sandwich"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_sandwich",
					flip = true
				}
			}
		};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGTrippy();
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
				]
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
				intents =
				[
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = CardDestination.Discard,
						fromX = ownShip.GetStatusOrigin() + 1
					},
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = (s.GetHarderEnemies() ? CardDestination.Deck : CardDestination.Hand),
						fromX = ownShip.GetStatusOrigin() + 2
					},
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = CardDestination.Discard,
						fromX = ownShip.GetStatusOrigin() + 3
					},
					new IntentStatus
					{
						status = Status.shield,
						amount = 1,
						targetSelf = true,
						fromX = ownShip.GetStatusOrigin()
					}
				]
			}
		);
	}
}
