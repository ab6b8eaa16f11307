/*
 * Defines an elite enemy with a four-part ship whose attacks all apply heat to the player. When
 * gotHereFromEvent is set, OnCombatStart turns off the normal combat reward and queues its own
 * card and artifact offerings. Setting noAsteroids removes the asteroid-field modifier that
 * GetModifier otherwise returns. PickNextIntent rotates through three turn patterns, passing
 * aiCounter to MoveSet and incrementing it on each call.
 */
using System.Collections.Generic;
using System.Linq;

[AIMeta(homeZone = typeof(MapFirst))]
public class DrakePirate : AI
{
	public int aiCounter;
	/// <summary>
	/// When true, GetModifier returns null and the fight has no asteroid field.
	/// </summary>
	public bool noAsteroids;
	public bool gotHereFromEvent;

	public override string Name()
	{
		return "Fireball";
	}

	public override void OnCombatStart(State s, Combat c)
	{
		if (this.gotHereFromEvent)
		{
			c.noReward = true;
			// Stands in for the reward disabled by noReward: three elite-type card choices plus an
			// artifact offering limited to the common pool.
			s.rewardsQueue.Queue(new ACardOffering
			{
				amount = 3,
				battleType = BattleType.Elite
			});
			s.rewardsQueue.Queue(new AArtifactOffering
			{
				amount = ((s.GetDifficulty() >= 2) ? 2 : 3),
				limitPools =
				[
					ArtifactPool.Common
				]
			});
		}
	}

	public override Ship BuildShipForSelf(State s)
	{
		// The character type depends on whether any crew member uses the eunice deck.
		this.character = new Character
		{
			type = (s.characters.Any((ch) => ch.deckType == Deck.eunice) ? "drakebot" : "pirate")
		};
		return new Ship
		{
			x = 7,
			hull = 10,
			hullMax = 10,
			shieldMaxBase = 4,
			ai = this,
			parts =
			[
				new Part
				{
					type = PType.cannon,
					skin = "wing_pirate"
				},
				new Part
				{
					type = PType.cockpit
				},
				new Part
				{
					type = PType.cannon,
					skin = "cannon_lawless"
				},
				new Part
				{
					type = PType.cannon,
					skin = "wing_pirate",
					flip = true
				}
			]
		};
	}

	public override Song? GetSong(State s)
	{
		return Song.Elite;
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		if (!this.noAsteroids)
		{
			return new MAsteroidField
			{
				asteroidFillChance = (s.GetHarderElites() ? 0.25 : 0.5)
			};
		}
		return null;
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // Every attack below carries this status, so each hit also adds heat.
        var tmpStatus = Status.heat;

        return MoveSet(
            this.aiCounter++,
            () =>
            {
                return new()
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 0, 99, false, null, false, false),
                    intents =
                    [
                        new IntentAttack
                        {
                            damage = 3,
                            fromX = 0,
                            status = tmpStatus
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            fromX = 3,
                            status = tmpStatus
                        }
                    ]
                };
            },
            () =>
            {
                return new()
                {
                    intents =
                    [
                        new IntentStatus
                        {
                            // The shield comes from index 1, the cockpit, and the 4-damage shot
                            // comes from the cannon at index 2.
                            status = Status.shield,
                            amount = 1,
                            targetSelf = true,
                            fromX = 1
                        },
                        new IntentAttack
                        {
                            damage = 4,
                            fromX = 2,
                            status = tmpStatus
                        }
                    ]
                };
            },
            () =>
            {
                return new()
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 99, false, null, false, false),
                    intents =
                    [
                       new IntentAttack
                        {
                            damage = 2,
                            fromX = 0,
                            status = tmpStatus
                        },
                        new IntentAttack
                        {
                            damage = 1,
                            fromX = 2,
                            status = tmpStatus
                        },
                        new IntentAttack
                        {
                            damage = 2,
                            fromX = 3,
                            status = tmpStatus
                        }
                    ]
                };
            }
        );
    }
}
