/*
 * Renders a dark blue crystal field with floating fragments and, while showFriendInCrystal is
 * true, a bobbing, glitching figure wrapped in glows. DoPoof turns the figure off, sets a flash on
 * the state and adds a burst of particles at the figure's centre. Render draws those particles
 * last on every frame using g.dt. Each further DoPoof call adds another burst.
 */
using Microsoft.Xna.Framework.Graphics;
using System;

namespace CobaltCore;

public class BGCrystalizedFriend : BG
{
    /// <summary>
    /// Particles draw with Screen blending.
    /// </summary>
    private ParticleSystem poofs = new ParticleSystem { blend = BlendMode.Screen };
    public bool showFriendInCrystal = true;

    public override void Render(G g, double t, Vec offset)
    {
        Color backgroundCol = new Color("080844");
        offset = new Vec();
        Draw.Fill(backgroundCol);
        Voronois.RenderStarsMap(g, t, 12, G.screenSize / 2, G.screenSize, offset * 4 / 8);

        BGComponents.Crystals(g, offset, backgroundCol.gain(0.7));

        Draw.Sprite(Spr.bg_artemis_bits_1, 400, 100 + (Math.Sin(t * 1.0 + 3) * 2), false, false, 0, color: new Color(0.2, 0.7, 1, 1));
        Draw.Sprite(Spr.bg_artemis_bits_2, 370, 145 + (Math.Sin(t * 1.0 + 4) * 2), false, false, 0, color: new Color(0.2, 0.7, 1, 1));
        Draw.Sprite(Spr.bg_artemis_bits_3, 340, 110 + (Math.Sin(t * 1.0 + 5) * 2), false, false, 0, color: new Color(0.2, 0.7, 1, 1));

        if (showFriendInCrystal)
        {
            // The glows and glitch sprites share sin(t*2)*2, so they bob together by up to 2
            // units.
            Vec shadowPos = new Vec(390, 120 + (Math.Sin(t * 2) * 2));
            Glow.Draw(shadowPos, 200, new Color(0.0, 0.5, 1.0, 1.0).gain(0.5));

            Vec glowPos = new Vec(390, 130 + (Math.Sin(t * 2) * 2));
            Glow.Draw(glowPos, 50, new Color(0.0, 0.2, 1.0, 1.0).gain(1.0));

            // The two passes, green and magenta, feed t scaled by 10 and by 11 into an integer
            // argument, so their changes fall out of step.
            SpriteUtil.GlitchSpriteBounded(Spr.effects_splode, 381, 115 + (Math.Sin(t * 2) * 2), new Vec(17, 27), new Color(0.0, 1.0, 0, 1), (int)(t * 10), 1, 0.2, BlendMode.Screen, 10);
            SpriteUtil.GlitchSpriteBounded(Spr.effects_splode, 381, 115 + (Math.Sin(t * 2) * 2), new Vec(17, 27), new Color(1.0, 0.0, 1, 1), (int)(t * 11), 1, 0.2, BlendMode.Screen, 10);
        }

        this.poofs.Render(g.dt);
    }

    public void DoPoof(State s)
    {
        s.flash = new Color("080844");
        this.showFriendInCrystal = false;

        // Each of the 50 particles starts 10 units out from (390,130), the glow centre, along a
        // random direction. Its velocity is that direction times 100.
        for (var i = 0; i < 50; i++)
        {
            var dir = Mutil.RandVel();

            this.poofs.Add(new Particle
            {
                pos = new Vec(390, 130) + dir * 10,
                vel = dir * 100,
                dragCoef = 3,
                size = 2 + Mutil.NextRand() * 5,
                lifetime = 0.5 + Mutil.NextRand() * 0.5,
                color = new Color("33ccff"),
            });
        }
    }
}
