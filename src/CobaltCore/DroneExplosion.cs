/*
 * Plays a one-second additive sprite explosion at pos, with an orange screen flash and an orange
 * glow that fades out over the first 0.3 seconds.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace CobaltCore
{
    public class DroneExplosion : FX
    {
        public Vec pos;
        private double seed = Mutil.NextRand();
        public static List<Spr> sprites = DB.GetSpriteListOrdered("effects_droneExplosion_droneExplosion_");

        public override void Render(G g, Vec v)
        {
            if (age == 0)
            {
                g.state.flash = new Color(1, 0.5, 0.05).gain(0.2);
            }

            const double duration = 1;

            double glowAlpha = Mutil.RemapClamped(0, duration * 0.3, 1, 0, age);
            Glow.Draw(v + pos, 90 * glowAlpha, new Color(1, 0.5, 0.05, glowAlpha));
            if (age >= duration) return;
            var thing = sprites.GetClamped((int)(sprites.Count * age / duration));
            // The seed is drawn once per instance, so the flip and the rotation, a whole number of
            // quarter turns, stay fixed on every frame.
            Draw.Sprite(thing, v.x + pos.x, v.y + pos.y, flipX: seed > 0.5, rotation: Math.Floor(seed * 1000) * (Math.PI / 2), originRel: new Vec(0.5, 0.5), blend: BlendMode.Add, color: new Color(1, 1, 1, 1));
        }
    }
}
