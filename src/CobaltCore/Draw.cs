/*
 * Wraps a MonoGame SpriteBatch so that the game draws through one deferred batch per frame.
 * StartAutoBatchFrame must open the batch before any draw call, and EndAutoBatchFrame closes it
 * afterwards. Every draw ends in the Texture2D overload of Sprite, which calls SetBlendMode; that
 * ends and restarts the batch whenever the blend or sampler state differs from the cached current
 * one. Rect, RectOutline, Fill and Line stretch one texel of the effects_px sprite. Text lays out
 * glyphs through torberel.text, caches each layout in an LRU cache keyed by a hash of its inputs,
 * and draws every glyph back through Sprite.
 */
using System;
using System.Linq;
using BitFaster.Caching.Lru;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace CobaltCore;

public static class Draw {
	public static bool DEBUG_ALPHA = false;

	public static int spritesThisFrame = 0;
	public static int spriteBatchGroups = 0;
	public static int mgReportedDrawCalls = 0;

	/// <summary>
	/// Holds up to 500 glyph layouts keyed by the hash that Text builds, so unchanged text is not
	/// laid out again each frame.
	/// </summary>
	public static ConcurrentLru<int, torberel.text.GlyphPlan> pixelFontCache = new(500);

	public static BlendState? currentBlendState = null;
	public static SamplerState? currentSamplerState = null;
	public static Effect? currentEffect = null;

	/// <summary>
	/// Begins with whatever state is cached; while a field is still null, SpriteBatch falls back to
	/// its own default for that state.
	/// </summary>
	public static void StartAutoBatchFrame() {
		MG.inst.sb.Begin(
			SpriteSortMode.Deferred,
			currentBlendState,
			currentSamplerState,
			DepthStencilState.None,
			RasterizerState.CullCounterClockwise,
			currentEffect,
			MG.inst.cameraMatrix
		);
	}

	public static void EndAutoBatchFrame() {
		MG.inst.sb.End();
	}

	public static void SetBlendMode(
		BlendState? blend,
		SamplerState? samplerState,
		Effect? effect
	) {
		if (blend is null) blend = BlendState.NonPremultiplied;
		if (samplerState is null) samplerState = SamplerState.PointClamp;
		effect = null;

		// The states are compared by reference, so a restart happens only when the state really
		// changes; each restart flushes the pending sprites and is counted in spriteBatchGroups.
		if (blend != currentBlendState || samplerState != currentSamplerState || currentEffect != effect) {
			MG.inst.sb.End();
			spriteBatchGroups++;

			MG.inst.sb.Begin(
				SpriteSortMode.Deferred,
				blend,
				samplerState,
				DepthStencilState.None,
				RasterizerState.CullCounterClockwise,
				effect,
				MG.inst.cameraMatrix
			);

			currentBlendState = blend;
			currentSamplerState = samplerState;
			currentEffect = effect;
		}
	}

	public static void Rect(
		double x,
		double y,
		double w,
		double h,
		Color? color = null,
		BlendState? blend = null,
		SamplerState? samplerState = null,
		Effect? effect = null
	) {
		// Draws the texel at (1,1) of effects_px scaled by (w, h), so one source pixel fills the
		// whole w-by-h area.
		Color actualColor = color ?? Colors.white;

		Sprite(
				Spr.effects_px,
				x,
				y,
				false,
				false,
				0,
				null,
				null,
				new(w, h),
				new Rect(1, 1, 1, 1),
				actualColor,
				blend,
				samplerState,
				effect: effect
		);
	}

	public static void RectOutline(
		double x,
		double y,
		double w,
		double h,
		Color? color = null,
		BlendState? blend = null,
		SamplerState? samplerState = null,
		Effect? effect = null
	) {
		Color actualColor = color ?? Colors.white;
		// Four one-pixel strips are drawn (top, bottom, left, right), and they overlap at the
		// corners; for x=0, w=10 the right strip sits at x=9.
		Rect(x, y, w, 1, actualColor, blend, samplerState, effect);
		Rect(x, y + h - 1, w, 1, actualColor, blend, samplerState, effect);
		Rect(x, y, 1, h, actualColor, blend, samplerState, effect);
		Rect(x + w - 1, y, 1, h, actualColor, blend, samplerState, effect);
	}

	public static void Fill(
		Color? color = null,
		BlendState? blend = null,
		SamplerState? samplerState = null,
		Effect? effect = null
	) => Rect(-1000, -1000, 2000, 2000, color, blend, samplerState, effect);

	public static void Line(
		double x1,
		double y1,
		double x2,
		double y2,
		double width,
		Color color,
		BlendState? blend = null,
		SamplerState? samplerState = null,
		Effect? effect = null
	) {
		// The one-pixel sprite is scaled to len by width and rotated by ang about its left-middle
		// point (relative origin 0, 0.5), so the stroke is centred on the segment; from (0,0) to
		// (3,4) this gives len 5 and ang ≈ 0.927 rad.
		Vec diff = new Vec(x2, y2) - new Vec(x1, y1);
		double ang = Math.Atan2(diff.y, diff.x);
		double len = diff.len();

		Sprite(
			Spr.effects_px,
			x1, y1,
			false,
			false,
			(float)ang,
			null,
			new(0, 0.5),
			new(len, width),
			new Rect(1, 1, 1, 1),
			color,
			blend,
			samplerState,
			effect: effect
		);
	}


	/// <summary>
	/// Stored once in static fields, so each Text call passes the same delegate instances.
	/// </summary>
	private static readonly Action<Spr, Rect, Rect, Color> ARenderCharacter = RenderCharacter;
	private static readonly Action<Spr, Rect, Rect, Color> ARenderCharacterOutline = RenderCharacterOutline;


	public static void Sprite(
		Spr? id,
		double x = 0,
		double y = 0,
		bool flipX = false,
		bool flipY = false,
		double rotation = 0,
		Vec? originPx = null,
		Vec? originRel = null,
		Vec? scale = null,
		Rect? pixelRect = null,
		Color? color = null,
		BlendState? blend = null,
		SamplerState? samplerState = null,
		Effect? effect = null
	) {
		if (id == null) return;
		// An atlased sprite is drawn from the shared atlas texture, shifted by its offsets, with
		// daf.bounds as the source rectangle. A given pixelRect is moved into those bounds and
		// shrunk by the offsets; for bounds at (100,50), offsets (2,3) and pixelRect (4,4,8,8) the
		// source becomes (104,54,6,5).
		if (DB.atlas?.TryGetValue(id.Value, out var daf) == true) {
			// the use of these checks is purely to actively prevent atlasing for some sprites
			// known to have precision issues at their default size when atlased
			if (
				!new[] {
					Spr.folder__continue,
					Spr.ship_parts_cockpit
				}.Contains(id.Value)
			)
			{
				Sprite(
					SpriteLoader.Get(Spr.atlas)!,
					x + daf.offsets.x,
					y + daf.offsets.y,
					flipX,
					flipY,
					rotation,
					originPx,
					originRel,
					scale,
					pixelRect == null
						? daf.bounds
						: new Rect(
							daf.bounds.x + pixelRect.Value.x,
							daf.bounds.y + pixelRect.Value.y,
							pixelRect.Value.w - daf.offsets.x,
							pixelRect.Value.h - daf.offsets.y
						),
					color,
					blend,
					samplerState,
					effect
				);
				return;
			}
		}
		// Sprites with no atlas entry, or on the exclusion list, use their own texture from
		// SpriteLoader.
		Sprite(
			SpriteLoader.Get(id.Value)!,
			x,
			y,
			flipX,
			flipY,
			rotation,
			originPx,
			originRel,
			scale,
			pixelRect,
			color,
			blend,
			samplerState,
			effect
		);
	}

	public static void Sprite(
		Texture2D? sprite,
		double x,
		double y,
		bool flipX = false,
		bool flipY = false,
		double rotation = 0,
		Vec? rotationOrigin = null,
		Vec? rotationOriginRelative = null,
		Vec? scale = null,
		Rect? pixelRect = null,
		Color? color = null,
		BlendState? blend = null,
		SamplerState? samplerState = null,
		Effect? effect = null
	) {
		if (sprite == null) return;

		SetBlendMode(blend, samplerState, effect);

		// A missing pixelRect means the whole texture, and fractional pixelRect values are
		// truncated to int.
		Rectangle rect = pixelRect == null ? new(0, 0, sprite.Width, sprite.Height) : new((int)pixelRect.Value.x, (int)pixelRect.Value.y, (int)pixelRect.Value.w, (int)pixelRect.Value.h);
		// An absolute origin wins over a relative one. A relative origin is scaled by the source
		// rectangle size, so (0, 0.5) on a 1x1 rect gives (0, 0.5).
		Vector2 rotOrigin = rotationOrigin == null
			? rotationOriginRelative == null
				? new(0, 0)
				: new(rect.Width * (float)rotationOriginRelative.Value.x, rect.Height * (float)rotationOriginRelative.Value.y)
			: new((float)rotationOrigin.Value.x, (float)rotationOrigin.Value.y);

		Microsoft.Xna.Framework.Color mgColor = color is not null ? ((Color)color).ToMgColor() : new Microsoft.Xna.Framework.Color(255, 255, 255, 255);
		// Shifting halves the alpha, so 255 becomes 127.
		if (DEBUG_ALPHA) mgColor.A >>= 1;

		// The layer depth is always 0 and the batch is deferred, so sprites stack in the order
		// they are drawn.
		MG.inst.sb.Draw(
			sprite,
			new Vector2((float)x, (float)y),
			rect,
			mgColor,
			(float)rotation,
			rotOrigin,
			scale == null ? new Vector2(1, 1) : ((Vec)scale).ToMgVec(),
			(flipX ? SpriteEffects.FlipHorizontally : SpriteEffects.None) | (flipY ? SpriteEffects.FlipVertically : SpriteEffects.None),
			0f
		);
	}

	/// <summary>
	/// Scales the glyph so that its source rect fills dst exactly. The listed pixel font atlases
	/// use point sampling and every other atlas uses linear sampling.
	/// </summary>
	private static void RenderCharacter(Spr spr, Rect src, Rect dst, Color color) {
		Sprite(
			spr,
			dst.x,
			dst.y,
			color: color,
			pixelRect: src,
			scale: new(dst.w / src.w, dst.h / src.h),
			samplerState: spr == Spr.fonts_pinch_atlas32 || spr == Spr.fonts_pinch_outline_atlas32 || spr == Spr.fonts_thicket_atlas32 || spr == Spr.fonts_stapler_atlas32 ? SamplerState.PointClamp : SamplerState.LinearClamp
		);
	}

	private static void RenderCharacterOutline(Spr spr, Rect src, Rect dst, Color color) {
		// Rect is a value type here, so growing both rects by one pixel on each side changes only
		// these local copies; the outline border around the glyph is taken in and drawn at 1:1
		// scale.
		--dst.x; --dst.y; dst.w += 2; dst.h += 2;
		--src.x; --src.y; src.w += 2; src.h += 2;
		Sprite(
			spr,
			dst.x,
			dst.y,
			color: color,
			pixelRect: src,
			samplerState: spr == Spr.fonts_pinch_atlas32 || spr == Spr.fonts_pinch_outline_atlas32 || spr == Spr.fonts_thicket_atlas32 || spr == Spr.fonts_stapler_atlas32 ? SamplerState.PointClamp : SamplerState.LinearClamp
		);
	}

	public static Rect Text(
		string str,
		double x,
		double y,
		torberel.text.Font? font = null,
		Color? color = null,
		Color? colorForce = null,
		double? progress = null,
		double? maxWidth = null,
		torberel.text.TAlign? align = null,
		bool dontDraw = false,
		int? lineHeight = null,
		Color? outline = null,
		BlendState? blend = null,
		SamplerState? samplerState = null,
		Effect? effect = null,
		bool dontSubstituteLocFont = false,
		double letterSpacing = 0,
		double extraScale = 1,
		Color? dropShadow = null,
		BlendState? dropShadowBlendMode = null
	) {
		// A drop shadow is the same text one pixel lower in the shadow color, drawn first.
		if (dropShadow is Color shadow && !dontDraw)
			Text(str, x, y + 1, font, shadow, shadow, progress, maxWidth, align, false, lineHeight, null, dropShadowBlendMode ?? blend, samplerState, effect, dontSubstituteLocFont, letterSpacing, extraScale);
		torberel.text.Font realFont = font ?? DB.pinch;
		double realScale = 1;
		// For a high-resolution locale the requested font is swapped for a locale-specific noto
		// font, and the scale depends on which font was requested, unless dontSubstituteLocFont is
		// set.
		bool isHighRes = DB.currentLocale.isHighRes && !dontSubstituteLocFont;
		if (isHighRes) {
			realScale =
				realFont == DB.pinch ? 0.10416666666666667
					: realFont == DB.thicket ? 0.20833333333333334
					: realFont == DB.stapler ? 0.3125
					: 0.5;
			realFont = DB.currentLocale.locale switch {
				"ja" => DB.noto_jp,
				"ko" => DB.noto_kr,
				"zh-hans" => DB.noto_sc,
				"zh-hant" => DB.noto_tc,
				_ => DB.noto_main
			};
		}
		realScale *= extraScale;

		// The line height is divided by the scale, so lineHeight 10 at scale 0.5 becomes 20.
		if (lineHeight is not null)
			lineHeight = (int?)(lineHeight / realScale);

		// The key covers every input that changes the layout, while position, progress and blend
		// are left out, so one cached plan can be drawn anywhere.
		HashCode code = new();
		code.Add(str);
		code.Add(realFont);
		code.Add(color);
		code.Add(colorForce);
		code.Add(maxWidth);
		code.Add(align);
		code.Add(lineHeight);
		code.Add(letterSpacing);
		code.Add(realScale);
		code.Add(isHighRes);
		code.Add(outline);
		int key = code.ToHashCode();

		torberel.text.GlyphPlan? plan;
		if (!pixelFontCache.TryGet(key, out plan)) {
			// A null string lays out as empty, and the default color is white. Fonts that are not
			// high-res get one extra unit of letter spacing.
			plan = torberel.text.TextParser.LayoutGlyphs(
				str ?? "",
				realScale,
				realFont.metrics,
				color ?? new Color(1, 1, 1, 1),
				colorForce,
				Colors.LookupColor,
				maxWidth == null ? null : (int)maxWidth,
				lineHeight == null ? null : lineHeight,
				align ?? torberel.text.TAlign.Left,
				(float)(letterSpacing + (isHighRes ? 0 : 1))
			);
			pixelFontCache.AddOrUpdate(key, plan);
		}

		// Outline switches to the font's outlined variant only when that variant exists.
		bool isOutlined = outline != null && realFont.outlined != null;
		torberel.text.Font realFont2 = isOutlined ? realFont.outlined! : realFont;

		// With dontDraw set the layout is still computed and cached, so callers can measure text
		// without drawing it.
		if (!dontDraw) {
			SetBlendMode(blend, samplerState, effect);
			torberel.text.PixelFontRenderer.ActuallyRenderText(
				isOutlined ? ARenderCharacterOutline : ARenderCharacter,
				(int)x,
				(int)y,
				plan,
				realFont2,
				progress == null ? null : (int)progress
			);
			// In debug builds, holding F4 draws the measured bounds as a translucent green box.
			if (FeatureFlags.Debug && Input.GetKeyHeld(Keys.F4))
				Rect(x + plan.relativeRect.x, y + plan.relativeRect.y, plan.relativeRect.w, plan.relativeRect.h, new Color(0.2, 1, 0.2, 0.2));
		}

		// The rectangle is relative to (x, y), not in screen coordinates.
		return plan.relativeRect;
	}
}
