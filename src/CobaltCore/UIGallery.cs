/*
 * Shows sample buttons: one sprite button and two text buttons. Each is keyed by UK.test plus a
 * running counter, so their keys are 0, 1 and 2.
 */
using torberel.text;

namespace CobaltCore
{
	public class UIGallery : Route, OnMouseDown
	{
		public override bool GetShowCockpit() => false;

		/// <summary>
		/// Left empty, so clicking a sample button has no effect.
		/// </summary>
		public void OnMouseDown(G g, Box b)
		{
		}

		public override void Render(G g)
		{
			int c = 0;
			SharedArt.ButtonSprite(g, new Rect(50, 50, 61, 25), new UIKey(UK.test, c++), Spr.buttons_duh_cmon_sprite_buttons_plain_on, Spr.buttons_duh_cmon_sprite_buttons_plain_press_on, onMouseDown: this);


			SharedArt.ButtonText(g, new Vec(50, 80), new UIKey(UK.test, c++), "Text Button", null, null, false, this, Spr.buttons_base_gray, Spr.buttons_base_gray_on, null, null, false);		
			SharedArt.ButtonText(g, new Vec(50, 110), new UIKey(UK.test, c++), "Down state", null, null, false, this, Spr.buttons_base_gray, Spr.buttons_base_gray_on, null, null, false, false, false, true);
		}
	}
}
