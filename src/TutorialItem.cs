/*
 * Holds one tutorial blurb's text key, placement, optional focus spotlight and dismissal
 * requirements, and draws it when Tutorial.Render passes the seconds since it appeared.
 */
using Microsoft.Xna.Framework.Graphics;

public class TutorialItem
{
	public double order;

	public string key;

	public string? textKeyOverride;

	public Vec pos;

	public BlurbDir dir;

	public double align;

	public Vec? focusPos;

	public Vec? focusSize;

	public UIKey? allowBoxKey;

	public Btn? allowBtn;

	public bool showStem;

	/// <summary>
	/// Over the first SHADOW_ANIM_TIME seconds the spotlight shrinks from 0.15 to 0.1 of focusSize
	/// while its black fades in from 0 to 0.6 alpha; at 0.125 s it is at 0.125 scale and 0.3 alpha.
	/// </summary>
	public void Render(G g, double timeShown)
	{
		if (focusPos.HasValue)
		{
			Vec valueOrDefault = focusPos.GetValueOrDefault();
			Draw.Sprite(Spr.miscUI_tutorial_focus, (int)valueOrDefault.x, (int)valueOrDefault.y, flipX: false, flipY: false, 0.0, null, new Vec(0.5, 0.5), focusSize * Mutil.RemapClamped(0.0, Tutorial.SHADOW_ANIM_TIME, 0.15, 0.1, timeShown), null, Colors.black.fadeAlpha(Mutil.RemapClamped(0.0, Tutorial.SHADOW_ANIM_TIME, 0.0, 0.6, timeShown)), null, SamplerState.LinearClamp, null);
		}
		// The continue prompt is appended only when neither allowBoxKey nor allowBtn is set, which
		// matches the click-to-dismiss case in Tutorial.DoInput.
		string text = (!allowBoxKey.HasValue && !allowBtn.HasValue) ? (Loc.T("tutorial." + (textKeyOverride ?? key)) + GetContinueString()) : Loc.T("tutorial." + (textKeyOverride ?? key));
		Rect rect = Blurbs.Render(g, text, (int)pos.x, (int)pos.y, dir, align, null, Colors.textBold, Colors.textChoice * new Color(1.0, 0.75, 0.75), null, showStem);
		bool flag = true;
		// The character sprite is drawn bottom-anchored at the blurb's left edge, except in combat
		// against TheCobalt.
		if (g.state.route is Combat combat && combat.otherShip.ai is TheCobalt)
		{
			flag = false;
		}
		if (flag)
		{
			Draw.Sprite(Spr.characters_comp_comp_neutral_0, rect.x, rect.y + 6.0, flipX: false, flipY: false, 0.0, null, new Vec(0.0, 1.0));
		}
	}

	/// <summary>
	/// The Standard platform uses the mouse wording; other platforms get the controller wording
	/// with their confirm-button text, and unlisted platforms fall back to the Xbox text.
	/// </summary>
	private static string GetContinueString()
	{
		string localizationKey = ((PlatformIcons.GetPlatform() == Platform.Standard) ? "tutorial.dismiss_mouse" : "tutorial.dismiss_controller");
		return "\n<c=clickToContinue>" + Loc.T(localizationKey, true, PlatformIcons.GetPlatform() switch
		{
			Platform.NX => Loc.T("controller.nx.a"), 
			Platform.Xbox => Loc.T("controller.xbox.aMuted"), 
			Platform.PS => Loc.T("controller.ps.x"), 
			_ => Loc.T("controller.xbox.aMuted"), 
		}) + "</c>";
	}
}
