/*
 * Draws tiled background scatter of sprites, stars and dust motes on a grid of cells covering the
 * view. Each function turns camera position, view size and offset into bounds snapped to multiples
 * of the grid step, so cell corners sit at fixed positions. It then walks every cell and derives
 * placement, look and motion from Mutil.Rand calls whose inputs are built only from that cell's
 * coordinates. RenderStarsMap chooses between the star nebula with twinkles and the warp nebula.
 */
using Microsoft.Xna.Framework.Graphics;

public static class Voronois {
  /// <summary>
  /// Draws one sprite per grid cell over the view, widened by one cell on each side, and returns
  /// the number of cells drawn. Example: with grid.x 100, view width 300, camera x 0 and no offset,
  /// the range -250..250 snaps to -300..300, giving 7 columns.
  /// </summary>
  public static int ScatterVoronoi(G g, List<Spr> sprites, Vec voronoiGrid, double fuzz, Vec viewSize, Vec camPos, Vec? offset = null, Vec? spriteOriginRel = null, Vec? scaleMin = null, BlendState? blend = null, Color? color = null, bool rotateRandom90deg = false, bool rotateRandomFree = false, bool flipRandomX = false, bool flipRandomY = false, bool flipX = false, bool flipY = false) {
		Vec offsetActual = offset ?? new Vec();
        Vec spriteOriginActual = spriteOriginRel ?? new Vec();
        Color colorActual = color ?? new Color(1, 1, 1, 1);

		double viewMinX = camPos.x - offsetActual.x - (viewSize.x / 2 + voronoiGrid.x);
		double viewMinY = camPos.y - offsetActual.y - (viewSize.y / 2 + voronoiGrid.y);
		double viewMaxX = camPos.x - offsetActual.x + (viewSize.x / 2 + voronoiGrid.x);
		double viewMaxY = camPos.y - offsetActual.y + (viewSize.y / 2 + voronoiGrid.y);

		viewMinX = Math.Floor(viewMinX / voronoiGrid.x) * voronoiGrid.x;
		viewMinY = Math.Floor(viewMinY / voronoiGrid.y) * voronoiGrid.y;
		viewMaxX = Math.Ceiling(viewMaxX / voronoiGrid.x) * voronoiGrid.x;
		viewMaxY = Math.Ceiling(viewMaxY / voronoiGrid.y) * voronoiGrid.y;

		var drawCount = 0;
		for (double y = viewMinY; y <= viewMaxY; y += voronoiGrid.y)
		{
			for (double x = viewMinX; x <= viewMaxX; x += voronoiGrid.x)
			{
				drawCount++;
				// fuzz scales a rounded shift away from the cell corner, and fuzz 0 puts every
				// sprite exactly on its corner. The differing constants in each Rand input keep
				// the shifts, sprite choice, flips and angle from sharing one input.
				var xActual = x + offsetActual.x + Math.Round(voronoiGrid.x * fuzz * (-0.5 + Mutil.Rand(x + 0.3 + y * 0.11)));
				var yActual = y + offsetActual.y + Math.Round(voronoiGrid.y * fuzz * (-0.5 + Mutil.Rand(x + 0.22 + y * 0.24)));
				
				Spr? sprActual = sprites.GetModulo((int)(Mutil.Rand(x + 0.112 + y * 0.151) * 10000));
				var scaleMinActual = scaleMin ?? new Vec(1, 1);
				// XOR makes a random flip invert the fixed flip instead of replacing it; with the
				// random option off, the fixed flag passes through unchanged.
				var flipXActual = (flipX ^ (flipRandomX && Mutil.Rand(x + 0.55 + y * 0.121) > 0.5));
				var flipYActual = (flipY ^ (flipRandomY && Mutil.Rand(x + 0.52 + y * 0.130) > 0.5));
				// rotateRandom90deg takes precedence over rotateRandomFree; round(r*4)/4 of a full
				// turn is always a whole number of quarter turns.
				var randomAddedAngle = rotateRandom90deg ? Math.PI * 2 * Math.Round(Mutil.Rand(x + 0.2 + y * 0.111) * 4) / 4: (rotateRandomFree ? Math.PI * 2 * Mutil.Rand(x + 0.2 + y * 0.111) : 0);

				Draw.Sprite(
					sprActual,
					xActual,
					yActual,
					flipXActual,
					flipYActual,
					randomAddedAngle,
					default,
					spriteOriginActual,
					scaleMinActual,
					default,
					colorActual,
					blend        
				);
			}
		}
		return drawCount;
	}


    public static void RenderStarsMap(G g, double twinkleTime, double voronoiGrid, Vec camPos, Vec viewSize, Vec? offset = null, bool warpTrails = false, bool doTwinkle = true)
	{
		if (!warpTrails) {
			Nebula.Render(g, Spr.effects_stars_static, new Vec(960, 540), offset ?? new Vec(), Colors.white, BlendMode.Add);
			// Inside this branch warpTrails is always false, so the twinkle grid step is always
			// twice the value passed in.
			RenderStarsMap_JustTwinkles(g, twinkleTime, voronoiGrid * (warpTrails ? 1 : 2), camPos, viewSize, offset, doTwinkle);
		}
		else {
			Nebula.Render(g, Spr.effects_warp, new Vec(480, 1620), offset ?? new Vec(), Colors.white, BlendMode.Add);
		}
		return;
	}
	/// <summary>
	/// Draws one 4x4 star per cell, bright when twinkling or when a per-star check passes and 0.3
	/// otherwise. Unlike ScatterVoronoi, the bounds are not widened and the maximum is not snapped,
	/// so the loop stops at the last grid line inside the view.
	/// </summary>
	public static void RenderStarsMap_JustTwinkles(G g, double twinkleTime, double voronoiGrid, Vec camPos, Vec viewSize, Vec? offset = null, bool doTwinkle = true)
	{
		var offsetActual = offset ?? new Vec();

		var viewMinX = camPos.x - offsetActual.x - viewSize.x / 2;
		var viewMaxX = camPos.x - offsetActual.x + viewSize.x / 2;
		var viewMinY = camPos.y - offsetActual.y - viewSize.y / 2;
		var viewMaxY = camPos.y - offsetActual.y + viewSize.y / 2;

		viewMinX = Math.Floor(viewMinX / voronoiGrid) * voronoiGrid;
		viewMinY = Math.Floor(viewMinY / voronoiGrid) * voronoiGrid;

		for (var x = viewMinX; x <= viewMaxX; x += voronoiGrid)
		{
			for (var y = viewMinY; y <= viewMaxY; y += voronoiGrid)
			{
                var randomValue = Mutil.Rand(x * 0.017 + y * 0.037);

                // twinkleTime enters inside Math.Floor, so a star's twinkle state can only change
                // when randomValue*100 + twinkleTime*0.9 crosses an integer; randomValue shifts
                // that step for each star, so the stars do not switch together.
                var twinkle = doTwinkle && Mutil.Rand(Math.Floor(randomValue * 100 + twinkleTime * 0.9)) < 0.2;

                var visibility = twinkle || Mutil.Rand(Math.Floor(randomValue * 101)) < 0.3 ? 1.0f : 0.3f;
				var xActual = x + offsetActual.x + voronoiGrid * Mutil.Rand(x + 0.3 + y * 0.11);
				var yActual = y + offsetActual.y + voronoiGrid * Mutil.Rand(x + 0.22 + y * 0.24);

				Draw.Sprite(
					Spr.effects_star_map,
					(float)xActual, (float)yActual,
					false, false, 0, null, null, null,
					new Rect(twinkle ? 0 : 4, 0, 4, 4),
					new Color(visibility, visibility, visibility, 1),
					BlendMode.Add
				);
			}
		}
	}

    /// <summary>
    /// Uses the same star layout as RenderStarsMap_JustTwinkles, but rounds the offset, uses a 0.05
    /// twinkle threshold, turns twinkles off under warpTrails and draws straight through MG.inst.sb
    /// with XNA types, with the texture and additive blend set once before the loop.
    /// </summary>
    public static void RenderStarsMap_Expensive(G g, double twinkleTime, double voronoiGrid, Vec camPos, Vec viewSize, Vec? offset = null, bool warpTrails = false)
	{
		var offsetActual = offset ?? new Vec();
		offsetActual = offsetActual.round();
		var warpTrailsStretch = 160;

		if (warpTrails) {
			// warpTrailsStretch serves both as the margin added above and below the view and as
			// the vertical scale given to each star in the draw call.
			viewSize.y += warpTrailsStretch * 2;
		}
		var viewMinX = camPos.x - offsetActual.x - viewSize.x / 2;
		var viewMaxX = camPos.x - offsetActual.x + viewSize.x / 2;
		var viewMinY = camPos.y - offsetActual.y - viewSize.y / 2;
		var viewMaxY = camPos.y - offsetActual.y + viewSize.y / 2;

		viewMinX = Math.Floor(viewMinX / voronoiGrid) * voronoiGrid;
		viewMinY = Math.Floor(viewMinY / voronoiGrid) * voronoiGrid;

		var texture = SpriteLoader.Get(Spr.effects_star_map);
		Draw.SetBlendMode(BlendMode.Add, null, null);
		for (var x = viewMinX; x <= viewMaxX; x += voronoiGrid)
		{
			for (var y = viewMinY; y <= viewMaxY; y += voronoiGrid)
			{
                var randomValue = Mutil.Rand(x * 0.017 + y * 0.037);

                var twinkle = !warpTrails && Mutil.Rand(Math.Floor(randomValue * 100 + twinkleTime * 0.9)) < 0.05;

                var visibility = twinkle || Mutil.Rand(Math.Floor(randomValue * 101)) < 0.3 ? 1.0f : 0.3f;
				var xActual = x + offsetActual.x + voronoiGrid * Mutil.Rand(x + 0.3 + y * 0.11);
				var yActual = y + offsetActual.y + voronoiGrid * Mutil.Rand(x + 0.22 + y * 0.24);

				// Bumped by hand so spritesThisFrame also counts draws made directly through
				// MG.inst.sb.
				Draw.spritesThisFrame += 1;
				MG.inst.sb.Draw(
					texture,
					new Microsoft.Xna.Framework.Vector2((float)xActual, (float)yActual),
					sourceRectangle: twinkle ? new Microsoft.Xna.Framework.Rectangle(0, 0, 4, 4) : new Microsoft.Xna.Framework.Rectangle(4, 0, 4, 4),
					color: new Microsoft.Xna.Framework.Color(visibility, visibility, visibility, 1),
					rotation: 0f,
					origin: new Microsoft.Xna.Framework.Vector2(1, 1),
					scale: new Microsoft.Xna.Framework.Vector2(1, warpTrails ? warpTrailsStretch : 1),
					effects: Microsoft.Xna.Framework.Graphics.SpriteEffects.None,
					layerDepth: 0f
				);
			}
		}
	}


    /// <summary>
    /// Draws one 1x1 screen-blended dot per grid cell, each circling its jittered cell position at
    /// radius 5 as t advances, with some dots drawn at gain 0.5.
    /// </summary>
    public static void DustMotes(G g, double voronoiGrid, Color color, double t, Vec camPos, Vec viewSize, Vec? offset = null)
	{
		var offsetActual = offset ?? new Vec();
		offsetActual = offsetActual.round();
		
		var viewMinX = camPos.x - offsetActual.x - viewSize.x / 2;
		var viewMaxX = camPos.x - offsetActual.x + viewSize.x / 2;
		var viewMinY = camPos.y - offsetActual.y - viewSize.y / 2;
		var viewMaxY = camPos.y - offsetActual.y + viewSize.y / 2;

		viewMinX = Math.Floor(viewMinX / voronoiGrid) * voronoiGrid;
		viewMinY = Math.Floor(viewMinY / voronoiGrid) * voronoiGrid;

		
		for (var x = viewMinX; x <= viewMaxX; x += voronoiGrid)
		{
			for (var y = viewMinY; y <= viewMaxY; y += voronoiGrid)
			{
                var randomDir = Mutil.Rand(x * 0.0117 + y * 0.0427);
                var swap = Mutil.Rand(x * 0.027 + y * 0.017) < 0.5;
				var xActual = x + offsetActual.x + voronoiGrid * Mutil.Rand(x + 0.31 + y * 0.21);
				var yActual = y + offsetActual.y + voronoiGrid * Mutil.Rand(x + 0.32 + y * 0.54);

                // waveSpeed sets the turns per unit of t, and its sign sets the direction;
                // randomDir offsets the phase for each mote. Example: waveSpeed 0.2 completes one
                // circle every 5 units of t.
                var waveSpeed = (-0.2 + 0.4 * Mutil.Rand(x * 0.117 + y * 0.047));
                var xd = xActual + 5 * Math.Cos(waveSpeed * (t + randomDir) * Math.PI * 2);
                yActual += 5 * Math.Sin(waveSpeed * (t + randomDir) * Math.PI * 2);
                xActual = xd;

                
                var actualColor = color;
                if (swap) {
                    actualColor = actualColor.gain(0.5);
                }
                Draw.Rect((double)((int)xActual), (double)((int)yActual), 1, 1, color: actualColor, blend: BlendMode.Screen);
			}
		}
	}
}
