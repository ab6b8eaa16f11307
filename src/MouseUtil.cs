/*
 * Draws software and gamepad cursors and keeps the hardware cursor matched to the game's pixel
 * scale. UpdateHardwareCursor picks a cursor sprite sized to the clamped scale, builds a
 * MouseCursor from it once and caches it by sprite. It skips the work while neither the scale nor
 * the cursor type has changed since the last applied call. DrawGamepadCursor places shadowed
 * reticle sprites around a box's reticle rectangle, or its plain rect when none is set.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input;

public static class MouseUtil
{
	/// <summary>
	/// Scale and cursor type of the last applied update; both are null until the first one.
	/// </summary>
	private static int? lastMouseRes;

	private static CursorType? lastCursor;

	/// <summary>
	/// Indexed directly by scale 1 to 8, so index 0 repeats the 1x sprite and the list holds nine
	/// entries.
	/// </summary>
	private static readonly List<Spr> cursorPointerSizes = new()
	{
		Spr.miscUI_cursor_1x,
		Spr.miscUI_cursor_1x,
		Spr.miscUI_cursor_2x,
		Spr.miscUI_cursor_3x,
		Spr.miscUI_cursor_4x,
		Spr.miscUI_cursor_5x,
		Spr.miscUI_cursor_6x,
		Spr.miscUI_cursor_7x,
		Spr.miscUI_cursor_8x
	};

	private static readonly List<Spr> cursorHandSizes = new()
	{
		Spr.miscUI_hand_1x,
		Spr.miscUI_hand_1x,
		Spr.miscUI_hand_2x,
		Spr.miscUI_hand_3x,
		Spr.miscUI_hand_4x,
		Spr.miscUI_hand_5x,
		Spr.miscUI_hand_6x,
		Spr.miscUI_hand_7x,
		Spr.miscUI_hand_8x
	};

	/// <summary>
	/// Each entry is built once per sprite; since each sprite belongs to one scale, the key also
	/// fixes the hotspot.
	/// </summary>
	private static Dictionary<Spr, MouseCursor> mouseCursorCache = new();

	public static void DrawCursor()
	{
		Draw.Sprite(Spr.miscUI_cursor, Math.Round(Input.mousePositionPixels.x), Math.Round(Input.mousePositionPixels.y));
	}

	public static void DrawGamepadCursor(Box b)
	{
		Rect rect = b.rectForReticle ?? b.rect;
		switch (b.reticleMode)
		{
		case ReticleMode.Quad:
			// Quad puts a reticle at each corner, turning each one a further -π/2 from the last.
			ReticleWithShadow(Spr.miscUI_reticle, new Vec(rect.x, rect.y), new Vec(1.0, 1.0), 0.0);
			ReticleWithShadow(Spr.miscUI_reticle, new Vec(rect.x, rect.y2), new Vec(1.0, 1.0), -Math.PI / 2.0);
			ReticleWithShadow(Spr.miscUI_reticle, new Vec(rect.x2, rect.y2), new Vec(1.0, 1.0), -Math.PI);
			ReticleWithShadow(Spr.miscUI_reticle, new Vec(rect.x2, rect.y), new Vec(1.0, 1.0), -Math.PI * 1.5);
			break;
		case ReticleMode.Bottom:
			// The (int) cast drops the fraction of the midpoint; the side reticle sits 2 px below
			// the rect.
			ReticleWithShadow(Spr.miscUI_reticle_side, new Vec((int)(rect.x + rect.x2) / 2, rect.y2 + 2.0), new Vec(0.5, 1.0), -Math.PI);
			break;
		case ReticleMode.Left:
			ReticleWithShadow(Spr.miscUI_reticle_side, new Vec(rect.x - 2.0, (int)(rect.y + rect.y2) / 2), new Vec(0.5, 1.0), -Math.PI / 2.0);
			break;
		}
	}

	private static void ReticleWithShadow(Spr spr, Vec v, Vec rotationOriginRelative, double rotation)
	{
		// The shadow is the same sprite drawn 1 px lower in half-transparent black, drawn before
		// the sprite itself.
		Draw.Sprite(spr, v.x, v.y + 1.0, false, false, rotation, null, rotationOriginRelative, null, null, Colors.black.fadeAlpha(0.5));
		Draw.Sprite(spr, v.x, v.y, false, false, rotation, null, rotationOriginRelative);
	}

	public static void UpdateHardwareCursor(CursorType? cursor)
	{
		if (MG.inst == null)
		{
			return;
		}
		int maxScale = 8;
		// PIX_SCALE is clamped to 1..8, so a scale of 10 becomes 8 and can index the size lists
		// directly.
		int scale = Mutil.Clamp(MG.inst.PIX_SCALE, 1, maxScale);
		if (cursorPointerSizes.Count < maxScale || cursorHandSizes.Count < maxScale)
		{
			throw new Exception("Hey! We're missing a cursor size!");
		}
		// The early return needs a cursor to be set, so a null cursor is reapplied on every call.
		if (lastMouseRes == scale && lastCursor.HasValue && lastCursor == cursor)
		{
			return;
		}
		// A null cursor hides the mouse and leaves no sprite to apply below.
		MG.inst.IsMouseVisible = cursor.HasValue;
		lastCursor = cursor;
		lastMouseRes = scale;
		Spr? spr = cursor switch
		{
			CursorType.Pointer => cursorPointerSizes[scale],
			CursorType.Hand => cursorHandSizes[scale],
			_ => null,
		};
		// Without the cursor's art the system cursor stays.
		if (spr is Spr sprite && SpriteLoader.Get(sprite) != null)
		{
			if (!mouseCursorCache.ContainsKey(sprite))
			{
				// The hotspot x is 4 × scale for the hand and 1 × scale for the pointer; y is
				// scale for both.
				mouseCursorCache.Add(sprite, MouseCursor.FromTexture2D(SpriteLoader.Get(sprite, false), (cursor == CursorType.Hand ? 4 : 1) * scale, scale));
			}
			Mouse.SetCursor(mouseCursorCache[sprite]);
		}
	}
}
