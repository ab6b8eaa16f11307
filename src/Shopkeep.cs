/*
 * Shopkeeper boss fight, plus the card action that grows its ship. The ship starts as wing,
 * cockpit, wing at x 8. OnCombatStart queues six AShopkeepAddCannons with shrinking timers, each
 * adding two cannons, and the last also swaps the chassis. It then raises max hull by 35 and heals
 * 99. After that the ship has 15 parts at x 2. On turns where turn % 3 == 2 it aims and launches
 * seeker missiles. On other turns it shows a fan of twelve fast attacks.
 */
using System.Collections.Generic;

public class Shopkeep : AI
{
    public int aiCounter;

    public override string Name()
    {
        return "None Of Your Business";
    }

    public override Song? GetSong(State s)
    {
        return Song.ShopkeepBattle;
    }

    public override void OnCombatStart(State s, Combat c)
    {
        // Two ADelays surround the first cannon addition. The later ones speed up: 0.5, 0.3, 0.2,
        // 0.1, 0.1.
        c.bg = new BGShopkeepFight();
        c.Queue(new ADelay());
        c.Queue(new AShopkeepAddCannons());
        c.Queue(new ADelay());
        c.Queue(new AShopkeepAddCannons
        {
            timer = 0.5
        });
        c.Queue(new AShopkeepAddCannons
        {
            timer = 0.3
        });
        c.Queue(new AShopkeepAddCannons
        {
            timer = 0.2
        });
        c.Queue(new AShopkeepAddCannons
        {
            timer = 0.1
        });
        c.Queue(new AShopkeepAddCannons
        {
            timer = 0.1,
            replaceChassis = true
        });
        // Queued after all cannon additions, so the hull growth and the 99 heal come once the ship
        // is built.
        c.Queue(new AHullMax
        {
            amount = 35,
            targetPlayer = false,
            timer = 0.0
        });
        c.Queue(new AHeal
        {
            targetPlayer = false,
            healAmount = 99
        });
    }
    
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "nerd"
        };
        return new Ship
        {
            x = 8,
            hull = 5,
            hullMax = 5,
            shieldMaxBase = 10,
            ai = this,
            chassisUnder = "empty",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.wing,
                    skin = "wing_pirate"
                },
                new Part
                {
                    type = PType.cockpit
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_pirate",
                    flip = true
                }
            }
        };
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // Turns 2, 5, 8… take this branch. Turns 0, 1, 3, 4… show the attack fan.
        if (c.turn % 3 == 2)
        {
            List<CardAction> act = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 7, 99, true, null, false, true);
            // Parts 2 up to Count - 3 launch. With 15 parts that is fromX 2 through 12, eleven
            // missiles, each 0.1 timer apart.
            for (int i = 2; i < c.otherShip.parts.Count - 2; i++)
            {
                act.Add(
                    new ASpawn()
                    {
                        thing = new Missile
                        {
                            yAnimation = 0.0,
                            missileType = MissileType.seeker,
                            targetPlayer = true
                        },
                        fromPlayer = false,
                        fromX = i,
                        timer = 0.1
                    }
                );
            }
            // Both branches post-increment aiCounter and pass it to MoveSet.
            return MoveSet(aiCounter++, () => new EnemyDecision
            {
                actions = act,
                intents = new List<Intent>()
            });
        }
        return MoveSet(aiCounter++, () =>
            new EnemyDecision
            {
                actions = (c.turn == 0) ? null : AIHelpers.MoveToAimAt(s, ownShip, s.ship, 7, 99, true, null, false, true),
                intents = new List<Intent>
                {
                    new IntentAttack
                    {
                        // Damage climbs 1 to 6 over parts 1 to 6 and falls 6 to 1 over parts 8 to
                        // 13, for 42 in total. Parts 0, 7 and 14 do not attack: the two wings and
                        // the centred cockpit.
                        fast = true,
                        damage = 1,
                        fromX = 1,
                        dialogueTag = "shopkeepAttack"
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 2,
                        fromX = 2
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 3,
                        fromX = 3
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 4,
                        fromX = 4
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 5,
                        fromX = 5
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 6,
                        fromX = 6
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 6,
                        fromX = 8
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 5,
                        fromX = 9
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 4,
                        fromX = 10
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 3,
                        fromX = 11
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 2,
                        fromX = 12
                    },
                    new IntentAttack
                    {
                        fast = true,
                        damage = 1,
                        fromX = 13
                    }
                }
            });
    }
}

/// <summary>
/// Grows the shopkeeper ship by two cannons, one on each side of the centre part, and shifts it one
/// step left to keep it centred.
/// </summary>
public class AShopkeepAddCannons : CardAction
{
    public bool replaceChassis = false;

    public override void Begin(G g, State s, Combat c)
    {
        // Count is read before inserting, so the indices below refer to the original parts.
        int i = c.otherShip.parts.Count;
        // Shifting x and xLerped left by one offsets the two-part growth. Six uses move the ship
        // from x 8 to x 2.
        c.otherShip.x--;
        c.otherShip.xLerped--;
        Audio.Play(FSPRO.Event.TogglePart);
        for (int j = 0; j <= i - 1; j++)
        {
            // Parts left of centre get xSwoose 1, parts right of it get -1, and the centre part
            // gets 0. For 3 parts: j=0 gets 1, j=1 gets 0, j=2 gets -1.
            if (j < i / 2)
            {
                c.otherShip.parts[j].xSwoose = 1.0;
            }
            else
            {
                c.otherShip.parts[j].xSwoose = -1.0;
            }
            if (j == (i - 1) / 2)
            {
                c.otherShip.parts[j].xSwoose = 0.0;
            }
        }
        // For odd counts, i/2 is the centre part's index, so the first cannon goes just left of
        // it. That pushes the centre to i/2+1, and the second insert at i/2+2 lands just right of
        // it. From [wing, cockpit, wing] this gives [wing, cannon, cockpit, cannon, wing].
        c.otherShip.parts.Insert(i / 2, 
            new()
            {
                type = PType.cannon
            }
        );
        c.otherShip.parts.Insert(i / 2 + 2, 
            new()
            {
                type = PType.cannon
            }
        );
        if (replaceChassis)
        {
            c.otherShip.chassisUnder = "chassis_shopkeep";
        }
    }
}
