/*
 * Defines an enemy encounter that builds its own ship, reshapes the combat board when the fight
 * starts, and supplies the ship's attack intents each turn. BuildShipForSelf links the ship back
 * to this AI through ai, OnCombatStart narrows the board and places drones, and PickNextIntent
 * reads and advances aiCounter on every call.
 */
using System.Collections.Generic;

namespace Cobalt.Core;

[AIMeta(homeZone = typeof(MapThree), omitFromScreenshots = true)]
public class TunnelFightEvent : AI
{
    /// <summary>
    /// Turn counter handed to AI.MoveSet; PickNextIntent increments it after each read, so the
    /// first call passes 0, the next 1, and so on.
    /// </summary>
    public int aiCounter = 0;

    public override string Name()
    {
        return "Wall Test";
    }

    public override Ship BuildShipForSelf(State s)
    {
        character = new Character()
        {
            type = "scrap",
        };
        // The ten parts are mirrored around the two cockpits, and list position is the index that
        // the intents' fromX values refer to.
        return new Ship()
        {
            x = 5,
            hull = 8,
            hullMax = 8,
            shieldMaxBase = 4,
            ai = this,
            chassisUnder = "chassis_pirate_boss",
            parts = new List<Part>()
            {
                new Part() { type = PType.missiles, skin = "missiles_lawless" },
                new Part() { type = PType.missiles, skin = "missiles_lawless" },
                new Part() { type = PType.cannon, skin = "cannon_lawless", damageModifier = PDamMod.weak },
                new Part() { type = PType.empty , skin = "scaffolding" },
                new Part() { type = PType.cockpit, skin = "cockpit_lawlessGiant", damageModifier = PDamMod.armor },
                new Part() { type = PType.cockpit, skin = "cockpit_lawlessGiant", damageModifier = PDamMod.armor, flip = true },
                new Part() { type = PType.empty, skin = "scaffolding" },
                new Part() { type = PType.cannon, skin = "cannon_lawless", damageModifier = PDamMod.weak },
                new Part() { type = PType.missiles, skin = "missiles_lawless" },
                new Part() { type = PType.missiles, skin = "missiles_lawless" },
            }
        };
    }

    public override void OnCombatStart(State s, Combat c)
    {
        // Walls at 5 and 15 bound the playable columns; the drones at 8 and 11 sit inside that
        // range.
        c.leftWall = 5;
        c.rightWall = 15;
        // The key matches each drone's x, so a drone's map key and its x must be kept equal.
        c.stuff.Add(8, new IndestructibleDrone() { x = 8 });
        c.stuff.Add(11, new IndestructibleDrone() { x = 11 });
        c.bg = new BGVanilla()
        {
            midgroundArt = MidgroundArt.SpaceStation,
            renderNebula = false,
            showPlanets = false
        };
    }

    public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
    {
        // Post-increment passes the current count to MoveSet before raising it for the next turn.
        return AI.MoveSet(this.aiCounter++,
            () => new EnemyDecision()
            {
                intents = new List<Intent>()
                {
                    new IntentMissile()
                    {
                        // The fromX values 0, 1, 2, 7, 8 and 9 match the missile and cannon parts,
                        // so slots 3 to 6 (scaffolding and cockpits) fire nothing.
                        fromX = 0,
                        missileType = MissileType.heavy
                    },
                    new IntentMissile()
                    {
                        fromX = 1,
                        missileType = MissileType.normal
                    },
                    new IntentAttack()
                    {
                        fromX = 2,
                        damage = 1
                    },
                    new IntentAttack()
                    {
                        fromX = 7,
                        damage = 1
                    },
                    new IntentMissile()
                    {
                        fromX = 8,
                        missileType = MissileType.normal
                    },
                    new IntentMissile()
                    {
                        fromX = 9,
                        missileType = MissileType.heavy
                    }
                }
            }
        );
	}
}
