/*
 * Full-screen route for entering a new zone. Render first plays a warp animation for WARP_DURATION
 * seconds by adding g.dt to warpTimer. Only after that does it advance titleTimer, fading in from
 * black and showing the zone name until TITLE_DURATION, when the route closes itself. GetMusic
 * reads titleTimer, which stays 0 during the warp, to keep music silent until SONG_DELAY.
 */
using Microsoft.Xna.Framework.Graphics;

public class ZoneIntro : Route
{
    public double warpTimer = 0.0;
    public double titleTimer = 0.0;
    /// <summary>
    /// Makes the warp sound play once, on the first rendered frame.
    /// </summary>
    public bool playedWarpSound = false;

    public static double WARP_DURATION = 4.0;
    public static double TITLE_DURATION = 4.0;
    public static double SONG_DELAY = 1.0;

    public static List<Spr> warpBg = new() { Spr.bg_zone_warp };
    public static List<Spr> starsBlur = new() { Spr.effects_stars_blur_x };
    public static List<Spr> starsNearBlur = new() { Spr.bg_star_near_blur_x };

    public override bool GetShowCornerMenu() => false;
    public override bool GetShowCockpit() => false;
    public override bool GetShowCursor() => false;
    public override MusicState? GetMusic(G g)
    {
        // Because titleTimer does not move during the warp, silence lasts the whole 4-second warp
        // plus the first title second.
        if (titleTimer < SONG_DELAY)
        {
            return new MusicState
            {
                scene = Song.Silence,
                combat = 1.0,
                ignoreSeekSpeed = true
            };
        }

        return new MusicState
        {
            scene = g.state.map.GetSongIdForMap(g.state),
            noTransition = true,
            combat = 1.0,
            ignoreSeekSpeed = true
        };
    }
    public override void Render(G g)
    {
        if (!playedWarpSound)
        {
            playedWarpSound = true;
            Audio.Play(FSPRO.Event.WarpZone);
        }

        // Warp frames return early, so no title drawing or exit check runs until warpTimer reaches
        // WARP_DURATION.
        if (warpTimer < WARP_DURATION)
        {
            RenderWarp(g);
            warpTimer += g.dt;
            return;
        }
        titleTimer += g.dt;

        // Ramps from 0 to 1 over the first title second, and the black overlay uses 1 minus this
        // value, so it fades from full black to clear.
        var fullTransitionImage = Mutil.RemapClamped(0, 1, 0.00, 1, titleTimer);
        // The first ramp acts as a switch from 0 to 1 at titleTimer 1, and the second fades from 1
        // to 0 between 3.5 and 4. Math.Min keeps the lower of the two, so at 3.75 the opacity is
        // 0.5.
        var titleOpacity = Math.Min(
                Mutil.RemapClamped(1, 1.00001, 0, 1, titleTimer),
                Mutil.RemapClamped(3.5, 4, 1, 0, titleTimer)
            );
        var screenSize = G.screenSize;

        var zoneLocation = g.state.map.GetLocName();
        Draw.Text(zoneLocation, screenSize.x / 2, screenSize.y / 2 - 3, DB.stapler, Colors.white.fadeAlpha(titleOpacity), null, null, null, TAlign.Center);

        Color titleColor = new Color("ff85e1");
        var titleText = Loc.T("zoneIntro.enteringNewZone", "ENTERING NEW ZONE");
        Draw.Text(titleText, screenSize.x / 2, screenSize.y / 2 - 12, null, titleColor.fadeAlpha(titleOpacity), null, null, null, TAlign.Center);
        // Drawn last, over the text, and fully transparent from titleTimer 1, the same moment the
        // title becomes visible.
        Draw.Rect(-100, -100, screenSize.x + 100, screenSize.y + 100, Colors.black.fadeAlpha(1 - fullTransitionImage));

        // skip the "entering new zone" screen on the demo!
        if (g.state.map is MapDemo && warpTimer > WARP_DURATION)
        {
            this.Leave(g);
            return;
        }

        if (titleTimer > TITLE_DURATION)
        {
            this.Leave(g);
            return;
        }
    }

    public void Leave(G g)
    {
        g.CloseRoute(this);
    }

    public void RenderWarp(G g)
    {
        // After the base fill come four layers blended with Screen. Each layer's offset is a
        // velocity times map.age, so the different speeds scroll at different rates, from -300 up
        // to -1400 for the near stars.
        Draw.Fill(new Color(0xFF00567Au));

        Voronois.ScatterVoronoi(g, warpBg,
            new Vec(1024.0, 300.0), 0, G.screenSize, G.screenSize / 2, new Vec(-300, 0) * g.state.map.age + new Vec(0.0, 100.0), null, null, BlendMode.Screen, new Color(0xFF330033u));
        Voronois.ScatterVoronoi(g, warpBg,
            new Vec(1024.0, 300.0), 0, G.screenSize, G.screenSize / 2, new Vec(-700, 0) * g.state.map.age, null, null, BlendMode.Screen, new Color(0xFF00567Au));
        Voronois.ScatterVoronoi(g, starsBlur,
            new Vec(960.0, 540.0), 0, G.screenSize, G.screenSize / 2, new Vec(-480, 0) * g.state.map.age, null, null, BlendMode.Screen);
        Voronois.ScatterVoronoi(g, starsNearBlur,
            Vec.One * 200.0, 1.5, G.screenSize, G.screenSize / 2, new Vec(-1400, 0) * g.state.map.age, null, null, BlendMode.Screen, new Color(0xFF00567Au).gain(2));
        // Warp progress, running from 0 to 1 across WARP_DURATION.
        var v = this.warpTimer / WARP_DURATION % 1.0;
        // Ship x follows a fifth-power curve whose flat point is at v ≈ 0.4545, where -1 + 2.2v is
        // 0. At v 0 it is half a screen width left of the screen, plus 50. It lingers near the
        // centre, and by v 1 it is about three widths right, since 1.2^5 ≈ 2.49.
        var x = (0.5 + Math.Pow(-1.0 + 2.0 * v * 1.1, 5)) * G.screenSize.x - 100.0 * v + 50.0;
        // Glow height stays 0 until v reaches 0.95, then grows to 200 by the end of the warp.
        var y = Mutil.RemapClamped(0.95, 1.00, 0, 1, v) * 200.0;
        Draw.Sprite(Spr.bg_ship_warp, x, G.screenSize.y / 2, false, false, 0.0, originRel: new Vec(1, 0.5), blend: BlendMode.Screen);
        BGComponents.RegularGlowMono(g, new Vec(-1400, 0) * g.state.map.age, g.state.map.GetVanillaGlowColor());
        g.state.shake = 1.0;
        Draw.Sprite(Spr.bg_warp_glow, G.screenSize.x / 2, G.screenSize.y / 2, false, false, 0.0, null, new Vec(0.5, 0.5), new Vec(500, y), null, null, blend: BlendMode.Screen, samplerState: SamplerState.LinearClamp);
    }
}
