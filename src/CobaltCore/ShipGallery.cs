/*
 * A route that shows every starter ship and most enemy ships in a scrollable grid with no cockpit.
 * The ship list is static, so it is built on the first Render and then shared by every gallery
 * instance. Each frame lays the ships out left to right at 16 px per part, wrapping rows past 440
 * px. Hovering a ship shows its AI or ship name as a tooltip.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;

namespace CobaltCore;

public class ShipGallery : Route
{
    static public List<Ship> ships;

    /// <summary>
    /// Enemy types listed here are skipped when the gallery list is built.
    /// </summary>
    static HashSet<Type> dontShow = new() 
        { typeof(FootballFoe), 
            typeof(TestWall), 
            typeof(TunnelFightEvent), 
            typeof(TestAsteroids), 
            typeof(FakeCombatForCardRewards),
            typeof(TestMissileVariety),
            typeof(TestEmptySpaceGuy),
            typeof(ForestBandit)};
    
    public double scroll;
    public double scrollTarget;

    public override bool GetShowCockpit()
    {
        return false;
    }

    public override void Render(G g)
    {
        if (ships == null)
        {
            ships = new();
            ships.AddRange(StarterShip.ships.Values.Select((starter) => Mutil.DeepCopy(starter.ship)));
            foreach(Type enemy_type in DB.enemies.Values)
            {
                if (!dontShow.Contains(enemy_type))
                {
                    // Each enemy type is created through its parameterless constructor and builds
                    // its ship from the current state. The AI is kept on the ship so the tooltip
                    // can use its Name.
                    AI ai = (AI)Activator.CreateInstance(enemy_type);
                    Ship s = ai.BuildShipForSelf(g.state);
                    s.ai = ai;
                    ships.Add(s);
                }
            }
            // Sorted smallest ship first by part count.
            ships = ships.OrderBy((s) => s.parts.Count).ToList();
        }
        
        int line_x = 0;
        int line_y = 0;
        int gap = 90;
        
        ScrollUtils.ReadScrollInputAndUpdate(g.dt, 2000, ref scroll, ref scrollTarget);
        
        // Everything below is drawn inside this box, so it moves with scroll; the matching Pop
        // comes after the loop.
        g.Push(rect: new Rect(0, (int)scroll));
        // Holding F3 fills the background with near-black.
        Draw.Fill(Input.GetKeyHeld(Keys.F3) ? new Color(0, 0.01, 0.01, 1) : new Color(0, 0, 0, 0));
            
        {
            int i = 0;
            foreach(Ship s in ships)
            {
                int ship_width = s.parts.Count * 16;
                // Example: with line_x at 400, a 5-part ship (80 px) would reach 480, so it starts
                // a new row 90 px lower. A ship wider than 440 at the start of a row is still
                // placed there.
                if(line_x + ship_width > 440)
                {
                    line_x = 0;
                    line_y += gap;
                }
                
                // The running index gives each preview a distinct key.
                Box b = g.Push(new UIKey(UK.shipPreview, i++), rect: new Rect(line_x + 20, line_y + 20, ship_width, 60));
                Vec v = b.rect.xy;
                if(b.IsHover())
                {
                    // The tooltip is anchored at the ship's right edge, halfway down its area.
                    g.tooltips.Add(v + new Vec(s.parts.Count * 16, 30), new TTText(s.ai?.Name() ?? s.GetName()));
                }
                s.DrawShip(g, v.round() + new Vec(0, 30));
                line_x += ship_width + 32;

                g.Pop();
            }
            g.Pop();
        }
    }
}
