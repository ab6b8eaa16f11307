/*
 * Renders a scrolling conveyor scene: each Render call advances travelDistance by direction ×
 * g.dt, and the derived hall offset moves the conveyor strip while the greebles and walls follow
 * the ordinary offset. Layers go greebles, a half-transparent dark fill, a dim glow, the conveyor
 * strip, then the walls, and a faint red glow is drawn over the ships.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Symmetrical conveyor with greebles and tunnel walls on either side.
/// </summary>
public class BGConveyor : BG
{
    public double travelDistance = 0;
    public double direction = -1;
    private static List<Spr> greebs = new() { Spr.bg_greebles240 };
    private static List<Spr> tunnelWalls = new() { Spr.bg_sharpWalls_conveyor48 };
    private static List<Spr> conveyor = new() { Spr.bg_conveyor };

    public override bool GetDrawsOwnWalls()
    {
        // Reports true; Render draws the walls itself through BGComponents.DrawWalls.
        return true;
    }
    public override void Render(G g, double t, Vec offset)
    {
        // State advances on every call, so with direction −1 travelDistance falls by one per unit
        // of g.dt.
        travelDistance += this.direction * g.dt;
        // The resulting x is offset.x − 24 × travelDistance, so after 2 units of g.dt at direction
        // −1 it is offset.x + 48.
        Vec hallOffset = new Vec(travelDistance * 24 - offset.x, 0) * -8 / 8;
        Color col = new(0.10, 0.10, 0.10, 1);
        Color color = col.gain(0.75); // Base color for greebles and conveyor

        Voronois.ScatterVoronoi(
            g,
            greebs,
            Vec.One * 240,
            0,
            G.screenSize,
            G.screenSize / 2,
            offset: offset * 4 / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color,
            rotateRandom90deg: true,
            flipRandomX: true
            );

        Color c2 = new Color(0.05, 0.05, 0.1, 1);
        Draw.Fill(c2.fadeAlpha(0.5));

        // Nasty vertical fog on the sides
        BGComponents.RegularGlowMono(
            g,
            offset,
            new Color(1, 1, 1, 1).gain(0.1),
            scale: new Vec(0.5, 0.5));
        
        Voronois.ScatterVoronoi(
            g,
            conveyor,
            new Vec(16, 1000),
            0,
            G.screenSize,
            G.screenSize / 2,
            offset: hallOffset + new Vec(0, 79),
            spriteOriginRel: new Vec(0, 0),
            color: color.gain(4)
            );
        BGComponents.DrawWalls(g, tunnelWalls, 48, offset, 0);
    }
    public override void RenderOverShips(G g, double t, Vec offset)
    {
        Glow.Draw(new Vec(240, 0), new Vec(1000, 700), new Color(1, 0, 0, 1).gain(0.15));
    }
}
