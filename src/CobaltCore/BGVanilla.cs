/*
 * Paints a layered background from back to front: a solid primary-colour fill, an optional nebula,
 * stars, optional planets, and at most one midground art piece picked by midgroundArt. Haze is
 * added only when the nebula and the space station are both active. A fixed sprite is added during
 * combat when the other ship's AI is a FootballFoe, and a glow is drawn last. The public fields
 * only switch layers on or off; Render reads them every call.
 */
using System;
using FSPRO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class BGVanilla : BG
{
    public Color? overridePrimaryColor;
    public override void Render(G g, double t, Vec offset)
    {
	    // A non-null overridePrimaryColor always wins; only null falls back to the map's colour.
	    var normalColor = overridePrimaryColor ?? g.state.map.GetPrimaryColor();
	    Draw.Fill(normalColor);
	    if (renderNebula) BGComponents.RegularNebula(g, offset, normalColor);

	    BGComponents.NormalStars(g, t, offset);

	    // Planets are tinted halfway between white and the normalized primary colour.
	    if (showPlanets) BGComponents.Planets(g, offset, Color.Lerp(Colors.white, normalColor.normalize(), 0.5));

	    // Each check compares the same enum value, so at most one midground piece draws. All but
	    // Asteroids receive the colour passed through gain(0.7).
	    if (midgroundArt == MidgroundArt.Asteroids) BGComponents.Asteroids(g, offset, normalColor);
	    if (midgroundArt == MidgroundArt.SpaceStation) BGComponents.SpaceStation(g, offset, normalColor.gain(0.7));
	    if (midgroundArt == MidgroundArt.ScrapField) BGComponents.ScrapField(g, offset, normalColor.gain(0.7));
	    if (midgroundArt == MidgroundArt.JaggedRocks) BGComponents.JaggedRocks(g, offset, normalColor.gain(0.7));
	    if (midgroundArt == MidgroundArt.PlayerShipHusks) BGComponents.PlayerShipHusks(g, offset, normalColor.gain(0.7));

	    if (renderNebula && midgroundArt == MidgroundArt.SpaceStation)
        {
	        // The haze offset moves by 24 on y per unit of t.
	        BGComponents.FGHaze(g, offset + new Vec(0, t * 24), normalColor.gain(2).fadeAlpha(0.125));
        }

	    // The Floor(x + 0.5) term rounds offset.x to the nearest whole number before adding 228.
	    // For example, 3.6 becomes 4, so the sprite lands at x 232.
	    if (g.state.route is Combat { otherShip.ai: FootballFoe }) Draw.Sprite(Spr.bg_sport_location, Math.Floor(offset.x + 0.5) + 228, 47);
	    
	    BGComponents.RegularGlowMono(g, offset, g.state.map.GetVanillaGlowColor());
    }

    

    public bool showPlanets;
    /// <summary>
    /// The nebula is on by default, which also enables the haze check above.
    /// </summary>
    public bool renderNebula = true;

    public MidgroundArt midgroundArt;
}
