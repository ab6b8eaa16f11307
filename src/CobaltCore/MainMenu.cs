/*
 * Main menu route drawn over the current game route: Render either draws an open sub-screen or
 * lays out a vertical stack of buttons, and OnMouseDown acts on the pressed button's key. The
 * abandon button runs a hold-to-confirm timer. OnMouseDown starts it, each Render frame advances
 * it while the mouse or gamepad A stays held, releasing clears it, and passing
 * ABANDON_TIMER_DURATION calls CommitAbandon. Sub-screens are closed through TryCloseSubRoute, and
 * the static _lastSelected carries the gamepad focus back to their button.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using FSPRO;
using torberel.text;
using System.Diagnostics;


namespace CobaltCore;

public partial class MainMenu : Route, OnInputPhase, OnMouseDown
{
	/// <summary>
	/// While non-null, Render draws only this route and skips the whole menu, including the abandon
	/// timer.
	/// </summary>
	public Route subRoute;

	/// <summary>
	/// Seconds the abandon button has been held; null means no hold is in progress.
	/// </summary>
	public double? abandonTimer;
	const double ABANDON_TIMER_DURATION = 3;
    /// <summary>
    /// Static, so the remembered button is shared by every MainMenu instance.
    /// </summary>
    private static UIKey? _lastSelected;

    public override void Render(G g)
	{
		if (subRoute != null)
		{
			subRoute.Render(g);
			return;
		}

		var abandonTimerText = Loc.T("run.abandonTimer", "3... 2... 1...!");
		// Shows a prefix of the countdown text that grows with the hold. With the 15-character
		// default and a timer of 1.0, Math.Ceiling(1.0 * 15 / 3) = 5 characters ("3... ") are
		// shown. The timer is never stored above ABANDON_TIMER_DURATION, because crossing it
		// commits and returns, so the span stays in range.
		var abandonString = abandonTimer != null ? $" <c=downside>{abandonTimerText.AsSpan(0, (int)Math.Ceiling(abandonTimer!.Value * abandonTimerText.Length / ABANDON_TIMER_DURATION))}</c>" : "";

		// Letting go of both the mouse and A cancels the hold. Because the string above is already
		// built, this frame still shows the old countdown.
		if (!Input.mouseLeft && !Input.GetGpHeld(Btn.A))
			abandonTimer = null;
		if (abandonTimer != null)
		{
			abandonTimer += g.dt;
			if (abandonTimer > ABANDON_TIMER_DURATION)
			{
				CommitAbandon(g);
				return;
			}
		}
        // Applied once, and only when the gamepad is the active input, then cleared.
        if (_lastSelected is UIKey key && Input.gamepadIsActiveInput) {
            Input.currentGpKey = key;
            _lastSelected = null;
        }

		int margins = 20;
		int itemX = 10;
		// Abandoning needs a started game and a living ship, and either debug mode or the story
		// var "Core_2" having been seen; any demo mode allows it regardless.
		bool canAbandon = g.state.storyVars.hasStartedGame && g.state.ship.hull > 0 && (FeatureFlags.Debug || g.state.storyVars.HasEverSeen("Core_2"));
		if (FeatureFlags.Demo != null)
			canAbandon = true;
		bool canSeeCodex = g.state.storyVars.hasStartedGame || FeatureFlags.Debug; // dont show this unless started game
		// The box is anchored at y 130 and all items are placed relative to it; passing this as
		// onInputPhase routes back and escape presses to OnInputPhase.
		var box = g.Push(null, new Rect(0, 130, 0, 0), onInputPhase: this);
		
		SharedArt.DrawCore(g, showCobalt: true, new Vec(60, 0));

		// background
		Draw.Sprite(Spr.cockpit_main_menu_bg, 0, 0, false, false, 0, null, null, new Vec(1, 120));
		Draw.Sprite(id: Spr.hero_logo_with_post_flipped,
			box.rect.x + margins - 2, box.rect.y - 105);
		
		// version number
		var nextVersionLine = DB.Join("\nv", "1.0.0");
		Draw.Text(
			nextVersionLine,
			box.rect.x + margins,
			box.rect.y - 19,
			color: Colors.gameVersion,
			dropShadow: Colors.black,
			dropShadowBlendMode: BlendMode.Screen
		);
		// offsetY stacks the items: 33 below the big play button, 20 below abandon, and 19 below
		// each other small item.
		int offsetY = 0;
		var buttonResult = SharedArt.MenuItem(g, new Vec(itemX, offsetY), width: 180, isBig: true,
			UK.menu_play, g.state.storyVars.hasStartedGame
				? Loc.T("mainMenu.continue", "CONTINUE")
				: Loc.T("mainMenu.play", "PLAY"),
			onMouseDown: this
		);
		offsetY += 33;

		var slotSummary = g.state.GetSlotSummary();
		// The slot summary sits just under the play button and gets a white outline while that
		// button is hovered.
		Draw.Text(
			slotSummary,
			box.rect.x + 20,
			box.rect.y + (float)offsetY - 9,
			color: Colors.textMain,
			outline: !buttonResult.isHover ? null : Colors.white
		);

		if (canAbandon)
		{
			SharedArt.MenuItem(g, new Vec(itemX, offsetY), width: 180, isBig: false,
				UK.menu_abandon, Loc.T("mainMenu.abandonRun", "ABANDON RUN") + abandonString,
				onMouseDown: this
			);
			offsetY += 20;
		}
		

		// The PAX demo hides everything except play and abandon; NX additionally hides the exit
		// button and the community link.
		if (FeatureFlags.Demo != DemoMode.PAX)
		{
			if (canSeeCodex)
			{
				SharedArt.MenuItem(g, new Vec(itemX, offsetY), width: 180, isBig: false,
					UK.menu_codex, Loc.T("mainMenu.codex", "CODEX"),
					onMouseDown: this
				);
				offsetY += 19;
			}
			
			SharedArt.MenuItem(g, new Vec(itemX, offsetY), width: 180, isBig: false,
				UK.menu_profile, Loc.T("mainMenu.profileSelect", "PROFILE SELECT"),
				onMouseDown: this
			);
			offsetY += 19;

			SharedArt.MenuItem(g, new Vec(itemX, offsetY), width: 180, isBig: false,
				UK.menu_settings, Loc.T("mainMenu.settings", "SETTINGS"),
				onMouseDown: this
			);
			offsetY += 19;

			if (!FeatureFlags.NX)
				SharedArt.MenuItem(g, new Vec(itemX, offsetY), width: 180, isBig: false,
					UK.menu_quit, g.state.storyVars.hasStartedGame
						? Loc.T("mainMenu.saveAndExit", "SAVE + EXIT")
						: Loc.T("mainMenu.exit", "EXIT"),
					onMouseDown: this
				);
		}

		if (!FeatureFlags.NX && FeatureFlags.Demo != DemoMode.PAX)
		{
			SharedArt.ButtonText(g, new Vec(405, -117), UK.menu_discord, Loc.T("mainMenu.discord", "DISCORD\nSERVER!"), null, null, false, this, null, null, null, null, true);
		}

		// Matches the g.Push above.
		g.Pop();
	}

	/// <summary>
	/// Setting hull to 0 lets the run end through the normal death path. Where the route may stay on
	/// screen with the hull at zero (CanBeDeadHere), or in the finale fight, it goes to new-run
	/// options instead.
	/// </summary>
	void CommitAbandon(G g)
	{
		bool valid = true;
		if (g.state.route.CanBeDeadHere())
			valid = false;
		if (g.state.route is Combat c
			&& c.otherShip.ai is FinaleFrienemy)
			valid = false;
		if (valid)
		{
			g.state.ship.hull = 0;
			g.state.routeOverride = null;
			// A combat route's own routeOverride is cleared as well as the state's.
			if (g.state.route is Combat c1)
			{
				c1.routeOverride = null;
			}

			g.CloseRoute(this);
			return;
		}

		// Not valid to die here: the menu still closes, and the state moves to new-run options.
		g.CloseRoute(this);
		g.state.ChangeRoute(() => new NewRunOptions());
	}

	public static void TryOpenWebsiteLink(string url)
    {
        try
        {
            // UseShellExecute lets the operating system open the URL with its default handler.
            // Failures are only logged, so a missing handler does not crash the menu.
            Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            Log.Line(ex);
        }
    }

	public void OnMouseDown(G g, Box b)
	{
		if (b.key == UK.menu_play)
		{
			Audio.Play(FSPRO.Event.Click);
			// The menu only covers the state's route, so closing it continues the run; a new
			// profile's first run was already set up by State.NewGame.
			g.CloseRoute(this);
		}
		if (b.key == UK.menu_abandon)
		{
			// Render counts the hold up from here and calls CommitAbandon after
			// ABANDON_TIMER_DURATION.
			Audio.Play(FSPRO.Event.Click);
			abandonTimer = 0.0;
		}
		// Screens opened from here remember the button, so Render restores the gamepad focus on
		// return.
		if (b.key == UK.menu_codex)
		{
			Audio.Play(FSPRO.Event.Click);
			_lastSelected = b.key;
			subRoute = new Codex();
		}
		if (b.key == UK.menu_profile)
		{
			Audio.Play(FSPRO.Event.Click);
			_lastSelected = b.key;
			subRoute = new ProfileSelect();
		}
		if (b.key == UK.menu_settings)
		{
			Audio.Play(FSPRO.Event.Click);
			_lastSelected = b.key;
			subRoute = new SettingsRoute();
		}
		if (b.key == UK.menu_quit)
		{
			Audio.Play(FSPRO.Event.Click);
			g.state.SaveIfRelease();
			g.mg.Exit();
		}
		if (b.key == UK.menu_discord)
		{
			Audio.Play(FSPRO.Event.Click);
			TryOpenWebsiteLink(FeatureFlags.DiscordUrl);
		}
	}

	public void OnInputPhase(G g, Box b)
	{

		// Consuming the press keeps other handlers from also reacting to the same B, Escape or
		// Start press in this frame.
		if (Input.GetGpDown(Btn.B, consume: true) || Input.GetKeyDown(Keys.Escape, consume: true) || Input.GetGpDown(Btn.Start, consume: true))
			g.CloseRoute(this);
	}

	public override bool TryCloseSubRoute(G g, Route r, object? arg)
	{
		if (subRoute == r)
		{
			subRoute = null;
			return true;
		}
		// If the route being closed is not this menu's direct sub-screen, the request is handed
		// down the chain of sub-screens, and false is returned when there is none.
		return subRoute?.TryCloseSubRoute(g, r, arg) ?? false;
	}
}
