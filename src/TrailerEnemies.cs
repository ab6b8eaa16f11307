/*
 * Seven scripted enemy encounters, TrailerSet04 through TrailerSet10, each build a fixed enemy
 * ship, reset the player's starting situation and choose enemy intents turn by turn. Every
 * OnCombatStart queues destruction of each card in the player's deck, a 99-point heal and a fixed
 * hurt, then puts specific cards into the hand, so each fight starts from a staged state rather
 * than the run's own deck. PickNextIntent builds an array of option delegates and passes it to
 * AI.MoveSet with a post-incremented aiCounter, which is the per-encounter state that advances
 * with each decision. TrailerSet07 adds a wake-up sequence that links AfterWasHit, a nested action
 * and DrawUnderPart.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet04 : AI
{
    /// <summary>
    /// Starts at 1 rather than 0, so the first PickNextIntent passes 1 to AI.MoveSet. It then grows
    /// by one per decision.
    /// </summary>
    public int aiCounter = 1;

    /// <summary>
    /// Number of cells moved per decision. PickNextIntent uses it as +2 (right) or -2 (left) and
    /// never as zero.
    /// </summary>
    public int moveDistance = 2;

    public override string Name()
    {
        return "The Dreadnought";
    }

    /// <summary>
    /// Empties the deck with one queued ADestroyCard per card. Heals 99, hurts the player for 5,
    /// adds 2 shield and puts two TrashUnplayable cards in the hand. Energy is zeroed at the end.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGRedGiant();
        // The loop only queues actions and never changes s.deck itself, so enumerating the deck is
        // not disturbed while it runs.
        foreach (Card card in s.deck)
            c.QueueImmediate(new ADestroyCard
            {
                card = card
            });
        // When 99 is enough to reach the hull maximum, the AHurt queued next leaves the player
        // exactly 5 below it, whatever hull the run had before.
        c.QueueImmediate(new AHeal
        {
            targetPlayer = true,
            healAmount = 99
        });
        c.Queue(new AHurt
        {
            targetPlayer = true,
            hurtAmount = 5
        });
        c.QueueImmediate(new AStatus
        {
            status = Status.shield,
            targetPlayer = true,
            statusAmount = 2
        });
        c.Queue(new AAddCard
        {
            card = new TrashUnplayable(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new TrashUnplayable(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        // Zeroes the ship's baseEnergy and the combat's current energy together. Changing only
        // baseEnergy would leave the energy value already held by c untouched.
        s.ship.baseEnergy = 0;
        c.energy = 0;
    }

    /// <summary>
    /// Assigns the inherited character field as a side effect and returns a 12-part ship at x 3
    /// with 20 of 20 hull and 12 base max shield. The order of this list is the part index that
    /// PickNextIntent uses as fromX.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "pirateBoss"
        };
        return new Ship
        {
            x = 3,
            hull = 20,
            hullMax = 20,
            shieldMaxBase = 12,
            chassisUnder = "chassis_pirate_boss",
            ai = this,
            parts = new List<Part>
            {
                new Part
                {
                    // Parts 1 and 10 carry the wing_lawless skin, which PickNextIntent treats like
                    // a cannon. Parts 0 and 11 match neither test and never attack.
                    type = PType.wing,
                    skin = "wing_pirate"
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_lawless"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_lawless"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_apollo",
                    damageModifier = PDamMod.weak
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_drone"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "cockpit_lawlessGiant"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "cockpit_lawlessGiant",
                    flip = true
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_lawless"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_apollo",
                    stunnable = true
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_lawless",
                    stunnable = true
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_lawless",
                    flip = true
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

    /// <summary>
    /// Both option delegates build identical decisions, so the result is the same whichever one
    /// AI.MoveSet selects.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        Func<EnemyDecision>[] opt = new Func<EnemyDecision>[2]
        {
            delegate
            {
                // Scans every part by index. Cannons and wing_lawless skins each give a fast
                // 2-damage attack, and missiles-type parts a fast 1-damage attack. With the parts
                // from BuildShipForSelf this gives five 2-damage attacks (1, 2, 4, 7, 10) and five
                // 1-damage attacks (3, 5, 6, 8, 9), 15 damage in all.
                List<Intent> intents = new List<Intent>();
                for (int i = 0; i < ownShip.parts.Count; i++)
                {
                    if (ownShip.parts[i].type == PType.cannon || ownShip.parts[i].skin == "wing_lawless")
                    {
                        intents.Add(new IntentAttack
                        {
                            damage = 2,
                            fromX = i,
                            fast = true
                        });
                    }

                    // This is a separate if, not an else, so a part with both a missiles type and
                    // the wing_lawless skin would add two intents. None of this ship's parts has
                    // both.
                    if (ownShip.parts[i].type == PType.missiles)
                    {
                        intents.Add(new IntentAttack
                        {
                            damage = 1,
                            fromX = i,
                            fast = true
                        });
                    }
                }

                // Compares the player's middle cell plus one with the own ship's middle cell, both
                // using integer division. For this ship the middle is 3 + 12/2 = 9. A 6-part
                // player at x 5 gives 5 + 3 + 1 = 9, which is not greater, so dir is -2. At x 6 it
                // gives 10, so dir is +2. There is no zero branch, so a move is requested every
                // decision.
                int dir = ((s.ship.x + s.ship.parts.Count / 2 + 1 > ownShip.x + ownShip.parts.Count / 2)
                    ? moveDistance
                    : (moveDistance * -1));
                return new EnemyDecision
                {
                    actions = AIHelpers.Move(dir),
                    intents = intents
                };
            },
            delegate
            {
                // Repeats the first option's part scan and centre comparison step for step.
                List<Intent> intents = new List<Intent>();
                for (int j = 0; j < ownShip.parts.Count; j++)
                {
                    if (ownShip.parts[j].type == PType.cannon || ownShip.parts[j].skin == "wing_lawless")
                    {
                        intents.Add(new IntentAttack
                        {
                            damage = 2,
                            fromX = j,
                            fast = true
                        });
                    }

                    if (ownShip.parts[j].type == PType.missiles)
                    {
                        intents.Add(new IntentAttack
                        {
                            damage = 1,
                            fromX = j,
                            fast = true
                        });
                    }
                }

                int dir = ((s.ship.x + s.ship.parts.Count / 2 + 1 > ownShip.x + ownShip.parts.Count / 2)
                    ? moveDistance
                    : (moveDistance * -1));
                return new EnemyDecision
                {
                    actions = AIHelpers.Move(dir),
                    intents = intents
                };
            }
        };
        // aiCounter++ passes the current value and then increments it, so each call gives MoveSet
        // the next number in the sequence.
        return AI.MoveSet(aiCounter++, opt);
    }
}

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet05 : AI
{
    /// <summary>
    /// Starts at 0 and advances once per PickNextIntent.
    /// </summary>
    public int aiCounter;

    public override string Name()
    {
        return "Ye Olde Shippe";
    }

    /// <summary>
    /// Seven parts: the cannons are at indices 2 and 4 and the cockpit at 3, matching the fromX
    /// values used by PickNextIntent. The ship starts already damaged, at hull 13 of 20.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "birdie"
        };
        return new Ship
        {
            x = 5,
            hull = 13,
            hullMax = 20,
            shieldMaxBase = 5,
            ai = this,
            chassisUnder = "chassis_boat",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.wing,
                    skin = "wing_boat"
                },
                new Part
                {
                    type = PType.wing,
                    skin = "scaffolding_boat"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_boat"
                },
                new Part
                {
                    type = PType.cockpit,
                    skin = "cockpit_boat"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_boat"
                },
                new Part
                {
                    type = PType.wing,
                    skin = "scaffolding_boat",
                    flip = true
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_boat",
                    flip = true
                }
            }
        };
    }

    /// <summary>
    /// Follows the same staging pattern with smaller numbers. Hurt is 2, shield 1 and evade 1. It
    /// adds a CockpitTarget artifact and four cards: Panic, BigGun, Strafe and DrawThree. Base and
    /// current energy are both set to 2.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGVanilla
        {
            midgroundArt = MidgroundArt.ScrapField,
            showPlanets = false
        };
        foreach (Card card in s.deck)
            c.QueueImmediate(new ADestroyCard
            {
                card = card
            });
        c.QueueImmediate(new AHeal
        {
            targetPlayer = true,
            healAmount = 99
        });
        c.Queue(new AHurt
        {
            targetPlayer = true,
            hurtAmount = 2
        });
        c.QueueImmediate(new AStatus
        {
            status = Status.shield,
            targetPlayer = true,
            statusAmount = 1
        });
        c.Queue(new AStatus
        {
            status = Status.evade,
            targetPlayer = true,
            statusAmount = 1
        });
        // The artifact goes through the action queue like the cards, instead of being added to the
        // state directly.
        c.Queue(new AAddArtifact
        {
            artifact = new CockpitTarget()
        });
        c.Queue(new AAddCard
        {
            card = new Panic(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new BigGun(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new Strafe(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new DrawThree(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        s.ship.baseEnergy = 2;
        c.energy = 2;
    }

    /// <summary>
    /// Two fixed options share the same attacks: 1 damage from each cannon, at indices 2 and 4.
    /// They differ only in the self-status from index 2, which is tempShield 3 or powerdrive 1.
    /// Neither option sets an actions list, so no movement is requested here.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        Func<EnemyDecision>[] opt = new Func<EnemyDecision>[2]
        {
            delegate
            {
                List<Intent> intents = new List<Intent>();
                // targetSelf points the status at this enemy ship, and fromX 2 places the intent
                // on the left cannon.
                intents.Add(new IntentStatus
                {
                    status = Status.tempShield,
                    amount = 3,
                    targetSelf = true,
                    fromX = 2
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 2
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 4
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            },
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentStatus
                {
                    status = Status.powerdrive,
                    amount = 1,
                    targetSelf = true,
                    fromX = 2
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 2
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 4
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            }
        };
        return AI.MoveSet(aiCounter++, opt);
    }
}

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet06 : AI
{
    public int aiCounter;

    public override string Name()
    {
        return "Halberd";
    }

    /// <summary>
    /// A 5-part ship at x 9 with 8 hull. It has missile parts at both ends (0 and 4), the cockpit
    /// at 2, and an armored wing with the shield_knight skin at 3.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "knight"
        };
        return new Ship
        {
            x = 9,
            hull = 8,
            hullMax = 8,
            shieldMaxBase = 5,
            ai = this,
            chassisUnder = "chassis_lawless",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_lawless"
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_knight"
                },
                new Part
                {
                    type = PType.cockpit,
                    skin = "cockpit_knight"
                },
                new Part
                {
                    type = PType.wing,
                    skin = "shield_knight",
                    damageModifier = PDamMod.armor
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_lawless"
                }
            }
        };
    }

    /// <summary>
    /// Does the usual reset: hurt 2, shield 1, evade 1 and CockpitTarget. It then adds five cards,
    /// including an A-upgraded BigGun and a ColorlessTrash. Last, it spawns two heavy sword-skinned
    /// missiles aimed at the player from positions 1 and 5. Energy is left unchanged.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGVanilla
        {
            midgroundArt = MidgroundArt.ScrapField,
            showPlanets = false
        };
        foreach (Card card in s.deck)
            c.QueueImmediate(new ADestroyCard
            {
                card = card
            });
        c.QueueImmediate(new AHeal
        {
            targetPlayer = true,
            healAmount = 99
        });
        c.Queue(new AHurt
        {
            targetPlayer = true,
            hurtAmount = 2
        });
        c.QueueImmediate(new AStatus
        {
            status = Status.shield,
            targetPlayer = true,
            statusAmount = 1
        });
        c.Queue(new AStatus
        {
            status = Status.evade,
            targetPlayer = true,
            statusAmount = 1
        });
        c.Queue(new AAddArtifact
        {
            artifact = new CockpitTarget()
        });
        c.Queue(new AAddCard
        {
            card = new Lunge(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new BigGun
            {
                upgrade = Upgrade.A
            },
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new Strafe(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new DrawThree(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new ColorlessTrash(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        // Both spawns use the same heavy type and sword skin as the missile intents in
        // PickNextIntent and differ only in fromX.
        c.Queue(new ASpawn
        {
            thing = new Missile
            {
                missileType = MissileType.heavy,
                targetPlayer = true,
                skin = "sword"
            },
            fromX = 1
        });
        c.Queue(new ASpawn
        {
            thing = new Missile
            {
                missileType = MissileType.heavy,
                targetPlayer = true,
                skin = "sword"
            },
            fromX = 5
        });
    }

    /// <summary>
    /// Two candidate decisions. The first launches two heavy sword missiles from the missile parts
    /// at 0 and 4, tagged knightSword. The second is a single 3-damage attack from index 1, the
    /// wing_knight part.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        Func<EnemyDecision>[] opt = new Func<EnemyDecision>[2]
        {
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentMissile
                {
                    dialogueTag = "knightSword",
                    fromX = 0,
                    missileType = MissileType.heavy,
                    skin = "sword"
                });
                intents.Add(new IntentMissile
                {
                    dialogueTag = "knightSword",
                    fromX = 4,
                    missileType = MissileType.heavy,
                    skin = "sword"
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            },
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentAttack
                {
                    damage = 3,
                    fromX = 1
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            }
        };
        return AI.MoveSet(aiCounter++, opt);
    }
}

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet07 : AI
{
    /// <summary>
    /// Nested action queued by AfterWasHit that switches the enemy into its walking state. Begin
    /// acts only when the opposing ship's AI is a TrailerSet07; otherwise it does nothing.
    /// </summary>
    public class AStoneGuyWakesUpTrailerEdition : CardAction
    {
        public override void Begin(G g, State s, Combat c)
        {
            // Reaches the enemy's state through c.otherShip.ai instead of a stored reference. The
            // fields changed are on whichever TrailerSet07 instance drives that ship.
            if (c.otherShip.ai is TrailerSet07 trailerSet)
            {
                // isWalking unlocks both PickNextIntent and the foot drawing. The 30 added
                // particles are emitted by DrawUnderPart the next time it draws the middle part on
                // a desert background.
                trailerSet.isWalking = true;
                trailerSet.standUpParticleCount += 30;
                // Clearing chassisOver removes the chassis_sand_covered overlay set in
                // BuildShipForSelf.
                c.otherShip.chassisOver = null;
                s.shake++;
                if (c.bg is BGDesert desert)
                {
                    // Changes the desert's direction from the 0.0 set in OnCombatStart to -1.0.
                    // The type check skips this for any other background.
                    desert.direction = -1.0;
                }
            }
        }
    }

    /// <summary>
    /// Advances only once the ship is walking, because the early return in PickNextIntent skips
    /// MoveSet. Its parity decides which gun gets the buff.
    /// </summary>
    public int aiCounter;

    /// <summary>
    /// One-shot guard, so the wake-up actions are queued on the first hit only.
    /// </summary>
    public bool hasBeenWokenUp;

    /// <summary>
    /// Set by AStoneGuyWakesUpTrailerEdition. Until then it is false, which keeps the ship from
    /// deciding anything and hides its feet.
    /// </summary>
    public bool isWalking;

    /// <summary>
    /// Particles waiting to be emitted. The wake-up action adds to it and DrawUnderPart drains it
    /// to zero.
    /// </summary>
    public int standUpParticleCount;

    /// <summary>
    /// Cumulative bonus damage for the cannon at index 3. rightGunBuff does the same for index 6.
    /// Neither is ever reset.
    /// </summary>
    public int leftGunBuff;

    public int rightGunBuff;

    /// <summary>
    /// Fractional count of step particles still owed. It grows with frame time while a foot is near
    /// the ground and can dip below zero after emitting.
    /// </summary>
    private double pendingStepParticles;

    public override string Name()
    {
        return "Buried(?) Relic";
    }

    /// <summary>
    /// An 8-part ship at x 8 with 3 of 4 hull and no base shield, drawn under a sand-covered
    /// chassis overlay until woken. Its cannons at 3 and 6 match the attack fromX values. Indices 2
    /// (missiles) and 5 (cockpit) are where DrawUnderPart adds feet, and index 4 is the middle part
    /// that emits the stand-up dust.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "stone"
        };
        return new Ship
        {
            x = 8,
            hull = 3,
            hullMax = 4,
            shieldMaxBase = 0,
            ai = this,
            chassisUnder = "chassis_stone",
            chassisOver = "chassis_sand_covered",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.wing,
                    skin = "wing_stone"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_stone"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_stone"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_stone"
                },
                new Part
                {
                    type = PType.cockpit,
                    skin = "cockpit_stone"
                },
                new Part
                {
                    type = PType.cockpit,
                    skin = "cockpit_stone"
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_stone"
                },
                new Part
                {
                    type = PType.wing,
                    skin = "wing_stone",
                    flip = true
                }
            }
        };
    }

    /// <summary>
    /// Returning false means this ship does not request a warp-in animation.
    /// </summary>
    public override bool DoWarpInAnimation()
    {
        return false;
    }

    /// <summary>
    /// Runs on every hit, but only the first one does anything. It raises max hull from 4 to 19,
    /// heals 15, and queues the wake-up action with the .stoneReverse dialogue selector. In queue
    /// order the new maximum comes before the heal, so a heal limited by max hull has room for all
    /// 15.
    /// </summary>
    public override void AfterWasHit(State s, Combat c, Ship selfShip, int part)
    {
        if (!hasBeenWokenUp)
        {
            hasBeenWokenUp = true;
            c.Queue(new AHullMax
            {
                targetPlayer = false,
                amount = 15
            });
            c.Queue(new AHeal
            {
                targetPlayer = false,
                healAmount = 15
            });
            c.Queue(new AStoneGuyWakesUpTrailerEdition
            {
                dialogueSelector = ".stoneReverse"
            });
        }
    }

    /// <summary>
    /// Opens on a desert background with direction 0.0, which the wake-up action later changes. The
    /// player is hurt 1, gets a -1 shield change, and is handed Lunge B, ScootRight, StunShot,
    /// EvasiveShot and Juke. Energy is left unchanged.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGDesert
        {
            direction = 0.0
        };
        foreach (Card card in s.deck)
            c.QueueImmediate(new ADestroyCard
            {
                card = card
            });
        c.QueueImmediate(new AHeal
        {
            targetPlayer = true,
            healAmount = 99
        });
        c.Queue(new AHurt
        {
            targetPlayer = true,
            hurtAmount = 1
        });
        c.QueueImmediate(new AStatus
        {
            status = Status.shield,
            targetPlayer = true,
            statusAmount = -1
        });
        c.Queue(new AAddCard
        {
            card = new Lunge
            {
                upgrade = Upgrade.B
            },
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new ScootRight(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new StunShot(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new EvasiveShot(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new Juke(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
    }

    /// <summary>
    /// Returns an empty decision until woken, which also leaves aiCounter and both buffs untouched.
    /// Once walking, each decision first raises one gun's buff and then builds the single option.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        if (!isWalking)
        {
            return new EnemyDecision();
        }

        // An even counter buffs the left gun and an odd one the right. Starting from counter 0,
        // the left/right damages go 2/1, then 2/2, then 3/2, then 3/3, so the guns take turns
        // growing by one.
        if (aiCounter % 2 == 0)
        {
            leftGunBuff++;
        }
        else
        {
            rightGunBuff++;
        }

        // There is only one option, so MoveSet has a single choice. The damage values read the
        // buffs as just updated above.
        Func<EnemyDecision>[] opt = new Func<EnemyDecision>[1]
        {
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentAttack
                {
                    damage = 1 + leftGunBuff,
                    fromX = 3
                });
                intents.Add(new IntentAttack
                {
                    damage = 1 + rightGunBuff,
                    fromX = 6
                });
                // The intent targets this enemy ship itself with 1 corrode, from index 0, on every
                // walking turn.
                intents.Add(new IntentStatus
                {
                    fromX = 0,
                    status = Status.corrode,
                    amount = 1,
                    targetSelf = true
                });
                // Unlike the fixed moves in the other encounters, the movement here is computed by
                // AIHelpers.MoveToAimAt from both this ship and the player's ship.
                return new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 4, 99, false, null, false, true),
                    intents = intents
                };
            }
        };
        return AI.MoveSet(aiCounter++, opt);
    }

    /// <summary>
    /// Draw hook called per part. The middle part emits any pending stand-up dust. Once walking,
    /// parts 2 and 5 get an animated stone foot with step dust. Every other part returns before
    /// drawing anything.
    /// </summary>
    public override void DrawUnderPart(G g, Ship ship, int partIdx, Vec v)
    {
        Part part = ship.parts[partIdx];
        double footOffset = 0.0;
        // ship.parts.Count / 2 is 4 for this 8-part ship, which ties the burst to a single part.
        if (partIdx == ship.parts.Count / 2)
        {
            // Only a combat with a desert background receives the particles. Otherwise
            // standUpParticleCount is kept for later.
            if (g.state.route is Combat { bg: BGDesert standUpDesert })
            {
                // Emits every pending particle in one pass, so the 30 added by the wake-up action
                // appear together. The horizontal spread is scaled by (8 / 2) * 16 = 64.
                while (standUpParticleCount > 0)
                {
                    standUpDesert.dust.Add(new Particle
                    {
                        pos = v + new Vec(0.0, 50.0) + Mutil.RandVel() * new Vec((double)(ship.parts.Count / 2) * 16.0, 20.0),
                        vel = Mutil.RandVel() * new Vec(150.0, 80.0) + new Vec(0.0, -48.0),
                        dragCoef = 5.0,
                        lifetime = 3.0 + Mutil.NextRand(),
                        size = 5.0 + Mutil.NextRand() * 24.0,
                        dragVel = new Vec(0.0, -48.0)
                    });
                    standUpParticleCount--;
                }
            }
        }

        // Feet exist only after waking and only under parts 2 and 5. Every other case ends here.
        if (!isWalking || (partIdx != 2 && partIdx != 5))
        {
            return;
        }

        // Shifting part 5's time by 0.5 keeps the two feet out of step with each other.
        double phase = ((partIdx == 2) ? 0.0 : 0.5);
        // footOffset is the PingPong value minus 22, so it rises above -2, the step threshold
        // below, only when that value is above 20.
        footOffset = Mutil.PingPong((g.state.time + phase) * 48.0, 24.0) + -22.0;
        if (footOffset > -2.0)
        {
            // The owed particles grow at 100 per second of frame time while the offset is above
            // -2. Both feet add to the same field.
            pendingStepParticles += g.dt * 100.0;
        }

        // Outside a desert-background combat the owed count is not drained and carries into later
        // frames.
        if (g.state.route is Combat { bg: BGDesert stepDesert })
        {
            // Emits one particle per unit while the owed count is positive, so fractions carry
            // over between frames. At dt = 1/60 each frame adds about 1.67. Frame one emits 2 and
            // ends at -0.33. Frame two reaches 1.33, emits 2 and ends at -0.67. Frame three
            // reaches 1.0 and emits 1. That is 5 particles per three frames.
            while (pendingStepParticles > 0.0)
            {
                stepDesert.dust.Add(new Particle
                {
                    pos = v + new Vec(8.0, 65.0),
                    vel = Mutil.RandVel() * 80.0 + new Vec(0.0, -48.0),
                    dragCoef = 6.0,
                    lifetime = 2.0 + Mutil.NextRand(),
                    size = 4.0 + Mutil.NextRand() * 6.0,
                    dragVel = new Vec(0.0, -48.0)
                });
                pendingStepParticles--;
            }
        }

        // Draws the foot at the part's x minus one. The y value combines the part's pulse, at +6
        // per unit for a player ship and -6 for an enemy, with footOffset. The call also passes
        // part.flip and whether the ship is not the player's.
        Draw.Sprite(Spr.parts_foot_stone, (int)v.x - 1, (int)(v.y - 1.0 + (double)(ship.isPlayerShip ? 6 : (-6)) * part.pulse + footOffset), part.flip, !ship.isPlayerShip);
    }
}

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet08 : AI
{
    public int aiCounter;

    public override string Name()
    {
        return "GLX Bruiser";
    }

    /// <summary>
    /// A 4-part ship: missiles at index 1, cockpit at 2, and wings at 0 and 3. PickNextIntent
    /// attacks and launches from these indices.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "bandit"
        };
        return new Ship
        {
            x = 8,
            hull = 14,
            hullMax = 14,
            shieldMaxBase = 6,
            ai = this,
            chassisUnder = "chassis_gnat",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.wing,
                    skin = "wing_bruiser"
                },
                new Part
                {
                    type = PType.missiles,
                    skin = "missiles_sandwich"
                },
                new Part
                {
                    type = PType.cockpit,
                    skin = "cockpit_lawless"
                },
                new Part
                {
                    type = PType.wing,
                    flip = true,
                    skin = "wing_scout"
                }
            }
        };
    }

    /// <summary>
    /// Sets no background. The player is hurt 1 and gets a -1 shield change. It hands out five
    /// cards, including two ScootRight and a B-upgraded BlockShot, and queues an AMove with dir 3
    /// on the player. It then spawns a corrode missile from 2 and a heavy missile from 0, both
    /// aimed at the player.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        foreach (Card card in s.deck)
            c.QueueImmediate(new ADestroyCard
            {
                card = card
            });
        c.QueueImmediate(new AHeal
        {
            targetPlayer = true,
            healAmount = 99
        });
        c.Queue(new AHurt
        {
            targetPlayer = true,
            hurtAmount = 1
        });
        c.QueueImmediate(new AStatus
        {
            status = Status.shield,
            targetPlayer = true,
            statusAmount = -1
        });
        c.Queue(new AAddCard
        {
            card = new DodgeColorless(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new ScootRight(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new ScootRight(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new Scramble(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new BlockShot
            {
                upgrade = Upgrade.B
            },
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AMove
        {
            targetPlayer = true,
            dir = 3
        });
        c.Queue(new ASpawn
        {
            thing = new Missile
            {
                missileType = MissileType.corrode,
                targetPlayer = true
            },
            fromX = 2
        });
        c.Queue(new ASpawn
        {
            thing = new Missile
            {
                missileType = MissileType.heavy,
                targetPlayer = true
            },
            fromX = 0
        });
    }

    /// <summary>
    /// Three options, each pairing a 1-damage engineStall attack from index 3 with one missile. The
    /// missile is normal from 1, heavy from 1, or a seeker from 0. In the third option the missile
    /// intent is listed before the attack.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        Func<EnemyDecision>[] opt = new Func<EnemyDecision>[3]
        {
            delegate
            {
                List<Intent> intents = new List<Intent>();
                // The status field rides on the attack intent itself rather than on a separate
                // IntentStatus.
                intents.Add(new IntentAttack
                {
                    status = Status.engineStall,
                    damage = 1,
                    fromX = 3
                });
                intents.Add(new IntentMissile
                {
                    fromX = 1,
                    missileType = MissileType.normal
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            },
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentAttack
                {
                    status = Status.engineStall,
                    damage = 1,
                    fromX = 3
                });
                intents.Add(new IntentMissile
                {
                    fromX = 1,
                    missileType = MissileType.heavy
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            },
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentMissile
                {
                    fromX = 0,
                    missileType = MissileType.seeker
                });
                intents.Add(new IntentAttack
                {
                    status = Status.engineStall,
                    damage = 1,
                    fromX = 3
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            }
        };
        return AI.MoveSet(aiCounter++, opt);
    }
}

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet09 : AI
{
    public int aiCounter;

    public override string Name()
    {
        return "The Cannoneer";
    }

    /// <summary>
    /// A 9-part ship laid out symmetrically around an armored cockpit at index 4. It has wings at 0
    /// and 8 and cannons at 1 to 3 and 5 to 7.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "snoot"
        };
        return new Ship
        {
            x = 7,
            hull = 18,
            hullMax = 18,
            shieldMaxBase = 2,
            ai = this,
            chassisUnder = "chassis_wide",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.wing,
                    skin = "wing_pirate"
                },
                new Part
                {
                    type = PType.cannon
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_lawless"
                },
                new Part
                {
                    type = PType.cannon
                },
                new Part
                {
                    type = PType.cockpit,
                    damageModifier = PDamMod.armor
                },
                new Part
                {
                    type = PType.cannon
                },
                new Part
                {
                    type = PType.cannon,
                    skin = "cannon_lawless"
                },
                new Part
                {
                    type = PType.cannon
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

    /// <summary>
    /// Empties the deck before setting the space-station background. It lowers the enemy's own
    /// shield by 5, heals the player and hurts them for 6. It hands out CannonColorless, DrawCannon
    /// and an A-upgraded MultiShot, and sets energy to 1.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        foreach (Card card in s.deck)
            c.QueueImmediate(new ADestroyCard
            {
                card = card
            });
        c.bg = new BGVanilla
        {
            midgroundArt = MidgroundArt.SpaceStation
        };
        // targetPlayer false points this negative shield change at the enemy ship, not the player.
        c.QueueImmediate(new AStatus
        {
            status = Status.shield,
            statusAmount = -5,
            targetPlayer = false
        });
        c.QueueImmediate(new AHeal
        {
            targetPlayer = true,
            healAmount = 99
        });
        c.Queue(new AHurt
        {
            targetPlayer = true,
            hurtAmount = 6
        });
        c.Queue(new AAddCard
        {
            card = new CannonColorless(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new DrawCannon(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new MultiShot
            {
                upgrade = Upgrade.A
            },
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        s.ship.baseEnergy = 1;
        c.energy = 1;
    }

    /// <summary>
    /// Three fixed volleys. Option one has missiles from 1 and 7, 1 damage from 0, 8, 3 and 5, and
    /// 2 damage from 2 and 6: eight intents with 6 attack damage in total. Option two has missiles
    /// from 2 and 6 and 1 damage from 3 and 5. Option three has heavy missiles from 3 and 5 and 1
    /// damage from 1 and 7.
    /// </summary>
    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        Func<EnemyDecision>[] opt = new Func<EnemyDecision>[3]
        {
            delegate
            {
                List<Intent> intents = new List<Intent>();
                // missileType is left at its default on this IntentMissile, unlike the heavy ones
                // in the third option.
                intents.Add(new IntentMissile
                {
                    fromX = 1
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 0
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 8
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 3
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 5
                });
                intents.Add(new IntentAttack
                {
                    damage = 2,
                    fromX = 2
                });
                intents.Add(new IntentAttack
                {
                    damage = 2,
                    fromX = 6
                });
                intents.Add(new IntentMissile
                {
                    fromX = 7
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            },
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentMissile
                {
                    fromX = 2
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 3
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 5
                });
                intents.Add(new IntentMissile
                {
                    fromX = 6
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            },
            delegate
            {
                List<Intent> intents = new List<Intent>();
                intents.Add(new IntentMissile
                {
                    fromX = 3,
                    missileType = MissileType.heavy
                });
                intents.Add(new IntentMissile
                {
                    fromX = 5,
                    missileType = MissileType.heavy
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 1
                });
                intents.Add(new IntentAttack
                {
                    damage = 1,
                    fromX = 7
                });
                return new EnemyDecision
                {
                    intents = intents
                };
            }
        };
        return AI.MoveSet(aiCounter++, opt);
    }
}

[AIMeta(omitFromScreenshots = true)]
public class TrailerSet10 : AI
{
    /// <summary>
    /// Starts at 12 and also serves as the shot count. Each decision fires as many 1-damage shots
    /// as the current value, so volleys grow 12, 13, 14 and so on.
    /// </summary>
    public int aiCounter = 12;

    /// <summary>
    /// Counts decisions up to 5, then wraps to 0 and raises moveBoost.
    /// </summary>
    public int moveCounter;

    /// <summary>
    /// Extra cells added to each approach move. It starts at 0 and only grows.
    /// </summary>
    public int moveBoost;

    public override string Name()
    {
        return "Crystalline Entity";
    }

    /// <summary>
    /// Crystal-nebula background. The player gets a 3 hurt, 3 shield, 1 ace and 2 evade, plus five
    /// cards. Energy is left unchanged.
    /// </summary>
    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGCrystalNebula();
        foreach (Card card in s.deck)
            c.QueueImmediate(new ADestroyCard
            {
                card = card
            });
        c.QueueImmediate(new AHeal
        {
            targetPlayer = true,
            healAmount = 99
        });
        c.Queue(new AHurt
        {
            targetPlayer = true,
            hurtAmount = 3
        });
        c.QueueImmediate(new AStatus
        {
            status = Status.shield,
            targetPlayer = true,
            statusAmount = 3
        });
        c.QueueImmediate(new AStatus
        {
            status = Status.ace,
            targetPlayer = true,
            statusAmount = 1
        });
        c.Queue(new AStatus
        {
            status = Status.evade,
            targetPlayer = true,
            statusAmount = 2
        });
        c.Queue(new AAddCard
        {
            card = new BigShield(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new Overpower
            {
                upgrade = Upgrade.A
            },
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new Ace(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new BasicShieldColorless(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
        c.Queue(new AAddCard
        {
            card = new Barrage(),
            destination = CardDestination.Hand,
            amount = 1,
            timer = 0.0
        });
    }

    /// <summary>
    /// Hull 8 of 30 with no base shield. All 12 parts are cannons, each with a skin suffix from
    /// NextRandInt() % 4, a coin-flip flip and a vertical offset from NextRandInt() % 5. The look
    /// changes from build to build, while every index remains a cannon.
    /// </summary>
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "crystal"
        };
        return new Ship
        {
            x = 4,
            hull = 8,
            hullMax = 30,
            shieldMaxBase = 0,
            chassisUnder = "chassis_crystal",
            ai = this,
            parts = Enumerable.Range(0, 12).Select(delegate (int i)
            {
                return new Part
                {
                    type = PType.cannon,
                    skin = "crystal_" + Mutil.NextRandInt() % 4,
                    flip = (Mutil.NextRand() < 0.5),
                    offset = new Vec(0.0, Mutil.NextRandInt() % 5)
                };
            }).ToList()
        };
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // Runs before the option is built, so on the 5th, 10th and 15th decision moveBoost reaches
        // 1, 2 and 3, and that same decision already uses the new value.
        moveCounter++;
        if (moveCounter == 5)
        {
            moveCounter = 0;
            moveBoost++;
        }

        Func<EnemyDecision>[] opt = new Func<EnemyDecision>[1]
        {
            delegate
            {
                // One counter per part, all starting at 0.
                List<int> damageByPart = new List<int>();
                foreach (Part part in ownShip.parts)
                {
                    damageByPart.Add(0);
                }

                // Spreads aiCounter shots over random part indices via NextRandInt() %
                // parts.Count. A part can take several shots. The first decision spreads 12 shots
                // over 12 parts.
                for (int shot = 0; shot < aiCounter; shot++)
                {
                    damageByPart[Mutil.NextRandInt() % ownShip.parts.Count]++;
                }

                List<Intent> intents = new List<Intent>();
                // Only parts that received at least one shot yield an intent. Each is a fast
                // attack whose damage equals its shot count, so the total damage equals aiCounter.
                for (int partIdx = 0; partIdx < ownShip.parts.Count; partIdx++)
                {
                    if (damageByPart[partIdx] != 0)
                    {
                        intents.Add(new IntentAttack
                        {
                            damage = damageByPart[partIdx],
                            fromX = partIdx,
                            fast = true
                        });
                    }
                }

                // dir stays 0 while the two ships' spans overlap. The two tests below cannot both
                // hold, because the own ship's right edge is never left of its own x.
                int dir = 0;

                // If the own left edge is past the player's last cell, the move is left by 1 +
                // moveBoost.
                if (ownShip.x > s.ship.x + s.ship.parts.Count - 1)
                {
                    dir = -1;
                    dir -= moveBoost;
                }

                // For example, own x 4 with 12 parts spans 4 to 15. A player at x 18 gives 15 <
                // 18, so dir becomes 1 + moveBoost.
                if (ownShip.x + ownShip.parts.Count - 1 < s.ship.x)
                {
                    dir = 1;
                    dir += moveBoost;
                }

                return new EnemyDecision
                {
                    actions = AIHelpers.Move(dir),
                    intents = intents
                };
            }
        };
        // The post-increment means the next decision fires one more shot than this one.
        return AI.MoveSet(aiCounter++, opt);
    }
}
