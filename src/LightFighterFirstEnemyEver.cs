/*
 * Sets up a scripted opening fight. OnCombatStart replaces the player's deck with a fixed ten-card
 * list, clears their artifacts and queues an artifact choice that cannot be skipped.
 * PickNextIntent plays two fixed opening turns keyed on aiCounter, then hands the counter to
 * MoveSet to alternate between a single shot and a powerdrive-plus-shield turn. Update swaps the
 * cannon skins once powerdrive is active.
 */
using System.Collections.Generic;
using System.Linq;

[AIMeta(homeZone = typeof(MapFirst))]
public class LightFighterFirstEnemyEver : AI
{
	public int aiCounter;

	public override string Name()
	{
		return "CCD-19 \"CICADA\" Drone";
	}

	public override void OnCombatStart(State s, Combat c)
	{
		s.deck = new List<Card>
		{
			new BasicShieldColorless(),
			new CannonColorless(),
			new MultiShot(),
			new CannonColorless(),
			new BlockParty(),
			new BlockShot(),
			new DodgeColorless(),
			new DrawCannon(),
			new Scramble(),
			new Lunge()
		};
		// Reversing flips the listed order in the deck.
		s.deck.Reverse();
		s.artifacts.Clear();
		s.rewardsQueue.Queue(new AArtifactOffering
		{
			amount = 1,
			limitPools =
			[
				ArtifactPool.ShieldPrepPool
			],
			canSkip = false
		});
	}

	public override Ship BuildShipForSelf(State s)
	{
		this.character = new Character
		{
			type = "scrap"
		};
		return new Ship
		{
			x = 7,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 4,
			ai = this,
			chassisUnder = "chassis_cicada",
			parts = new List<Part>
			{
				new Part
				{
					type = PType.wing,
					skin = "wing_cicada"
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_cicada"
				},
				new Part
				{
					type = PType.cockpit,
					skin = "cockpit_cicada"
				},
				new Part
				{
					type = PType.missiles
				},
				new Part
				{
					type = PType.wing,
					skin = "wing_cicada",
					flip = true
				}
			}
		};
	}

	public override void Update(G g, State s, Combat c, Ship ownShip)
	{
        // Skins change only while powerdrive is above zero; nothing here changes them back.
        if (ownShip.Get(Status.powerdrive) > 0)
        {
            foreach (Part part in from p in ownShip.parts
                                  where p.type == PType.cannon
                                  select p)
            {
                part.skin = "cannon_cicada_charged";
            }
        }
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (this.aiCounter == 0) // the drone approached
		{
			this.aiCounter++;

			return new EnemyDecision
			{
				actions = new List<CardAction>{ new AMove
				{
					// Moving by the full x gap puts both ships at the same x position.
					dir = s.ship.x - ownShip.x,
					targetPlayer = false
				}},
				intents = new List<Intent>{new IntentAttack
				{
					damage = 1,
					fromX = 1
				}}
			};
		}

		if (this.aiCounter == 1) // the drone is going to prepare for one big attack
		{
			this.aiCounter++;
			return new EnemyDecision
			{
				actions = new List<CardAction>{ new AMove
				{
					// One less than the gap: own x becomes the player's x - 1, so the cannon at
					// index 1 sits opposite the player's index 0.
					dir = s.ship.x - ownShip.x - 1,
					targetPlayer = false
				}},
				intents = new List<Intent>{new IntentAttack
				{
					damage = 5,
					fromX = 1
				}}
			};
		}

		// aiCounter is 2 on the first call that reaches here.
		return MoveSet(
			this.aiCounter++,
			delegate
			{
				// No attack is issued when the player's hull is at most 1 plus the powerdrive
				// stacks; for example, hull 2 with powerdrive 1 gives an empty intent list.
				bool flag = s.ship.hull <= 1 + ownShip.Get(Status.powerdrive);
				return new EnemyDecision
				{
					actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 1),
					intents = (flag ? new List<Intent>() : new List<Intent>
					{
						new IntentAttack
						{
							damage = 1,
							fromX = 1
						}
					})
				};
			},
			() => new EnemyDecision
			{
				intents = new List<Intent>
				{
					new IntentStatus
					{
						// The powerdrive intent is drawn two cells left of the status origin.
						status = Status.powerdrive,
						amount = 1,
						targetSelf = true,
						fromX = ownShip.GetStatusOrigin() - 2
					},
					new IntentStatus
					{
						status = Status.shield,
						amount = 2,
						targetSelf = true,
						fromX = ownShip.GetStatusOrigin()
					}
				}
			}
		);
	}
}
