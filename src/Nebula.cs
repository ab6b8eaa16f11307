/*
 * Tiles a sprite across the whole screen, by default with screen blending, shifted by offset so
 * that changing offset scrolls the pattern. Render draws tiles at native size. RenderSmoothScaled
 * scales each tile, snaps positions to 1/32 and samples with LinearWrap. Both draw one extra row
 * and column, starting one tile before the wrapped offset, so that the tiles still cover the
 * screen as the pattern scrolls.
 */
using System;
using Microsoft.Xna.Framework.Graphics;

public static class Nebula
{
	public static void Render(G g, Spr sprite, Vec spriteSize, Vec offset, Color? color = null, BlendState blend = null)
	{
		Vec v = G.screenSize;
		double num = Math.Ceiling(v.x / spriteSize.x) + 1.0;
		double num2 = Math.Ceiling(v.y / spriteSize.y) + 1.0;
		for (int i = 0; (double)i < num; i++)
		{
			for (int j = 0; (double)j < num2; j++)
			{
				// Example: screen width 480, sprite width 200, offset.x 50 gives ceil(2.4)+1 = 4
				// columns at x = -150, 50, 250 and 450, which covers -150 to 650.
				double x = Mutil.Mod(offset.x, spriteSize.x) + spriteSize.x * (double)(i - 1);
				double y = Mutil.Mod(offset.y, spriteSize.y) + spriteSize.y * (double)(j - 1);
				Draw.Sprite(sprite, x, y, flipX: false, flipY: false, 0.0, null, null, null, null, color, blend ?? BlendMode.Screen);
			}
		}
	}

	public static void RenderSmoothScaled(G g, Spr sprite, Vec spriteSize, Vec scale, Vec offset, Color? color = null, BlendState blend = null)
	{
		Vec v = G.screenSize;
		double num = Math.Ceiling(v.x / spriteSize.x / scale.x) + 1.0;
		double num2 = Math.Ceiling(v.y / spriteSize.y / scale.y) + 1.0;
		for (int i = 0; (double)i < num; i++)
		{
			for (int j = 0; (double)j < num2; j++)
			{
				double num3 = Mutil.Mod(offset.x, scale.x * spriteSize.x) + scale.x * spriteSize.x * (double)(i - 1);
				double num4 = Mutil.Mod(offset.y, scale.y * spriteSize.y) + scale.y * spriteSize.y * (double)(j - 1);
				// Rounds down to a multiple of 1/32: 10.05 becomes 321/32 = 10.03125.
				num3 = Math.Floor(num3 * 32.0) / 32.0;
				num4 = Math.Floor(num4 * 32.0) / 32.0;
				Draw.Sprite(sprite, num3, num4, flipX: false, flipY: false, 0.0, null, null, scale, null, color, blend ?? BlendMode.Screen, SamplerState.LinearWrap);
			}
		}
	}
}
