/*
 * Draws a dark blue crystal nebula whose scene is switched by string actions from OnAction.
 * OnAction only sets the flags that Render reads; its "poof" action also plays a sound, sets the
 * state flash and spawns a burst of particles. Render fills the screen, draws stars at half
 * parallax and crystals at full offset, then the optional books group. The shared particle system
 * is drawn last, so particles from any earlier poof always appear above the books.
 */
using System;

namespace CobaltCore
{
    public class BGCrystalNebula : BG
    {
        /// <summary>
        /// Read by Render each call; toggled only by the "books_on" and "books_off" actions.
        /// </summary>
        public bool booksIsThere = false;
        private ParticleSystem poofs = new ParticleSystem { blend = BlendMode.Screen };
        /// <summary>
        /// Once set by the "stationary" action, no action in this class clears it, so the
        /// background stays fixed from then on.
        /// </summary>
        public bool stationary = false;

        public override void OnAction(State s, string action)
        {
            switch (action)
            {
                // Unknown action strings match no case and change nothing.
                case "books_on":
                    booksIsThere = true;
                    break;
                case "books_off":
                    booksIsThere = false;
                    break;
                case "stationary":
                    stationary = true;
                    break;
                case "poof":
                    Audio.Play("Story/BooksTeleport");
                    s.flash = new Color("080844");
                    // Each of the 50 particles starts 10 units out from (370, 135) along its
                    // random velocity direction and moves at 100 times that vector. That point
                    // sits next to the books glow at (370, 140), so the burst appears around the
                    // books.
                    for (int i = 0; i < 50; i++)
                    {
                        var vel = Mutil.RandVel();
                        poofs.Add(new Particle
                        {
                            pos = new Vec(370, 135) + vel * 10,
                            vel = vel * 100,
                            dragCoef = 3,
                            size = 2 + Mutil.NextRand() * 5,
                            lifetime = 0.5 + (Mutil.NextRand() * 0.5),
                            color = new Color("33ccff")
                        });
                    }
                    break;
            }
        }
        public override void Render(G g, double t, Vec offset)
        {
            Color col = new Color("080844");
            State s = g.state;
            // Zeroing the offset here keeps the stars and crystals from scrolling with the camera.
            if (stationary)
            {
                offset = new Vec(0, 0);
            }
            Draw.Fill(col);
            Voronois.RenderStarsMap(g, t, 12, (G.screenSize / 2), G.screenSize, offset * 4 / 8, false, true);

            BGComponents.Crystals(g, offset, col.gain(0.7));

            // Each sprite bobs vertically on a sine of t * 2, with phase shifts so the pieces do
            // not move in step.
            if (booksIsThere)
            {
                // BACKGROUND CRYSTALS
                Draw.Sprite(Spr.parts_empty_crystal_3, 340, 100 + Math.Sin(t * 2 + 3) * 2);
                Draw.Sprite(Spr.bg_books_crystal_seat, 350, 130 + Math.Sin(t * 2) * 2);
                Draw.Sprite(Spr.parts_empty_crystal_1, 400, 100 + Math.Sin(t * 2) + 4);
                Draw.Sprite(Spr.parts_empty_crystal_2, 380, 120 + Math.Sin(t * 2 + 1) * 2);

                // BOOKS
                Glow.Draw(new Vec(370, 140), 200, col.gain(2));
                Draw.Sprite(Spr.fullchars_books, 350, 100 + Math.Sin(t * 2) * 2, true);
            }
            
            // Particles advance by the frame delta here, so without this call a poof would never
            // appear or expire.
            poofs.Render(g.dt);
        }
    }
}
