/*
 * Draws reusable background layers by wrapping calls to Voronois.ScatterVoronoi,
 * Voronois.RenderStarsMap, Nebula and Draw with fixed sprite lists, sizes and offset factors. Most
 * methods scale the caller's offset by a fraction such as 4/8, 6/8 or 7/8 before drawing, so
 * layers built from different methods shift by different amounts for the same offset. The methods
 * keep no state of their own beyond the static sprite lists; they read only those lists, g.state
 * and their arguments. Layer order on screen is set by the order in which a caller invokes the
 * methods.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

/// <summary>
/// Helper class for rendering background visual components for CobaltCore backgrounds.
/// Provides utilities for planetary rendering, lightning effects, nebulas, and other cosmic visuals. <br></br>
/// <br></br>
/// Usage: BGComponents.ComponentName(); <br></br>
/// <br></br>
/// Example: BGComponents.RegularNebula() <br></br>
/// <br></br>
/// Each component is self-contained and can be used independently or combined for richer backgrounds.
/// </summary>
public static class BGComponents
{
    /// <summary>
    /// Sprite pools handed to ScatterVoronoi; the one-entry lists let a single sprite go through
    /// the same list-based call as the varied pools.
    /// </summary>
    static List<Spr> lightningSprites = new() { Spr.bg_lightning };
    static List<Spr> spaceStationSprites = new() { Spr.bg_space_station_hull };
    static List<Spr> spaceStationSprites2 = new() { Spr.bg_space_station_alt };
    static List<Spr> asteroidSprites = new() { Spr.asteroids_asteroid_1, Spr.asteroids_asteroid_2, Spr.asteroids_asteroid_3, Spr.asteroids_asteroid_4, Spr.asteroids_asteroid_5, Spr.asteroids_asteroid_6 };
    static List<Spr> crystalSprites = new() { Spr.bg_crystal_1, Spr.bg_crystal_2, Spr.bg_crystal_3, Spr.bg_crystal_4, Spr.bg_crystal_5, Spr.bg_crystal_6, Spr.bg_crystal_7, Spr.bg_crystal_8 };
    static List<Spr> ancientGlow = new() { Spr.effects_glow_512, };
    static List<Spr> scrapSprites = new() { Spr.bg_scrap_1, Spr.bg_scrap_2, Spr.bg_scrap_3, Spr.bg_scrap_4, Spr.bg_scrap_5, Spr.bg_scrap_6, Spr.bg_scrap_8 };
    static List<Spr> jaggedRocks = new() { Spr.bg_jaggedrocks_1, Spr.bg_jaggedrocks_2, Spr.bg_jaggedrocks_3, Spr.bg_jaggedrocks_4, Spr.bg_jaggedrocks_5, Spr.bg_jaggedrocks_6, Spr.bg_jaggedrocks_7 };
    static List<Spr> playershipHusks = new() { Spr.bg_husks_1, Spr.bg_husks_2, Spr.bg_husks_3, Spr.bg_husks_4, Spr.bg_husks_5, Spr.bg_husks_6, Spr.bg_husks_7, Spr.bg_husks_8 };

    /// <summary>
    /// Scatters sprites from DB.spaceThings in planetTint; the offset is scaled to 6/8 and pushed
    /// down by 1000, so an offset of (80, 0) becomes (60, 1000).
    /// </summary>
    public static void Planets(G g, Vec offset, Color planetTint)
    {
        Voronois.ScatterVoronoi(
            g,
            DB.spaceThings,
            Vec.One * 600,
            1.5,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 6) / 8 + new Vec(0, 1000),
            spriteOriginRel: null,
            scaleMin: null,
            blend: null,
            color: planetTint
        );
    }

    public static void Lightning(
        G g,
        Vec offset,
        Color? color = null // you might choose to set a color field for stuff like lightning but whatever
    )
    {
        int frequency = 3; // lightning per second
        double probability = 0.15; // Chance of lightning per time step
        // Time is cut into intervals of a third of a second: at time 2.5 the product is 7.5,
        // giving interval 7 and a position of 0.5 inside it.
        double interval = Math.Floor(g.state.time * frequency);
        double offsetInInterval = g.state.time * frequency - interval;
        // Mutil.Rand gets the interval index rather than the raw time, and the same index, shifted
        // by 1 and 2, feeds the bolt jitter below.
        bool hasLightning = Mutil.Rand(interval) < probability;

        Color col = color ?? new(1, 0.1, 0.2, 1);
        if (hasLightning)
        {
            // The opacity follows Mutil.Parabola over the position within the interval and drives
            // both the bolt brightness (gain 2 × opacity) and the full-screen additive fill (gain
            // 0.2 × opacity).
            double opacity = Mutil.Parabola(offsetInInterval);
            // The bolt field is shifted right by 100 and then back by 256 times
            // Mutil.Rand(interval + 1) on x and Mutil.Rand(interval + 2) on y, rounded to whole
            // units.
            Voronois.ScatterVoronoi(
                g,
                lightningSprites,
                Vec.One * 512,
                1.0,
                G.screenSize * 3,
                G.screenSize / 2,
                offset: offset + new Vec(100, 0) + -(new Vec(Mutil.Rand(interval + 1), Mutil.Rand(interval + 2)) * 256).round(),
                spriteOriginRel: new Vec(1, 0),
                scaleMin: null,
                blend: BlendMode.Add,
                color: col.gain(2 * opacity)
            );

            // Ambient illumination pass
            Draw.Fill(col.gain(0.2 * opacity), blend: BlendMode.Add);
        }
    }

    public static void NormalStars(G g, double age, Vec offset)
    {
        // Passes age and the fixed 12 through to RenderStarsMap with twinkling on and warp trails
        // off; the offset is halved, the smallest scaling factor used in this class.
        Voronois.RenderStarsMap(
            g,
            age,
            12,
            G.screenSize / 2,
            G.screenSize,
            offset: (offset * 4) / 8,
            warpTrails: false,
            doTwinkle: true
        );
    }

    public static void RegularNebula(G g, Vec offset, Color color)
    {
        // Tiles Spr.effects_nebula at 1024 by 1024 with the offset scaled to 5/8.
        Nebula.Render(g, Spr.effects_nebula, new Vec(1024, 1024), (offset * 5) / 8, color);
    }

    // A basic black and white glow that we can tint and render behind any big things that need a glow, to add contrast to a nebula or something
    public static void RegularGlowMono(
        G g,
        Vec offset,
        Color color,
        Vec? scale = null // Scale of the glow, default is Vec.One
    )
    {
        // Skipped entirely when FeatureFlags.Debug is set and F1 is held, or when GifMode is on;
        // the caller gets no glow and no error in either case.
        if (FeatureFlags.Debug && Input.GetKeyHeld(Keys.F1))
            return;

        if (FeatureFlags.GifMode)
            return;
        // The 512 sprite is drawn at 32 by 32 times scale, so scale (0.5, 0.5) gives 16 by 16; the
        // offset is scaled to 6/8 and moved left by 1000.
        Nebula.RenderSmoothScaled(
            g,
            Spr.effects_circles_circle2_512,
            new Vec(512, 512),
            new Vec(32, 32) * (scale ?? Vec.One),
            offset * 6 / 8 + new Vec(-1000, 0),
            color
        );
    }

    public static void FGHaze(G g, Vec offset, Color color)
    {
        // Uses the foreground nebula sprite with normal blending and the 7/8 factor, the largest
        // fraction among the nebula layers here.
        Nebula.Render(g, Spr.effects_nebula_fg, new Vec(1024, 1024), (offset * 7) / 8, color, BlendMode.Normal);
    }

    public static void SpaceStation(
        G g,
        Vec offset,
        Color color
    )
    {
        // Two layers: the hull sprite anchored at relative origin (1, 0) with the offset at 6/8
        // plus 100 to the right, then the alternate sprite at 7/8, dimmed to 0.7 and varied by
        // random quarter turns and horizontal flips.
        Voronois.ScatterVoronoi(
            g,
            spaceStationSprites,
            Vec.One * 512,
            0,
            G.screenSize,
            G.screenSize / 2,
            offset: offset * 6 / 8 + new Vec(100, 0),
            spriteOriginRel: new Vec(1, 0),
            scaleMin: null,
            blend: null,
            color: color
        );

         Voronois.ScatterVoronoi(
            g,
            spaceStationSprites2,
            Vec.One * 512,
            1,
            G.screenSize,
            G.screenSize / 2,
            offset: offset * 7 / 8,
            spriteOriginRel: new Vec(0.5, 0),
            scaleMin: null,
            blend: null,
            color: color.gain(0.7),
            rotateRandom90deg: true,
            rotateRandomFree: false,
            flipRandomX: true,
            flipRandomY: false,
            flipX: false,
            flipY: false
        );
    }

    public static void Asteroids(
        G g,
        Vec offset,
        Color color
    )
    {
        // The 6/8 layer uses Vec.One * 150 at full color and the 7/8 layer Vec.One * 100 dimmed to
        // 0.75; both draw from the same six asteroid sprites with random quarter turns and X
        // flips.
        Voronois.ScatterVoronoi(
            g,
            asteroidSprites,
            Vec.One * 150,
            1.5,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 6) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color,
            rotateRandom90deg: true,
            flipRandomX: true
        );

        Voronois.ScatterVoronoi(
            g,
            asteroidSprites,
            Vec.One * 100,
            1.5,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 7) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color.gain(0.75),
            rotateRandom90deg: true,
            flipRandomX: true
        );
    }

    public static void Crystals(
        G g,
        Vec offset,
        Color color
    )
    {
        // Same two-layer pattern as Asteroids, but here the 7/8 layer gets the larger Vec.One *
        // 250, and both layers pass 2.0 where Asteroids passes 1.5.
        Voronois.ScatterVoronoi(
            g,
            crystalSprites,
            Vec.One * 150,
            2.0,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 6) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color,
            rotateRandom90deg: true,
            flipRandomX: true
        );

        Voronois.ScatterVoronoi(
            g,
            crystalSprites,
            Vec.One * 250,
            2.0,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 7) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color.gain(0.75),
            rotateRandom90deg: true,
            flipRandomX: true
        );
    }

    public static void ScrapField(
        G g,
        Vec offset,
        Color color,
        double scale = 1.0 // Scale factor for the scrap set
    )
    {
        // scale multiplies both layers' vectors, so scale 2 turns 150 and 100 into 300 and 200;
        // the 7/8 layer is dimmed to 0.75.
        Voronois.ScatterVoronoi(
            g,
            scrapSprites,
            Vec.One * scale * 150,
            1.5,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 6) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color,
            rotateRandom90deg: true,
            flipRandomX: true
        );

        Voronois.ScatterVoronoi(
            g,
            scrapSprites,
            Vec.One * scale * 100,
            1.5,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 7) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color.gain(0.75),
            rotateRandom90deg: true,
            flipRandomX: true
        );
    }

    public static void JaggedRocks(
        G g,
        Vec offset,
        Color color,
        double scale = 1.0 // Scale factor for the rocks
    )
    {
        // Matches ScrapField but with the jagged rock sprites; scale 0.5 gives 75 and 50.
        Voronois.ScatterVoronoi(
            g,
            jaggedRocks,
            Vec.One * 150 * scale,
            1.5,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 6) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color,
            rotateRandom90deg: true,
            flipRandomX: true
        );

        Voronois.ScatterVoronoi(
            g,
            jaggedRocks,
            Vec.One * 100 * scale,
            1.5,
            G.screenSize,
            G.screenSize / 2,
            offset: (offset * 7) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color.gain(0.75),
            rotateRandom90deg: true,
            flipRandomX: true
        );
    }

    public static void PlayerShipHusks(
        G g,
        Vec offset,
        Color color
    )
    {
        // Three layers, each passing G.screenSize * 2 where the other methods pass G.screenSize:
        // husks at 6/8, jagged rocks at 6/8 with Vec.One * 180, then husks at 7/8 with Vec.One *
        // 220, dimmed to 0.75.
        Voronois.ScatterVoronoi(
            g,
            playershipHusks,
            Vec.One * 100,
            3,
            G.screenSize * 2,
            G.screenSize / 2,
            offset: (offset * 6) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color,
            rotateRandom90deg: true,
            flipRandomX: true
        );

        Voronois.ScatterVoronoi(
            g,
            jaggedRocks,
            Vec.One * 180,
            1.5,
            G.screenSize * 2,
            G.screenSize / 2,
            offset: (offset * 6) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color,
            rotateRandom90deg: true,
            flipRandomX: true
        );

        Voronois.ScatterVoronoi(
            g,
            playershipHusks,
            Vec.One * 220,
            3,
            G.screenSize * 2,
            G.screenSize / 2,
            offset: (offset * 7) / 8,
            spriteOriginRel: new Vec(0.5, 0.5),
            color: color.gain(0.75),
            rotateRandom90deg: true,
            flipRandomX: true
        );
    }

    public static void DrawWalls(
        G g,
        List<Spr> wallSprites,
        double spriteHeight,
        Vec offset,
        double rightWallYOffset = 0
    )
    {
        // Draws nothing outside combat; inside it, each wall is drawn only when combat.leftWall or
        // combat.rightWall holds a value.
        if (g.state.route is Combat combat)
        {
            // The offset's y is stretched by 1.25, half the screen size is added, and x moves by
            // 15 + 16 × the wall value, so leftWall 3 shifts by 63; the sprite is anchored at its
            // right edge.
            if (combat.leftWall is int lft)
                Voronois.ScatterVoronoi(
                    g,
                    wallSprites,
                    new Vec(1000, spriteHeight),
                    0,
                    G.screenSize,
                    G.screenSize / 2,
                    offset: ((offset * new Vec(1, 1.25)) + (G.screenSize / 2) + new Vec(15 + (16 * lft), -0)),
                    spriteOriginRel: new Vec(1, 0.5),
                    scaleMin: null,
                    blend: null,
                    color: null,
                    rotateRandom90deg: false,
                    rotateRandomFree: false,
                    flipRandomX: false,
                    flipRandomY: false,
                    flipX: false,
                    flipY: false
                );

            // The right wall mirrors the left: it anchors at its left edge, is flipped on X,
            // shifts x by −16 + 16 × the wall value (rightWall 10 gives 144) and takes
            // rightWallYOffset as its y shift.
            if (combat.rightWall is int rgt)
                Voronois.ScatterVoronoi(
                    g,
                    wallSprites,
                    new Vec(1000, spriteHeight),
                    0,
                    G.screenSize,
                    G.screenSize / 2,
                    offset: ((offset * new Vec(1, 1.25)) + (G.screenSize / 2) + new Vec(-16 + (16 * rgt), rightWallYOffset)),
                    spriteOriginRel: new Vec(0, 0.5),
                    scaleMin: null,
                    blend: null,
                    color: null,
                    rotateRandom90deg: false,
                    rotateRandomFree: false,
                    flipRandomX: false,
                    flipRandomY: false,
                    flipX: true,
                    flipY: false
                );
        }
    }
    public static void Star(
        Vec pos,
        Color color,
        double size,
        double glowIntensity
    )
    {
        // The circle sprite is looked up by floor(size + 1), so size 2.4 uses key 3; with no
        // matching key nothing is drawn, not even the glow. The glow is scaled to size/128 and
        // screen-blended, and the solid circle is drawn at native scale over it.
        if (DB.circles.TryGetValue((int)Math.Floor((size + 1)), out Spr base128))
        {
            Draw.Sprite(Spr.effects_circle_128_edgeGlow, pos.x, pos.y, false, false, 0, null, new Vec(0.5, 0.5), Vec.One * size / 128, color: color, blend: BlendMode.Screen);
            Draw.Sprite(base128, pos.x, pos.y, false, false, 0, null, new Vec(0.5, 0.5), color: color.gain(1));
        }
    }
    public static void BigGlowingStar(
        Vec sunPos,
        Color sunColor
    )
    {
        // A screen-blended edge glow at gain 0.83 goes under the solid 512 circle, both centred on
        // sunPos.
        Draw.Sprite(Spr.effects_circle_512_edgeGlow, sunPos.x, sunPos.y, false, false, 0, null, new Vec(0.5, 0.5), color: sunColor.gain(0.83), blend: BlendMode.Screen);
        Draw.Sprite(Spr.effects_circles_circle_512, sunPos.x, sunPos.y, false, false, 0, null, new Vec(0.5, 0.5), color: sunColor);
    }

    public static void Letterbox(
        double amt = 1.0
    )
    {
        // Each bar starts 100 units beyond its edge and is 100 + 39 × amt tall, so amt 1 covers y
        // up to 39 at the top and from 231 down at the bottom, while amt 0 leaves both bars just
        // outside 0 and 270.
        Draw.Rect(-100, -100, 680, 100 + (amt * 39), Colors.black);
        Draw.Rect(-100, 270 - (39 * amt), 680, 100 + (amt * 39), Colors.black);
    }
}
