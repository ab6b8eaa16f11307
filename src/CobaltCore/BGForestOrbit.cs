/*
 * Draws a fixed forest-planet orbit scene: the offset is zeroed, and the stars are animated by the
 * map's age instead of t.
 */
namespace CobaltCore
{
    public class BGForestOrbit : BG
    {
        public override void Render(G g, double t, Vec offset)
        {
            MapBase map = g.state.map;
            offset = new Vec(0, 0);
            Color col = new Color("375977");

            Draw.Fill(col);

            BGComponents.RegularNebula(g, offset, col);
            BGComponents.NormalStars(g, map.age, offset);
            Draw.Sprite(Spr.bg_forest_orbit, 0, 0);

            BGComponents.RegularGlowMono(g, offset, new Color(1, 0, 0, 1).gain(0.4));
        }
    }
}
