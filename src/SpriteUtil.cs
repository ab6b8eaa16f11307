using System;
using Microsoft.Xna.Framework.Graphics;
using XColor = Microsoft.Xna.Framework.Color;

/// <summary>
/// Sprite drawing tricks built on Draw.Sprite: outlines, strip glitches and three-slice panels.
/// </summary>
public static class SpriteUtil
{
	/// <summary>
	/// A white ring one pixel wide around the opaque pixels of tex, on a texture 2 px wider and
	/// taller, so drawn 1 px up-left of the sprite it frames the sprite exactly. The inside stays
	/// clear, so it shows the same whether drawn under or over the sprite.
	/// </summary>
	public static Texture2D MakeOutline(Texture2D tex)
	{
		int w = tex.Width, h = tex.Height, ow = w + 2, oh = h + 2;
		var src = new XColor[w * h];
		tex.GetData(src);
		bool Solid(int x, int y) => x >= 0 && y >= 0 && x < w && y < h && src[y * w + x].A > 0;
		var dst = new XColor[ow * oh];
		for (int y = 0; y < oh; y++)
			for (int x = 0; x < ow; x++)
			{
				int sx = x - 1, sy = y - 1;
				if (!Solid(sx, sy) && (Solid(sx - 1, sy) || Solid(sx + 1, sy) || Solid(sx, sy - 1) || Solid(sx, sy + 1)))
					dst[y * ow + x] = XColor.White;
			}
		var outline = new Texture2D(tex.GraphicsDevice, ow, oh);
		outline.SetData(dst);
		return outline;
	}

	/// <summary>
	/// Draws the size-box of spr cut into horizontal strips of random height (up to an eighth of
	/// the box). Each strip shows with chance duty and slides sideways by up to maxShift px,
	/// wrapping inside the box. One seed always gives the same cut, so callers step the seed to
	/// animate; maxShift 0 draws the sprite whole.
	/// </summary>
	public static void GlitchSprite(Spr spr, int x, int y, double maxShift, Vec size, int seed, double duty, Color? color = null, BlendState? blend = null)
	{
		int w = (int)size.x, h = (int)size.y;
		for (int i = 0, sy = 0; sy < h; i++)
		{
			int sh = Math.Min(h - sy, 1 + (int)(Mutil.Rand(seed * 0.173 + i * 0.0711) * h / 8));
			if (Mutil.Rand(seed * 0.251 + i * 0.0917) < duty)
				Strip(spr, x, y + sy, w, sy, sh, (int)Math.Round((Mutil.Rand(seed * 0.137 + i * 0.0533) * 2 - 1) * maxShift), color, blend);
			sy += sh;
		}
	}

	/// <summary>
	/// Like GlitchSprite for a small sprite: the box is cut into slices strips of equal height, and
	/// each shown strip slides by up to jitter times the box width, wrapping inside the box.
	/// </summary>
	public static void GlitchSpriteBounded(Spr spr, double x, double y, Vec size, Color? color, int seed, double duty, double jitter, BlendState? blend = null, int slices = 10)
	{
		int w = (int)size.x, h = (int)size.y;
		int sh = Math.Max(1, (int)Math.Ceiling((double)h / slices));
		for (int i = 0; i * sh < h; i++)
			if (Mutil.Rand(seed * 0.251 + i * 0.0917) < duty)
				Strip(spr, x, y + i * sh, w, i * sh, Math.Min(sh, h - i * sh), (int)Math.Round((Mutil.Rand(seed * 0.137 + i * 0.0533) * 2 - 1) * jitter * w), color, blend);
	}

	/// <summary>
	/// Source columns dx..w land at the strip's left edge and columns 0..dx fill the right end.
	/// </summary>
	static void Strip(Spr spr, double x, double y, int w, int sy, int sh, int dx, Color? color, BlendState? blend)
	{
		dx = Mutil.Mod(dx, w);
		Draw.Sprite(spr, x, y, pixelRect: new Rect(dx, sy, w - dx, sh), color: color, blend: blend);
		if (dx > 0)
			Draw.Sprite(spr, x + w - dx, y, pixelRect: new Rect(0, sy, dx, sh), color: color, blend: blend);
	}

	/// <summary>
	/// Draws a panel sprite srcWidth wide at any width: the left and right end columns keep their
	/// size and only the columns between them stretch.
	/// </summary>
	public static void ThreeSlice(Spr spr, int x, int y, int width, int height, int srcWidth, int left, int right, Color color)
	{
		int mid = srcWidth - left - right;
		Draw.Sprite(spr, x, y, pixelRect: new Rect(0, 0, left, height), color: color);
		Draw.Sprite(spr, x + left, y, scale: new Vec(Math.Max(0, width - left - right) / (double)mid, 1), pixelRect: new Rect(left, 0, mid, height), color: color);
		Draw.Sprite(spr, x + width - right, y, pixelRect: new Rect(srcWidth - right, 0, right, height), color: color);
	}
}
