using torberel.text;
using Microsoft.Xna.Framework.Input;
using System.Linq;
using System.Runtime.CompilerServices;

namespace CobaltCore
{
	public class Splash : Route, OnMouseDown
	{
		public const double SPLASH_MAX_TIME = 5;
		public const double PRE_FADE_IN_TIME = 0.5;
		public const double FADE_IN_TIME = 1.0;
		public double timer;

		public override void Render(G g)
		{
			timer += g.dt;

			if (Input.GetKeyDown(Keys.Space) || Input.GetKeyDown(Keys.Enter) || Input.GetKeyDown(Keys.Escape) || timer> SPLASH_MAX_TIME || Input.GetGpDown(Btn.Any))
				ExitSplash(g);

			g.Push(UK.splash, G.screenRect, onMouseDown: this);

			// Alpha stays 0 for the first 0.5 s, then rises over 1 s; at timer 1.0, t is 0.5.
			var t = Mutil.Clamp((timer - PRE_FADE_IN_TIME) / FADE_IN_TIME, 0, 1);

			if (FeatureFlags.NX)
				Draw.Fill(Colors.black);

			Draw.Sprite(Spr.hero_hero_static, 129, 85, color: new Color(1, 1, 1,t));
			Draw.Text(Loc.T("splash.copyright", "Copyright 2023 Lumen Hollow Studio"), 352, 187, color: Colors.textMain.gain(t), align: TAlign.Right);
			
			g.Pop();
		}

		public void OnMouseDown(G g, Box b)
			=> ExitSplash(g);

		private void ExitSplash(G g)
		{
			
			// The main menu opens profile selection first when no game state exists yet.
			g.metaRoute = new MainMenu()
			{
				subRoute = g.state == null ? new ProfileSelect() : null
			};
		}
	}
}
