/*
 * Draws a cannon shot as a rectangle that flashes for 0.05 seconds. A screen-blended orange outer
 * band surrounds a white core, and both narrow as age grows.
 */
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore
{
    public class CannonBeam : FX {
        public static Color cannonBeam = new Color("ff8866");
        public static Color cannonBeamCore = new Color("ffffff");

        public Rect rect;

        public override void Render(G g, Vec v) {
            const double fadeTime = 0.05;
            if (age >= fadeTime) return;
            
            double ease = 1 - age / fadeTime;
            // At age 0 bigness is 2, so the outer rect is 6 wider than rect.w and the core is 4
            // wider; only the width changes, never the height.
            double bigness = 2 * ease;
            Draw.Rect(v.x + rect.x - (bigness + 1), v.y + rect.y, rect.w + 2 * (bigness + 1), rect.h, cannonBeam, blend: BlendMode.Screen);
            Draw.Rect(v.x + rect.x - bigness, v.y + rect.y, rect.w + bigness * 2, rect.h, cannonBeamCore);
        }
    }
}
