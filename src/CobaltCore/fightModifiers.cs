/*
 * Fight modifiers that shape a combat's environment. Each one supplies a name, an icon and a
 * tooltip, and optionally a background override, actions run once at combat start, and actions run
 * each environment turn. Field and wall modifiers act at start by writing straight into Combat
 * (stuff, leftWall, rightWall, wallDamage) and return no actions. The per-turn modifiers return
 * queued actions, usually a short ADelay followed by status or movement changes. The two field
 * modifiers draw from s.rngAi, and MOneWall draws from s.rngActions.
 */
using System.Collections.Generic;
using System;

namespace CobaltCore
{
    public class MAsteroidField : FightModifier
    {
        /// <summary>
        /// Chance, per midrow position, that an asteroid is placed there at combat start.
        /// </summary>
        public double asteroidFillChance = 0.65;
        public override string Name() => "ASTEROID\nFIELD";

        public override Spr Icon() => Spr.icons_env_asteroid;

        public override List<Tooltip> GetTooltips(State s, Combat c) => [
            new TTText(Loc.T("env.MAsteroidField.desc", "You are fighting in an asteroid field.")),
        ];

        public override List<CardAction> GetCombatStartActions(State s, Combat c)
        {
            // Positions -30 through 59 are tried, 90 in all. An empty slot gets an asteroid when
            // the rngAi draw is below asteroidFillChance; an occupied slot keeps its object.
            for (int num = -30; num < 60; num++)
            {
                if (s.rngAi.Next() < asteroidFillChance && !c.stuff.ContainsKey(num))
                    c.stuff.Add(num, new Asteroid { x = num });
            }

            // Nothing is queued, because the asteroids are already in c.stuff.
            return [];
        }

        public override BG BGOverride() => new BGVanilla() { midgroundArt = MidgroundArt.Asteroids, showPlanets = false };
    }

    public class MBinaryStar : FightModifier
    {
        /// <summary>
        /// Read by Icon and GetTooltips, so both show the value from the latest environment turn.
        /// </summary>
        public bool isGood;

        public override string Name() => "BINARY\nSTAR";

        public override Spr Icon()
        {
            return isGood ? Spr.icons_env_binaryStar : Spr.icons_env_binaryStarBad;
        }

        public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
        {
            // The flag flips at the start of every environment turn, so it is true after the first
            // flip. The flare-up is told whether this is not turn 0, and it is skipped unless the
            // background is a BGBinaryStar.
            isGood = !isGood;
            (c.bg as BGBinaryStar)?.FlareUp(isGood, c.turn != 0);
            List<CardAction> result = [ new ADelay { timer = 0.8 } ];
            // An immediate +1 energy is added after the 0.8 second delay, on turn 0 only.
            if (c.turn == 0)
            {
                result.Add(new AEnergy
                {
                    changeAmount = 1,
                    timer = 0
                });
            }

            return result;
        }

        public override List<Tooltip> GetTooltips(State s, Combat c)
        {
            return [
                isGood ? new TTText(Loc.T("env.MBinaryStar.desc", "The local binary star is wreaking havoc on your ship's generator. <c=hull>Gain 1 more energy on odd turns, like this one.</c> <c=faint>Gain 1 less energy on even turns.</c>")) : new TTText(Loc.T("env.MBinaryStarBad.desc", "The local binary star is wreaking havoc on your ship's generator. <c=faint>Gain 1 more energy on odd turns.</c> <c=downside>Gain 1 less energy on even turns, like this one.</c>")),
            ];
        }

        public override BG BGOverride() => new BGBinaryStar();
    }

    public class MConveyor : FightModifier
    {
        /// <summary>
        /// Midrow shift per environment turn; a value of 0 or below picks the left-facing icon.
        /// </summary>
        public int dir = 2;
        public int locationOfLeftWall = 5;
        public int locationOfRightWall = 15;
        /// <summary>
        /// Wall damage written to the combat at start; a null value leaves wallDamage as it was.
        /// </summary>
        public int? sharp = 2;

        public override string Name() => "CONVEYOR\nLINE";

        public override Spr Icon()
        {
            return dir <= 0 ? Spr.icons_conveyor_left : Spr.icons_conveyor_right;
        }

        public override List<Tooltip> GetTooltips(State s, Combat c)
        {
            var list = new List<Tooltip>();
            list.Add(new TTText(Loc.T("env.MConveyor.desc", "You are in a factory of some kind. Before the start of your turn, <c=drone>midrow objects</c> <c=keyword>move right {0}</c>. The walls are sharp- watch out!", dir)));
            return list;
        }

        public override List<CardAction> GetCombatStartActions(State s, Combat c)
        {
            // With the defaults, the walls sit at positions 5 and 15.
            c.rightWall = locationOfRightWall;
            c.leftWall = locationOfLeftWall;
            if (sharp is { } damage)
            {
                c.wallDamage = damage;
            }

            return [];
        }

        public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
        {
            // Each environment turn queues a single ADroneMove by dir.
            return [new ADroneMove { dir = dir }];
        }

        public override BG BGOverride() => new BGConveyor();
    }

    public class MIonStorm : FightModifier
    {
        public override string Name() => "ION\nSTORM";

        public override Spr Icon() => Spr.icons_ionStorm;

        public override List<Tooltip> GetTooltips(State s, Combat c) => [
            new TTText(Loc.T("env.MIonStorm.desc", "The local nebula is sapping your shields. At the start of your turn, both you and the enemy lose two <c=status>SHIELD</c>.")),
        ];

        /// <summary>
        /// The flare plays only when the background is a BGSupernova, but the loss of two shield is
        /// queued for both ships either way.
        /// </summary>
        public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
        {
            (c.bg as BGSupernova)?.FlareUp();
            return [
                new ADelay { timer = 0.8 },
                new AStatus { targetPlayer = true, status = Status.shield, statusAmount = -2 },
                new AStatus { targetPlayer = false, status = Status.shield, statusAmount = -2 },
            ];
        }

        public override BG BGOverride() => new BGSupernova();
    }

    public class MMinefield : FightModifier
    {
        /// <summary>
        /// Per-position mine chance, lower than the asteroid field's.
        /// </summary>
        public double mineFillChance = 0.2;

        public override string Name() => "MINE\nFIELD";

        public override Spr Icon() => Spr.icons_env_mines;

        public override List<Tooltip> GetTooltips(State s, Combat c) => [
            new TTText(Loc.T("env.MMinefield.desc", "You are fighting in a minefield. Watch out!")),
        ];

        public override List<CardAction> GetCombatStartActions(State s, Combat c)
        {
            // Same scan as MAsteroidField: positions -30 to 59 are tried, occupied ones are
            // skipped, and a SpaceMine is placed when the rngAi draw is below mineFillChance.
            for (int num = -30; num < 60; num++)
            {
                if (s.rngAi.Next() < mineFillChance && !c.stuff.ContainsKey(num))
                    c.stuff.Add(num, new SpaceMine { x = num });
            }

            return [];
        }

        public override BG BGOverride() => new BGMines();
    }

    public class MOneWall : FightModifier
    {
        /// <summary>
        /// Null means the side is chosen at combat start and then stored here.
        /// </summary>
        public bool? onTheRightSide;
        public int? sharp;
        public int? locationOfWall;

        public override string Name() => "WALLED";

        public override Spr Icon() => Spr.icons_env_wall;

        public override List<Tooltip> GetTooltips(State s, Combat c) => [
            new TTText(Loc.T("env.MOneWall.desc", "Something is completely walling movement off on one side.")),
        ];

        public override List<CardAction> GetCombatStartActions(State s, Combat c)
        {
            // A draw below 0.5 from rngActions picks the right side. Because the result is saved,
            // a later call keeps the same side without drawing again.
            if (onTheRightSide is null)
                onTheRightSide = s.rngActions.Next() < 0.5;
            if (onTheRightSide == true)
            {
                // Only one wall is set and the other side is not touched. The default positions
                // are 16 on the right and 3 on the left.
                c.rightWall = locationOfWall ?? 16;
            }
            else
            {
                c.leftWall = locationOfWall ?? 3;
            }

            // With sharp null, wallDamage is left unchanged.
            if (sharp is { } damage)
            {
                c.wallDamage = damage;
            }

            return [];
        }
    }

    public class MSolarFlare : FightModifier
    {
        public override string Name() => "SOLAR\nFLARE";

        public override Spr Icon() => Spr.icons_solar_flare;

        public override List<Tooltip> GetTooltips(State s, Combat c) => [
            new TTText(Loc.T("env.MSolarFlare.desc", "Due to intense astronomical activity nearby, you and the enemy ship both <c=downside>gain 1 HEAT</c> before the start of your turn.")),
        ];

        /// <summary>
        /// Same shape as MIonStorm: a flare only for a BGSupernova, a 0.8 second delay, then one
        /// heat to each ship.
        /// </summary>
        public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c)
        {
            (c.bg as BGSupernova)?.FlareUp();
            return [
                new ADelay { timer = 0.8 },
                new AStatus
                {
                    status = Status.heat,
                    statusAmount = 1,
                    targetPlayer = true
                },
                new AStatus
                {
                    status = Status.heat,
                    statusAmount = 1,
                    targetPlayer = false
                },
            ];
        }

        public override BG BGOverride() => new BGSupernova();
    }

    public class MSolarWind : FightModifier
    {
        /// <summary>
        /// Its sign picks the icon and the tooltip's direction word, and the tooltip shows its
        /// magnitude as the amount.
        /// </summary>
        public int dir = 1;

        public override string Name() => "SOLAR\nWIND";

        public override Spr Icon()
        {
            return dir <= 0 ? Spr.icons_solarwind_left : Spr.icons_solarwind_right;
        }

        public override List<CardAction> GetEnvironmentTurnActions(State s, Combat c) =>
        [
            new ADroneMove { dir = dir },
        ];

        public override BG BGOverride() => new BGUnderwater();

        public override List<Tooltip> GetTooltips(State s, Combat c)
        {
            // For dir = -2, {0} gets the left word and {1} gets a bold 2; dir 0 also gives the
            // left word.
            return [
                new TTText(Loc.T("env.MSolarWind.desc", "A thin plasma stream is pulling small objects in its wake. Before the start of your turn, <c=drone>midrow objects</c> <c=keyword>move {0} {1}</c>.", dir > 0 ? Loc.T("env.MSolarWind.desc.right", "right") : Loc.T("env.MSolarWind.desc.left", "left"), $"<c=boldPink>{Math.Abs(dir)}</c>")), 
            ];
        }
    }

    public class MSports : FightModifier
    {
        public override string Name() => "SPORTS\nARENA";

        public override Spr Icon() => Spr.icons_sports;

        /// <summary>
        /// Gives the player one ace status at combat start and adds nothing per turn.
        /// </summary>
        public override List<CardAction> GetCombatStartActions(State s, Combat c) =>
        [
            new AStatus { status = Status.ace, statusAmount = 1, targetPlayer = true },
        ];

        public override BG BGOverride() => new BGVanilla
        {
            midgroundArt = MidgroundArt.SpaceStation
        };

        public override List<Tooltip> GetTooltips(State s, Combat c)
        {
            var dir = Loc.T("mSports.left", "left");
            return [
                new TTText(Loc.T("env.MSports.desc", "Sports! Score a goal on the {0} to win! The excitement of sports lets you start the fight with {1} <c=status>ACE</c>.", Loc.T("mSports.right", "right"), "1")),
            ];
        }
    }

    public class MStoneGuyWalls : FightModifier
    {
        public int locationOfRightWall = 16;
        public int locationOfLeftWall = 5;

        public int? sharp;

        public override string Name() => "WALLED";

        public override Spr Icon() => Spr.icons_env_wall;

        public override List<Tooltip> GetTooltips(State s, Combat c) => [
            new TTText(Loc.T("env.MStoneGuyWalls.desc", "You are walled in.")),
        ];

        public override List<CardAction> GetCombatStartActions(State s, Combat c)
        {
            // The walls go at 5 and 16 by default. A null sharp returns before wallDamage is
            // touched; otherwise sharp is written as is.
            c.rightWall = locationOfRightWall;
            c.leftWall = locationOfLeftWall;

            if (sharp == null) return [];
            c.wallDamage = sharp;

            return [];
        }

        public override BG BGOverride() => new BGStoneGuy { direction = 0 };
    }

    public class MWalls : FightModifier
    {
        public int locationOfRightWall = 17;
        public int locationOfLeftWall = 3;

        public int? sharp;

        public override string Name() => "WALLED";

        public override Spr Icon() => Spr.icons_env_wall;

        public override List<Tooltip> GetTooltips(State s, Combat c) => [
            new TTText(Loc.T("env.MWalls.desc", "You are walled in.")),
        ];

        public override List<CardAction> GetCombatStartActions(State s, Combat c)
        {
            // Same as MStoneGuyWalls, but with defaults 3 and 17 and no background override.
            c.rightWall = locationOfRightWall;
            c.leftWall = locationOfLeftWall;

            if (sharp == null) return [];
            c.wallDamage = sharp;

            return [];
        }
    }
}
