/*
 * Draws a centered, color-tinted glow sprite with screen blending, skipped in GIF mode or while F1
 * is held in debug builds.
 */
using Microsoft.Xna.Framework.Input;

public static class Glow
{
	public static void Draw(Vec p, double width, Color color)
	{
		Draw(p, new Vec(width, width), color);
	}

	public static void Draw(Vec p, Vec size, Color color)
	{
		if (FeatureFlags.Debug && Input.GetKeyHeld(Keys.F1))
		{
			return;
		}
		if (FeatureFlags.GifMode)
		{
			return;
		}
		// The scale is size / 512, so a size of (512, 512) draws at scale 1.
		CobaltCore.Draw.Sprite(Spr.effects_glow_512_gain15, p.x, p.y, flipX: false, flipY: false, 0.0, null, new Vec(0.5, 0.5), size / 512.0, null, color, BlendMode.Screen);
	}
}
