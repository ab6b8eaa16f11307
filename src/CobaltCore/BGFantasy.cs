/*
 * Holds three backgrounds: two castle scenes and a plain one. BGWizard and BGFantasyBoss share a
 * castle-and-rock pool and the same layer order. That order is a fill, a nebula, stars, lightning,
 * two scattered layers at 6/8 and 7/8 of the offset, and a glow. The two scenes differ in colors
 * and layer sizes. BGFantasyBoss also reports that it draws its own walls and paints them last.
 * BGChosen only fills with the color that BGRunWin exposes.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace CobaltCore;

public class BGWizard : BG
{
    private static List<Spr> stuff = new List<Spr>() {
    Spr.bg_castle_1, Spr.bg_castle_1, Spr.bg_castle_1,
    Spr.bg_castle_2, Spr.bg_castle_2, Spr.bg_castle_2,
    Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7,
        };
    public override void Render(G g, double t, Vec offset)
    {
        Color vanillaColor = new Color("1d0e3d");
        Color vanillaGlow = new Color("180000");

        // Unlike the other castle scenes, both the base fill and the nebula tint use vanillaGlow,
        // while vanillaColor only feeds the final glow.
        Draw.Fill(vanillaGlow);

        Nebula.Render(g, Spr.bg_clouds_castle, new Vec(1024, 1024), offset * 4.0 / 8.0, vanillaGlow);

        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2.0, G.screenSize, offset * 4.0 / 8.0);
        BGComponents.Lightning(g, offset * 4.0 / 8.0);
        Voronois.ScatterVoronoi(g, stuff, Vec.One * 300, 1.5, G.screenSize, G.screenSize / 2.0, offset * 6.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(Colors.black, vanillaGlow, 1.0));
        // A lerp weight of 0.5 puts the nearer layer halfway between black and vanillaGlow, while
        // the farther layer's weight of 1.0 gives vanillaGlow itself.
        Voronois.ScatterVoronoi(g, stuff, Vec.One * 200, 1.5, G.screenSize, G.screenSize / 2.0, offset * 7.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(Colors.black, vanillaGlow, 0.5));
        BGComponents.RegularGlowMono(g, offset, vanillaColor.gain(0.2));
    }
}

public class BGFantasyBoss : BG
{
    private static List<Spr> stuff = new List<Spr>() {
    Spr.bg_castle_1, Spr.bg_castle_1, Spr.bg_castle_1,
    Spr.bg_castle_2, Spr.bg_castle_2, Spr.bg_castle_2,
    Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7,
        };
        private static List<Spr> tunnelWalls = new List<Spr>() {
            Spr.bg_tunnel_dragon_480
        };

    /// <summary>
    /// Returns true, which matches the DrawWalls call that closes Render.
    /// </summary>
    public override bool GetDrawsOwnWalls() => true;
    public override void Render(G g, double t, Vec offset)
    {
        Color vanillaColor = new Color("004444");
        Color vanillaGlow = new Color("002222");

        Color nebulaColor = new Color("222222").gain(0.25);
        Draw.Fill(vanillaColor);

        Nebula.Render(g, Spr.bg_clouds_castle, new Vec(1024, 1024), offset * 4.0 / 8.0, nebulaColor);

        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2.0, G.screenSize, offset * 4.0 / 8.0);
        BGComponents.Lightning(g, offset * 4.0 / 8.0);
        Voronois.ScatterVoronoi(g, stuff, Vec.One * 200, 1.5, G.screenSize, G.screenSize / 2.0, offset * 6.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(vanillaColor, vanillaGlow, 0.1));
        Voronois.ScatterVoronoi(g, stuff, Vec.One * 150, 1.5, G.screenSize, G.screenSize / 2.0, offset * 7.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(vanillaColor, vanillaGlow, 1.0));
        BGComponents.RegularGlowMono(g, offset, vanillaColor.gain(0.2));
        // The walls come after the glow, so nothing else in this Render draws over them.
        BGComponents.DrawWalls(g, tunnelWalls, 480, offset, 240);
    }
}
public class BGChosen : BG
{
    public override void Render(G g, double t, Vec offset)
    {
        Draw.Fill(BGRunWin.bgColor);
    }
}
