/*
 * timer accumulates frame time across Render calls. Below 0.75 the memory image glitches in with a
 * size of 480 times timer (240 at 0.5); until 1.25 it shows whole; after that only the frame is
 * drawn.
 */
using System;

namespace Cobalt.Core;

public class BGMemory : BG
{
	public double timer;

	public override void Render(G g, double t, Vec offset)
	{
		timer += g.dt;
		if (timer < 0.75)
		{
			Draw.Sprite(Spr.bg_memory_clear, 0, 0);
			SpriteUtil.GlitchSprite(Spr.bg_memory, 0, 0, 480 * timer, new Vec(480, 270), (int)Math.Round(g.state.time * 3), 1, Colors.white);
			Draw.Fill(new Color("3d25a1").fadeAlpha(0.3));
		}
		else if (timer < 1.25)
		{
			Draw.Sprite(Spr.bg_memory, 0, 0);
			Draw.Fill(new Color("3d25a1").fadeAlpha(0.3));
		}
		else
			Draw.Sprite(Spr.bg_memory_frame, 0, 0);
	}
}
