/*
 * Plays the same frames once forward over 0.3 s with additive blending, while brightness gain
 * falls linearly from 2 to 0.
 */
using System.Collections.Generic;

public class ShieldPop : FX
{
	public static List<Spr> sprites = DB.GetSpriteListOrdered("effects_shieldHit_shieldHit_");

	public Vec pos;

	public override void Render(G g, Vec v)
	{
		double num = 0.3;
		if (!(age >= num))
		{
			double num2 = age / num;
			double g2 = 2.0 * (1.0 - age / num);
			int index = (int)(num2 * (double)sprites.Count);
			Draw.Sprite(sprites.GetClamped(index), v.x + pos.x, v.y + pos.y, flipX: false, flipY: false, 0.0, null, new Vec(0.5, 0.5), null, null, new Color(1.0, 1.0, 1.0, 1.0).gain(g2), BlendMode.Add);
		}
	}
}
