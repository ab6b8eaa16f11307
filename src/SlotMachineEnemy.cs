/*
 * Slot-machine enemy whose home zone is MapLawless. Its ship has 1 hull and six special-typed
 * parts. It gets 99 perfectShield at combat start. On its first decision it aims and spawns three
 * SevenDrones from parts 1 to 3, all with targetPlayer false. Every later decision fires missiles
 * from parts 1 to 3, and the middle one becomes corrode from turn 2 on.
 */
using System.Collections.Generic;

[AIMeta(
    homeZone = typeof(MapLawless)
)]
public class SlotMachineEnemy : AI
{
    /// <summary>
    /// Counts decisions. It is incremented before the check below, so the first call sees 1.
    /// </summary>
    public int aiCounter;
    public override string Name()
    {
        return "Chance Time!";
    }
    
    public override Ship BuildShipForSelf(State s)
    {
        character = new Character
        {
            type = "soggins"
        };
        // One hull point, shielded by the 99 perfectShield added in OnCombatStart.
        return new Ship
        {
            x = 8,
            hull = 1,
            hullMax = 1,
            shieldMaxBase = 0,
            ai = this,
            chassisUnder = "none",
            chassisOver = "chassis_slotmachine",
            parts = new List<Part>
            {
                new Part
                {
                    type = PType.special,
                    skin = "wing_slotmachine"
                },
                new Part
                {
                    type = PType.special,
                    skin = "missiles_slotmachine"
                },
                new Part
                {
                    type = PType.special,
                    skin = "missiles_slotmachine"
                },
                new Part
                {
                    type = PType.special,
                    skin = "missiles_slotmachine"
                },
                new Part
                {
                    type = PType.special,
                    skin = "wing_slotmachine",
                    flip = true
                },
                new Part
                {
                    type = PType.special,
                    skin = "wing_slotmachine2",
                    flip = true
                }
            }
        };
    }

    public override void OnCombatStart(State s, Combat c)
    {
        c.bg = new BGDesert
        {
            direction = 0.0
        };
        // Added with QueueImmediate rather than Queue.
        c.QueueImmediate(
            new AStatus
            {
                status = Status.perfectShield,
                statusAmount = 99,
                targetPlayer = false
            }
        );
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        aiCounter++;
        if (aiCounter == 1)
        {
            return MoveSet(
                s.rngAi,
                () => new EnemyDecision
                {
                    actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 99, false, null, false, true),
                    intents = new List<Intent>
                    {
                        new IntentSpawn
                        {
                            // Parts 1 to 3 are the three missiles_slotmachine parts. The drones
                            // carry targetPlayer false.
                            fromX = 1,
                            thing = new SevenDrone
                            {
                                targetPlayer = false
                            }
                        },
                        new IntentSpawn
                        {
                            fromX = 2,
                            thing = new SevenDrone
                            {
                                targetPlayer = false
                            }
                        },
                        new IntentSpawn
                        {
                            fromX = 3,
                            thing = new SevenDrone
                            {
                                targetPlayer = false
                            }
                        }
                    }
                }
            );
        }
        // Both branches give MoveSet a single option along with s.rngAi.
        return MoveSet(s.rngAi, () =>
            new EnemyDecision
            {
                intents = new List<Intent>
                {
                    new IntentMissile
                    {
                        fromX = 1
                    },
                    new IntentMissile
                    {
                        fromX = 2,
                        missileType = ((c.turn < 2) ? MissileType.normal : MissileType.corrode)
                    },
                    new IntentMissile
                    {
                        fromX = 3
                    }
                }
            }
        );
    }
}
