/*
 * Defines a five-part, sphere-skinned demo ship. PickNextIntent builds an explicit two-entry array
 * of decisions and passes it to AI.MoveSet with a post-incremented aiCounter. One decision fires
 * two 1-damage shots; the other puts two ColorlessTrash cards into the player's discard pile and
 * gives itself 1 shield.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapFirst), omitFromScreenshots = true)]
public class SpherePartDemo : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "Sphere parts";
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "slug"
		};
		return new Ship
		{
			x = 6,
			hull = 13,
			hullMax = 13,
			shieldMaxBase = 4,
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_sphere"
				},
				new Part
				{
					type = PType.missiles,
					skin = "missiles_sphere"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_sphere"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_sphere"
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_sphere",
					flip = true
				}
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// The post-increment passes 0 on the first call, 1 on the second, and so on.
		int num = aiCounter++;
		Func<EnemyDecision>[] actions = new Func<EnemyDecision>[2]
		{
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						damage = 1,
						fromX = 2
					},
					new IntentAttack
					{
						damage = 1,
						fromX = 3
					}
				}
			},
			() => new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
				intents = new List<Intent>
				{
					new IntentGiveCard
					{
						// These origins are offsets from ownShip.GetStatusOrigin(), not fixed
						// slots. The shield comes from the origin itself and the two cards from
						// one and two slots past it.
						card = new ColorlessTrash(),
						destination = CardDestination.Discard,
						fromX = ownShip.GetStatusOrigin() + 1
					},
					new IntentGiveCard
					{
						card = new ColorlessTrash(),
						destination = CardDestination.Discard,
						fromX = ownShip.GetStatusOrigin() + 2
					},
					new IntentStatus
					{
						status = Status.shield,
						amount = 1,
						targetSelf = true,
						fromX = ownShip.GetStatusOrigin()
					}
				}
			}
		};
		return AI.MoveSet(num, actions);
	}
}
