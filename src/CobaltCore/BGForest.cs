/*
 * Draws a forest of scattered trees over a green fill, with drifting cloud shadows and a blue
 * glow.
 */
using System.Collections.Generic;

namespace CobaltCore
{
    public class BGForest : BG
    {
        private static List<Spr> forest = new List<Spr>
        {
            Spr.bg_forest_tree,
        };

        public override void Render(G g, double t, Vec offset)
        {
            MapBase map = g.state.map;
            // Doubling the vertical offset before any layer uses it makes vertical camera movement
            // scroll the trees and clouds twice as far.
            offset.y *= 2;
            Color col = new Color("344832");
            Draw.Fill(col);

            // The scatter area is twice the screen size.
            Voronois.ScatterVoronoi(g, forest, Vec.One * 48, 0.5, G.screenSize * 2, G.screenSize / 2, offset * 6 / 8, new Vec(0.5, 0.5), null, null, null, false, false, true); 
            
            // The clouds move down by 24 per unit of t on top of the tree parallax.
            Nebula.Render(g, Spr.effects_clouds, new Vec(1024, 512), offset * 6 / 8 + new Vec(0, t * 24) + new Vec(0, 16), new Color(1, 1, 1, 0.125), BlendMode.Normal);

            BGComponents.RegularGlowMono(g, offset, new Color(0, 0, 1, 1).gain(0.4));
        }
    }
}
