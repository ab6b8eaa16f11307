/*
 * Paints a warm brown scene of stars, a large glow, several stations and two hovering ships, drawn
 * back to front. The caller's offset is discarded, so nothing shifts with it. One base color tints
 * the fill and every sprite, and gain dims the more distant pieces.
 */
using System;
using static System.Net.WebRequestMethods;

namespace CobaltCore;

public class BGCrime : BG
{
    public override void Render(G g, double t, Vec offset)
    {
        var map = g.state.map;

        // Discards the caller's offset, so the stars and glow below ignore it.
        offset = new Vec();

        Color color = new Color(0.3, 0.15, 0.05, 1).gain(0.8);
        Draw.Fill(color);

        BGComponents.NormalStars(g, t, offset);

        BGComponents.RegularGlowMono(g, offset, color);

        var glowColor = new Color(1, 0.5, 0.2, 1).gain(1.2);
        BGComponents.BigGlowingStar(new Vec(0, 0), glowColor);

        Draw.Sprite(Spr.bg_space_station_alt, -90, 150, flipX: true, originRel: new Vec(0.5, 0.5), color: color);

        Draw.Sprite(Spr.bg_space_station_alt, 0, 350, originRel: new Vec(0.5, 0.5), color: color.gain(0.5));

        // Both ships bob on g.state.time rather than t. Their rates differ (2 against 1.7), so
        // they drift out of step, each by at most one unit.
        Draw.Sprite(Spr.bg_hover_ship_a, 90, 155 + Math.Sin(g.state.time * 2), originRel: new Vec(0.0, 1.0), color: color.gain(0.5));
        Draw.Sprite(Spr.bg_hover_ship_b, 120, 165 + Math.Sin(g.state.time * 1.7), originRel: new Vec(0.0, 1.0), color: color.gain(0.5));

        Draw.Sprite(Spr.bg_drake_batboy_meetup, 90, 175, originRel: new Vec(0.0, 1.0), color: color.gain(0.5));

        // Drawn after the nearer ships, so this station covers anything that overlaps it.
        Draw.Sprite(Spr.bg_space_station_alt, 400, 0, originRel: new Vec(0.5, 0.5), color: color);

        Draw.Sprite(Spr.bg_crime_station, 365, 100, originRel: new Vec(0.5, 0.5), color: color.gain(0.8));
    }
}
