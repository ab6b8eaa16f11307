/*
 * Plays a one-second additive sprite explosion at pos, offset by the render position v, with a
 * grey screen flash and a glow that fades out. Each instance takes a fixed flip and a quarter-turn
 * rotation from its seed.
 */
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;

namespace CobaltCore
{
    public class AsteroidExplosion : FX
    {
        public Vec pos;
        private double seed = Mutil.NextRand();
        public static List<Spr> sprites = DB.GetSpriteListOrdered("effects_asteroidExplosion_asteroidExplosion_");

        public override void Render(G g, Vec v)
        {
            if (age == 0)
            {
                g.state.flash = new Color(0.5, 0.5, 0.5).gain(0.2);
            }

            const double duration = 1;

            // Glow alpha falls linearly from 1 at age 0 to 0 at age 0.3 and stays 0 after that; at
            // age 0.15 it is 0.5, which gives a glow radius of 45.
            double glowAlpha = Mutil.RemapClamped(0, duration * 0.3, 1, 0, age);
            Glow.Draw(v + pos, 90 * glowAlpha, new Color(0.5, 0.5, 0.5, glowAlpha));
            if (age >= duration) return;
            var thing = sprites.GetClamped((int)(sprites.Count * age / duration));
            Draw.Sprite(thing, v.x + pos.x, v.y + pos.y, flipX: seed > 0.5, rotation: Math.Floor(seed * 1000) * (Math.PI / 2), originRel: new Vec(0.5, 0.5), blend: BlendMode.Add, color: new Color(1, 1, 1, 1));
        }
    }
}
