/*
 * Plays the shield-hit frames forward then back over 0.4 s, following sin(π·age/0.4), with
 * additive blending.
 */
using System.Collections.Generic;

public class ShieldHit : FX
{
	public static List<Spr> sprites = DB.GetSpriteListOrdered("effects_shieldHit_shieldHit_");

	public Vec pos;

	public override void Render(G g, Vec v)
	{
		double num = 0.4;
		if (!(age >= num))
		{
			double num2 = System.Math.Sin(System.Math.PI * age / num);
			// At the peak the index equals Count, which is why it goes through GetClamped.
			int index = (int)(num2 * (double)sprites.Count);
			Draw.Sprite(sprites.GetClamped(index), v.x + pos.x, v.y + pos.y, flipX: false, flipY: false, 0.0, null, new Vec(0.5, 0.5), null, null, new Color(1.0, 1.0, 1.0, 1.0).gain(1.0), BlendMode.Add);
		}
	}
}
