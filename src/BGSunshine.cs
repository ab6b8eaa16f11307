/// <summary>
/// Draws a nebula, stars and glow in map colours, scrolling left at 12 px per second of game time
/// and ignoring the caller's offset. On top come a sprite chosen by whether the locale is "en", two
/// cat sprites when a feature flag is set, and a large glow centred off-screen at x = 1000.
/// </summary>
public class BGSunshine : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		MapBase map = g.state.map;
		offset = new Vec(g.state.time * -12.0, 0.0);
		Draw.Fill(map.GetPrimaryColor());
		BGComponents.RegularNebula(g, offset, map.GetPrimaryColor());
		BGComponents.NormalStars(g, t, offset);
		BGComponents.RegularGlowMono(g, offset, map.GetVanillaGlowColor());
		Draw.Sprite(DB.currentLocale.locale == "en" ? Spr.bg_sunshine : Spr.bg_sunshine_it, 328.0, 0.0);
		if (FeatureFlags.YouHaveSunshineSavegames)
		{
			Draw.Sprite(Spr.bg_cats_peach_0, 450.0, 106.0);
			Draw.Sprite(Spr.bg_cats_yammy_0, 350.0, 170.0, flipX: true);
		}
		Glow.Draw(new Vec(1000.0, 0.0), 3000.0, map.GetPrimaryColor().gain(1.0));
	}
}
