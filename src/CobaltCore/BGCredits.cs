/*
 * Draws the credits backdrop back to front: layered outro sprites, diagonally drifting stars, a
 * faint sprite, three colored glows and a full letterbox, with each draw covering the ones before
 * it.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using static System.Net.WebRequestMethods;

namespace CobaltCore;

public class BGCredits : BG
{
    private static Color singularityGlow2 = new Color("005eff");

    public override void Render(G g, double t, Vec offset)
    {
        var map = g.state.map;
        Draw.Sprite(Spr.bg_outro_bg);

        BGComponents.NormalStars(g, t, new Vec(t * -6, t * -6));

        // Starts at y 160 and rises one unit per unit of t, at only 0.01 alpha so it stays barely
        // visible.
        Draw.Sprite(Spr.bg_god, -40, 160 - t, false, false, 0, color: Colors.white.fadeAlpha(0.01));

        Draw.Sprite(Spr.bg_outro_fg);

        Glow.Draw(new Vec(400, 50), 1000, singularityGlow2.gain(0.4));
        Glow.Draw(new Vec(-50, 270), 800, new Color(0.0, 0.5, 1.0, 1.0).gain(0.5));
        Glow.Draw(new Vec(480, 0), 800, new Color(1.0, 0.0, 0.0, 1.0).gain(0.3));

        BGComponents.Letterbox(1.0);
    }
}
