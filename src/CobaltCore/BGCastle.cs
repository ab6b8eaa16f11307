/*
 * Paints a layered castle backdrop on every call: a solid fill, a tinted nebula and star map,
 * lightning, two scattered sprite layers and a glow. Each layer scales the incoming offset by its
 * own factor, so far layers at 4/8 drift less than near ones at 6/8 and 7/8. For an offset of 80,
 * those layers shift 40, 60 and 70, while the glow takes the full 80.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace CobaltCore;

public class BGCastle : BG
{
    private static List<Spr> stuff = new List<Spr>() {
    Spr.bg_castle_1, Spr.bg_castle_1, Spr.bg_castle_1,
    Spr.bg_castle_2, Spr.bg_castle_2, Spr.bg_castle_2,
    Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7,
        };
    public override void Render(G g, double t, Vec offset)
    {
        Color vanillaColor = new Color("26396a");
        Color vanillaGlow = new Color("0f182f");

        Color nebulaColor = new Color("3e5592").gain(0.25);
        Draw.Fill(vanillaColor);

        Nebula.Render(g, Spr.bg_clouds_castle, new Vec(1024, 1024), offset * 4.0 / 8.0, nebulaColor);

        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2.0, G.screenSize, offset * 4.0 / 8.0);
        BGComponents.Lightning(g, offset * 4.0 / 8.0);
        Voronois.ScatterVoronoi(g, stuff, Vec.One * 200, 1.5, G.screenSize, G.screenSize / 2.0, offset * 6.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(vanillaColor, vanillaGlow, 0.1));
        Voronois.ScatterVoronoi(g, stuff, Vec.One * 150, 1.5, G.screenSize, G.screenSize / 2.0, offset * 7.0 / 8.0, new Vec(0.5, 0.5), null, null, Color.Lerp(vanillaColor, vanillaGlow, 1.0));
        BGComponents.RegularGlowMono(g, offset, vanillaColor.gain(0.2));
    }
}
