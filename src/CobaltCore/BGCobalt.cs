/*
 * Defines two black-filled backgrounds that share a jagged-rock sprite pool. The aftermath version
 * draws only stars, with their vertical motion damped. The fight version stacks nebula, stars,
 * lightning and two rock layers. It puts a steady glow between the two rock layers and a second
 * glow that shifts with time on top.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace CobaltCore;

public class BGCobaltAftermath : BG
{
    private static List<Spr> stuff = new List<Spr>() { Spr.bg_jaggedrocks_1, Spr.bg_jaggedrocks_2, Spr.bg_jaggedrocks_3, Spr.bg_jaggedrocks_4, Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7
        };
    public override void Render(G g, double t, Vec offset)
    {
        Color vanillaColor = new Color("000000");
        Color vanillaGlow = new Color("000000");

        Color nebulaColor = new Color("222222").gain(0.25);
        // Damps vertical parallax before the star map reads it: an offset.y of 80 becomes 20, then
        // 10 after the 4/8 factor, while x keeps its full 4/8 share.
        offset.y *= 0.25;
        Draw.Fill(vanillaColor);

        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2.0, G.screenSize, offset * 4.0 / 8.0);
    }
}

public class BGCobaltFight : BG
{
    private static List<Spr> stuff = new List<Spr>() {
    Spr.bg_jaggedrocks_1, Spr.bg_jaggedrocks_2, Spr.bg_jaggedrocks_3, Spr.bg_jaggedrocks_4, Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7
        };
    public override void Render(G g, double t, Vec offset)
    {
        Color vanillaColor = new Color("000000");
        Color vanillaGlow = new Color("000000");

        Color nebulaColor = new Color("222222").gain(0.25);
        Draw.Fill(vanillaColor);

        Nebula.Render(g, Spr.bg_clouds_castle, new Vec(1024, 1024), offset * 4.0 / 8.0, nebulaColor);

        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2.0, G.screenSize, offset * 4.0 / 8.0);

        BGComponents.Lightning(g, offset * 4.0 / 8.0);
        Voronois.ScatterVoronoi(g, stuff, Vec.One * 200, 1.5, G.screenSize, G.screenSize / 2.0, offset * 6.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(vanillaColor, vanillaGlow, 0.1), true, false, true, false, false);

        BGComponents.RegularGlowMono(g, offset, new Color(0.0, 0.3, 1.0, 1.0).gain(0.3));


        Voronois.ScatterVoronoi(g, stuff, Vec.One * 150, 1.5, G.screenSize, G.screenSize / 2.0, offset * 7.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(vanillaColor, vanillaGlow, 1.0), true, false, true, false, false);
        // Adding t*48*8 to y moves this glow 384 units per unit of t, so at t = 2 it is shifted
        // 768 along y from the still glow.
        BGComponents.RegularGlowMono(g, offset + new Vec(0, t * 48 * 8), new Color(0.5, 0.0, 0.5).gain(0.2));
    }
}
