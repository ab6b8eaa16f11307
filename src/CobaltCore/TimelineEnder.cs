/*
 * Defines a 40-hull boss on an eleven-part ship, fought over a rock background with planets and
 * nebula turned off and a primary color override. Every turn it moves by moveDistance in a
 * direction set by comparing ship centers. It also fires a cannon spread from fixed slots,
 * choosing among three variants that add a trash card to the deck, add a heavy missile, or fire
 * heavier shots. aiCounter is incremented before each choice and passed to AI.MoveSet.
 */
using System.Collections.Generic;

namespace CobaltCore;

[AIMeta(homeZone = typeof(MapThree), omitFromScreenshots = true)]
public class TimelineEnder : AI
{
	/// <summary>
	/// Starts at 1 and is incremented at the top of PickNextIntent, so the first value passed to
	/// MoveSet is 2.
	/// </summary>
	public int aiCounter = 1;

	public int moveDistance = 3;

	public override string Name()
	{
		return "Timeline Ender";
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.JaggedRocks,
			showPlanets = false,
			renderNebula = false,
			overridePrimaryColor = new Color("034f47")
		};
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character
		{
			type = "timelineEnder"
		};
		return new Ship
		{
			x = 3,
			hull = 40,
			hullMax = 40,
			shieldMaxBase = 10,
			chassisUnder = "chassis_cobalt",
			ai = this,
			parts = new List<Part>
			{
				new Part
				{
					// Intents address parts by fromX, so index order matters. Cannons sit at 1, 5
					// and 6, and the missile bay, skinned as a cockpit, is at 8. Index 4 is an
					// armored, stunnable empty slot, index 5 the weak cannon and index 6 an
					// armored, stunnable cannon.
					type = PType.wing,
					skin = "wing_ancient"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient"
				},
				new Part
				{
					type = PType.empty,
					skin = "empty"
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_ancient"
				},
				new Part
				{
					type = PType.empty,
					skin = "empty",
					stunnable = true,
					damageModifier = PDamMod.armor
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cobalt",
					damageModifier = PDamMod.weak
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_ancient",
					stunnable = true,
					damageModifier = PDamMod.armor,
					flip = true
				},
				new Part
				{
					type = PType.empty,
					skin = "scaffolding_ancient"
				},
				new Part
				{
					type = PType.missiles,
					skin = "cockpit_ancient"
				},
				new Part
				{
					type = PType.empty,
					skin = "empty"
				},
				new Part
				{
					type = PType.empty,
					skin = "empty",
					flip = true
				}
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		aiCounter++;
		if (aiCounter == 1)
		{
			return AI.MoveSet(aiCounter, () => new EnemyDecision
			{
				actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1 > ownShip.x + ownShip.parts.Count / 2) ? moveDistance : (-moveDistance)),
				intents = new List<Intent>
				{
					new IntentAttack
					{
						damage = 2,
						fromX = 0
					},
					new IntentAttack
					{
						damage = 1,
						fromX = 1
					},
					new IntentAttack
					{
						damage = 2,
						fromX = 6
					}
				}
			});
		}
		// All three variants fire from slots 0, 1, 5 and 6. The first adds a ColorlessTrash to the
		// player's deck from slot 8 and the second a heavy missile from slot 8. The third drops
		// the slot-8 intent and raises slots 5 and 6 to 4 and 2 damage.
		return AI.MoveSet(aiCounter, () => new EnemyDecision
		{
			actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1 > ownShip.x + ownShip.parts.Count / 2) ? moveDistance : (-moveDistance)),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 2,
					fromX = 0
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 3,
					fromX = 5
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 6
				},
				new IntentGiveCard
				{
					card = new ColorlessTrash(),
					destination = CardDestination.Deck,
					fromX = 8
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1 > ownShip.x + ownShip.parts.Count / 2) ? moveDistance : (-moveDistance)),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 2,
					fromX = 0
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 3,
					fromX = 5
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 6
				},
				new IntentMissile
				{
					missileType = MissileType.heavy,
					fromX = 8
				}
			}
		}, () => new EnemyDecision
		{
			actions = AIHelpers.Move((s.ship.x + s.ship.parts.Count / 2 + 1 > ownShip.x + ownShip.parts.Count / 2) ? moveDistance : (-moveDistance)),
			intents = new List<Intent>
			{
				new IntentAttack
				{
					damage = 1,
					fromX = 0
				},
				new IntentAttack
				{
					damage = 1,
					fromX = 1
				},
				new IntentAttack
				{
					damage = 4,
					fromX = 5
				},
				new IntentAttack
				{
					damage = 2,
					fromX = 6
				}
			}
		});
	}
}
