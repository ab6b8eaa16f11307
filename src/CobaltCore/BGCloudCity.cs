/*
 * Builds a background tinted by the current map's primary color, read from g.state.map on every
 * call. The fill, the stars and a screen-blended nebula layer come first. A second screen-blended
 * fill then brightens everything drawn so far, before the girder and rock layer and the map's glow
 * are added.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace CobaltCore;

public class BGCloudCity : BG
{
    private static List<Spr> nebula = new List<Spr>() {
        Spr.bg_nebula_gnat,
        };
    /// <summary>
    /// The station sprite is listed three times, so it takes 3 of the 11 entries in this pool.
    /// </summary>
    private static List<Spr> girders = new List<Spr>() {
        Spr.bg_weird_space_station,Spr.bg_weird_space_station,Spr.bg_weird_space_station,
        Spr.bg_station_ring,
        Spr.bg_jaggedrocks_1, Spr.bg_jaggedrocks_2, Spr.bg_jaggedrocks_3, Spr.bg_jaggedrocks_4, Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7
        };
    public override void Render(G g, double t, Vec offset)
    {
        var color = g.state.map.GetPrimaryColor();
        Draw.Fill(color);
        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2.0, G.screenSize, offset * 4.0 / 8.0);
        Voronois.ScatterVoronoi(g, nebula, Vec.One * 1024, 0, G.screenSize, G.screenSize / 2.0, offset * 4.0 / 8.0, new Vec(0.5, 0.5), null, BlendMode.Screen, color, false, false, false);

        Draw.Fill(color.gain(0.2), BlendMode.Screen);

        Voronois.ScatterVoronoi(g, girders, Vec.One * 220, 1, G.screenSize, G.screenSize / 2.0, offset * 6.0 / 8.0, new Vec(0.5, 0.5), null, null, color.gain(0.50), false, false, true, true);
        BGComponents.RegularGlowMono(g, offset, g.state.map.GetVanillaGlowColor());
    }
}
