/*
 * Actions run against the game object G; GChangeLocale stores locale and font choice in settings,
 * then applies both through DB.SetLocale.
 */
namespace CobaltCore;

public class GAction
{
	public virtual void Execute(G g)
	{
	}
}

public class GChangeLocale : GAction
{
	public string locale;
	public bool highResFont;

	public override void Execute(G g)
	{
		g.settings.locale = locale;
		g.settings.highResFont = highResFont;
		DB.SetLocale(g.settings.locale, g.settings.highResFont);
	}
}
