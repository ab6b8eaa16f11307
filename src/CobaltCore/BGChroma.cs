/*
 * Fills the whole screen with one fixed solid color and nothing else.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;


namespace CobaltCore;

public class BGChroma : BG
{
    public override void Render(G g, double t, Vec offset)
    {
        Draw.Fill(new Color(0.0, 1.0, 0.0));
    }
}
