/*
 * Fills with the map's primary colour, then draws a star map offset by 1152 per unit of t.
 */
using FSPRO;
using Microsoft.Xna.Framework;

namespace CobaltCore;

public class BGWarp : BG
{
    public override void Render(G g, double t,  Vec offset)
    {
        Draw.Fill(g.state.map.GetPrimaryColor());
        Voronois.RenderStarsMap(g, t, 20, G.screenSize / 2, G.screenSize, new Vec(0, 1152 * t));
    }
}
