/*
 * Draws the finale background as a continuous vertical scroll, with colors cycling through a
 * looping gradient. Render advances yDistance on each call and uses it as the vertical offset. Far
 * layers add the state time again, so the ship silhouettes outpace the rocks. If the current route
 * is a Combat whose other ship's AI is a FinaleFrienemy, camera noise and a glow show its spawn
 * animation and final phase.
 */
using System.Collections.Generic;

namespace CobaltCore
{
    public class BGFinaleFrienemy : BG
    {
        /// <summary>
        /// Grows by 48 times the frame delta on each Render and replaces the camera's vertical
        /// offset.
        /// </summary>
        public double yDistance = 0;

        private static List<Spr> stuff = new List<Spr>
        {
            Spr.bg_jaggedrocks_1,
            Spr.bg_jaggedrocks_2,
            Spr.bg_jaggedrocks_3,
            Spr.bg_jaggedrocks_4,
            Spr.bg_jaggedrocks_5,
            Spr.bg_jaggedrocks_6,
            Spr.bg_jaggedrocks_7
        };

        private static List<Spr> bigShips= new List<Spr>
        {
            Spr.bg_finaleShips_finale_ship_big_1,
        };

        private static List<Spr> smallShips = new List<Spr>
        {
            Spr.bg_finaleShips_finale_ship_small_1
        };
        
        private static List<Spr> tinyShips = new List<Spr>
        {
            Spr.bg_finaleShips_finale_ship_tiny_1,
        };

        /// <summary>
        /// The first and last entries are the same color, so the cycle wraps back to its starting
        /// color.
        /// </summary>
        private static List<Color> gradient = new List<Color>
        {
            new Color(1, 0, 0.5, 1),
            new Color(0, 0.5, 1, 1),
            new Color(0.5, 0, 1, 1),
            new Color(1, 0, 0.5, 1),
        };

        public override void Render(G g, double t, Vec offset)
        {
            State s = g.state;

            // Mod(t * 0.1, 1) repeats every 10 units of t; the clouds use a phase 0.3 ahead, which
            // is 3 units of t later in the cycle.
            Color fullColor = Color.Gradient(gradient, Mutil.Mod(t * 0.1, 1));
            Color col = fullColor.gain(0.5);
            Color clouds = Color.Gradient(gradient, Mutil.Mod(t * 0.1 + 0.3, 1));
            yDistance += g.dt * 48;

            offset.y = yDistance;

            Draw.Fill(col.gain(0));

            Nebula.Render(g, Spr.bg_clouds_castle, new Vec(1024, 1024), offset * 4 / 8, clouds.gain(0.1), null);
            Voronois.RenderStarsMap(g, t, 12, (G.screenSize / 2), G.screenSize, offset * 4 / 8, false);
            BGComponents.Lightning(g, offset * 4 / 8, clouds.normalize());

            // Adding time * 48 again roughly doubles the vertical scroll for the ship layers built
            // from farOffset.
            Vec farOffset = offset + new Vec(0, g.state.time * 48);

            // Rocks and ships are tinted black to draw as silhouettes, with deeper layers using
            // smaller fractions of the offset.
            Voronois.ScatterVoronoi(g, stuff, Vec.One * 200, 1.5, G.screenSize, G.screenSize / 2, offset * 6 / 8, new Vec(0.5,0.5), null, null, Colors.black, true, false, true);
            Voronois.ScatterVoronoi(g, tinyShips, Vec.One * 50, 1.5, G.screenSize, G.screenSize / 2, farOffset * 5 / 8, new Vec(0.5, 0.5), null, null, Colors.black, false, false, true);
            Voronois.ScatterVoronoi(g, smallShips, Vec.One * 100, 1.5, G.screenSize, G.screenSize / 2, farOffset * 6 / 8, new Vec(0.5, 0.5), null, null, Colors.black, false, false, true);
            BGComponents.RegularGlowMono(g, offset, new Color(0, 0.3, 1, 1).gain(0.3));
            Voronois.ScatterVoronoi(g, bigShips, Vec.One * 400, 1, G.screenSize, G.screenSize / 2, farOffset * 7 / 8, new Vec(0.5, 0.5), null, null, Colors.black, false, false, true);

            //foreground
            FinaleFrienemy finaleFrienemy = (s.route as Combat)?.otherShip.ai as FinaleFrienemy;
            if (finaleFrienemy != null)
            {
                if (finaleFrienemy.spawnAnimation > 0)
                    BGVault.DrawDigitalCameraNoise(g, 1, new Color(0, 0.2, 1, 1).gain(0.5));
                if (finaleFrienemy.finalPhase)
                {
                    Glow.Draw(new Vec(240, 0), new Vec(2000, 400), new Color(0, 0.5, 1, 1).gain(0.8));
                    BGVault.DrawDigitalCameraNoise(g, 0.5, new Color(0, 0.5, 1, 1).gain(0.2));
                }
            }


            // The vertical term t * 48 * 8 makes this narrow glow scroll faster than any other
            // layer.
            BGComponents.RegularGlowMono(g, offset + new Vec(0, t * 48 * 8), col.gain(0.4), new Vec(0.2, 1));

            Glow.Draw(new Vec(G.screenSize.x / 2, G.screenSize.y), new Vec(1000, 300), new Color(0, 0.5, 1, 1).gain(0.6));
        }
    }
}
