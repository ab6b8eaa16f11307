/*
 * Draws the settings menu as a column of rows and turns clicks and back inputs into changes on
 * g.settings. Render lays out each row with MkItem, MkItemVolume or MkItemRotator, and each row
 * pushes a keyed box with this route as its mouse handler. OnMouseDown switches on the clicked key
 * to flip a setting, step a volume, or cycle the locale or controller icons. Locale and pixel-font
 * changes are sent as a dispatched GChangeLocale; the other changes are written straight into
 * g.settings. LeaveScreen saves, logs and closes the route. While subRoute is set, it is drawn
 * instead of the menu until TryCloseSubRoute clears it.
 */
using System;
using torberel.text;


namespace CobaltCore
{
	public partial class SettingsRoute : Route, OnInputPhase, OnMouseDown
	{
		public const int WIDTH = 300;
		public const int SLOT_HEIGHT = 20;
		public const int HEIGHT = 60;

		/// <summary>
		/// When set, Render draws only this route and skips the menu.
		/// </summary>
		public Route? subRoute;

		/// <summary>
		/// Inset of a row's label from its left edge and, in MkItem, of its value from its right
		/// edge.
		/// </summary>
		const int LPAD = 10;

		public override void Render(G g)
		{
			if (subRoute != null)
			{
				subRoute.Render(g);
				return;
			}

			Draw.Fill(Colors.black);

			g.Push(null, new Rect(240, 0, 480, 270), null, false, false, false, ReticleMode.Quad, null, null, this);
			{
				Draw.Text(Loc.T("settings.title", "SETTINGS"), 240, 13, DB.stapler, Colors.textMain, null, null, null, TAlign.Center);

				// Rows start at offset 2, so the first row sits at y 40, below the title. Each row
				// bumps offset, so rows left out by a flag leave no gap. For example, with
				// Localization on, locale "en", not NX and no controller options, the rows fall at
				// 40, 60, 80, 100, 120, 140, 160, 180, 200 and 220 for Back.
				var baseHeight = SLOT_HEIGHT;
				var offset = 2;

				// A value is wrapped in the downside tag when it is zero or muted. Music is also
				// tagged when only the main mute is on.
				MkItemVolume(g, baseHeight * offset++, UK.settings_volume, UK.settings_volume_up, UK.settings_volume_down, UK.settings_volume_mute, Loc.T("settings.mainVolume", "Main Volume"), g.settings.volume == 0 || g.settings.mute ? $"<c=downside>{g.settings.volume}</c>" : $"{g.settings.volume}", !g.settings.mute);
				MkItemVolume(g, baseHeight * offset++, UK.settings_sfxVolume, UK.settings_sfxVolume_up, UK.settings_sfxVolume_down, null, Loc.T("settings.sfxVolume", "- SFX"), g.settings.sfxVolume == 0 || g.settings.mute ? $"<c=downside>{g.settings.sfxVolume}</c>" : $"{g.settings.sfxVolume}");
				MkItemVolume(g, baseHeight * offset++, UK.settings_musicVolume, UK.settings_musicVolume_up, UK.settings_musicVolume_down, UK.settings_musicVolume_mute, Loc.T("settings.musicVolume", "- Music"), g.settings.musicVolume == 0 || g.settings.mute || g.settings.muteMusic ? $"<c=downside>{g.settings.musicVolume}</c>" : $"{g.settings.musicVolume}", !g.settings.muteMusic);

				if (FeatureFlags.Localization)
				{
					// Shows "???" when the saved locale is not among the available ones.
					var visibleLocale = LocaleDetect.GetAvailableLocales().Find(ld => ld.code == g.settings.locale)?.native ?? "???";
					MkItemRotator(g, baseHeight * offset++, UK.settings_locale, UK.settings_locale_down, UK.settings_locale_up, Loc.T("settings.language", "Language"), visibleLocale, 120);
				}

				if (g.settings.locale == "en")
				{
					// ON is shown when highResFont is false, so the row reads as the pixel font
					// being in use.
					MkItem(g, UK.settings_pixelFont, baseHeight * offset++, "Pixel Font", !g.settings.highResFont ? "ON" : "<c=downside>OFF</c>", this);
				}

				if (!FeatureFlags.NX)
					MkItem(g, UK.settings_fullscreen, baseHeight * offset++, Loc.T("settings.fullscreen", "Fullscreen"), g.settings.fullscreen ? Loc.T("settings.fullscreen.on", "ON") : $"<c=downside>{Loc.T("settings.fullscreen.off", "OFF")}</c>", this);

				MkItem(g, UK.settings_reduceMotion, baseHeight * offset++, Loc.T("settings.motion", "Background Motion"), g.settings.reduceMotion ? $"<c=downside>{Loc.T("settings.motion.reduced", "REDUCED")}</c>" : Loc.T("settings.motion.normal", "NORMAL"), this);
				MkItem(g, UK.settings_screenshake, baseHeight * offset++, Loc.T("settings.screenshake", "Screenshake"), g.settings.noScreenshake ? $"<c=downside>{Loc.T("settings.screenshake.off", "OFF")}</c>" : Loc.T("settings.screenshake.on", "ON"), this);
				MkItem(g, UK.settings_rumble, baseHeight * offset++, Loc.T("settings.rumble", "Rumble"), g.settings.rumble ? Loc.T("settings.rumble.on", "ON") : $"<c=downside>{Loc.T("settings.rumble.off", "OFF")}</c>", this);
				if (FeatureFlags.ControllerOptions)
					MkItemRotator(g, baseHeight * offset++, UK.settings_controllerIcons, UK.settings_controllerIcons_down, UK.settings_controllerIcons_up, Loc.T("settings.controllerIcons", "Controller Icons"), g.settings.controllerIcons switch { Platform.Xbox => Loc.T("settings.controllerIcons.xbox", "Xbox"), Platform.NX => Loc.T("settings.controllerIcons.nx", "Switch"), Platform.PS => Loc.T("settings.controllerIcons.ps", "PS"), _ => Loc.T("settings.controllerIcons.auto", "Auto") }, 90);
				MkItem(g, UK.settings_back, baseHeight * offset++, Loc.T("uiShared.btnBack"), "", this);
			}
			g.Pop();
		}

		public void LeaveScreen(G g)
		{
			// Settings are saved before the route closes. Back, gamepad B and Escape all end here.
			g.settings.Save();
			Analytics.Log(g.state, "settingsSave", g.settings);
			g.CloseRoute(this);
		}

		public static void MkItem(G g, UIKey key, int offsetY, string label, string value, OnMouseDown onMouseDown, Color? labelColor = null, Color? valueColor = null)
		{
			// The row spans WIDTH centred on x 0 of its parent and is SLOT_HEIGHT tall. The label
			// is left-aligned and the value right-aligned, each LPAD from its edge.
			Box button = g.Push(key, new Rect(-WIDTH / 2.0, offsetY, WIDTH, SLOT_HEIGHT), null, autoFocus: false, !Input.gamepadIsActiveInput, gamepadUntargetable: false, ReticleMode.Quad, onMouseDown);
			if (button.IsHover())
			{
				Draw.Rect(button.rect.x, button.rect.y, button.rect.w, button.rect.h, Colors.menuHighlightBox.gain(0.5), BlendMode.Screen);
			}
			Vec xy = button.rect.xy;
			Draw.Text(label, xy.x + LPAD, xy.y + 5.0, DB.thicket, labelColor ?? (button.IsHover() ? Colors.textChoiceHoverActive : Colors.textMain));
			Draw.Text(value, xy.x + WIDTH - LPAD, xy.y + 5.0, DB.thicket, valueColor ?? (button.IsHover() ? Colors.textChoiceHoverActive : Colors.textMain), null, null, null, TAlign.Right);
			g.Pop();
		}

		public static void OnAdvanceLocale(G g, int dir)
		{
			var locales = LocaleDetect.GetAvailableLocales();
			// An unknown saved locale counts as index 0, so stepping up from it lands on index 1
			// of a list of two or more.
			var at = locales.FindIndex(ld => ld.code == g.settings.locale);
			if (at < 0) at = 0;
			// The current highResFont is passed along, so only the locale changes.
			g.Dispatch(new GChangeLocale() { locale = locales[Mutil.Mod(at + dir, locales.Count)].code, highResFont = g.settings.highResFont });
		}

		public static void OnAdvanceControllerIcons(G g, int dir)
		{
			// Positions are 0 for Auto (null) and i + 1 for availableControllerIcons[i], giving
			// Count + 1 stops. A value missing from the list gives IndexOf -1, which becomes
			// position 0. With three icons, stepping up from the last one gives Mod(4, 4) = 0,
			// back to Auto.
			var oldIndex = g.settings.controllerIcons == null ? 0 : (DB.availableControllerIcons.IndexOf(g.settings.controllerIcons.Value) + 1);
			var newIndex = Mutil.Mod(oldIndex + dir, DB.availableControllerIcons.Count + 1);
			g.settings.controllerIcons = newIndex == 0 ? null : DB.availableControllerIcons[newIndex - 1];
		}

		/// <summary>
		/// A volume row: the label, then the mute box (when the row has one, checked while the
		/// sound plays) and the down and up arrows around the value, as MkItemRotator lays out.
		/// </summary>
		void MkItemVolume(G g, int offsetY, UK key, UK upKey, UK downKey, UK? muteKey, string label, string value, bool soundOn = true)
		{
			MkItemRotator(g, offsetY, key, downKey, upKey, label, value, 30);
			if (muteKey is UK mute)
			{
				// 68 is the row's -150 plus 218, just left of the down arrow for a 30 wide value.
				Box box = g.Push(mute, new Rect(68.0, offsetY + 5, 9.0, 9.0), onMouseDown: this);
				Draw.Sprite(soundOn ? Spr.checkbox_normal_on : Spr.checkbox_normal_off, box.rect.x, box.rect.y, false, false, color: box.IsHover() ? Colors.white : Colors.buttonBoxNormal);
				g.Pop();
			}
		}

		/// <summary>
		/// A row like MkItem's whose value is stepped by a down and an up arrow. The value is centred
		/// in a space width wide between the arrows, which end 10 px inside the row's right edge.
		/// </summary>
		void MkItemRotator(G g, int offsetY, UK key, UK downKey, UK upKey, string label, string value, int width)
		{
			// The row box only carries the key; the arrows take the clicks.
			Vec xy = g.Push(key, new Rect(-WIDTH / 2.0, offsetY, WIDTH, SLOT_HEIGHT)).rect.xy;
			Draw.Text(label, xy.x + LPAD, xy.y + 5.0, DB.thicket, Colors.textMain);
			// For width 30, the down arrow sits at 232, the value is centred at 261 and the up
			// arrow spans 276 to 290. For the language row, at width 120, the down arrow sits at
			// 142.
			MkArrow(g, downKey, 276 - width - 14, "<");
			Draw.Text(value, xy.x + 276 - width / 2.0, xy.y + 5.0, DB.thicket, Colors.textMain, null, null, null, TAlign.Center);
			MkArrow(g, upKey, 276, ">");
			g.Pop();
		}

		void MkArrow(G g, UK key, int x, string arrow)
		{
			// The arrow is pushed inside the row box, so x is measured from the row's left edge.
			// It is 2 px down and 16 tall within the 20 px row.
			Box button = g.Push(key, new Rect(x, 2.0, 14.0, 16.0), onMouseDown: this);
			if (button.IsHover())
			{
				Draw.Rect(button.rect.x, button.rect.y, button.rect.w, button.rect.h, Colors.menuHighlightBox.gain(0.5), BlendMode.Screen);
			}
			Draw.Text(arrow, button.rect.x + 7.0, button.rect.y + 3.0, DB.thicket, button.IsHover() ? Colors.textChoiceHoverActive : Colors.textMain, null, null, null, TAlign.Center);
			g.Pop();
		}

		public void OnMouseDown(G g, Box b)
		{
			// Only keyed boxes pass this check. The click sound then plays before any key is
			// matched.
			if (b.key is not UIKey key)
				return;
			Audio.Play(FSPRO.Event.Click);
			// Volumes run 0 to 10, the range G.UpdateAudio hands to Audio.SetVolume every frame;
			// MG applies fullscreen on its next frame, and GChangeLocale calls DB.SetLocale
			// between frames.
			switch (key.k)
			{
				case UK.settings_volume_up: g.settings.volume = Math.Min(g.settings.volume + 1, 10); break;
				case UK.settings_volume_down: g.settings.volume = Math.Max(g.settings.volume - 1, 0); break;
				case UK.settings_volume_mute: g.settings.mute = !g.settings.mute; break;
				case UK.settings_sfxVolume_up: g.settings.sfxVolume = Math.Min(g.settings.sfxVolume + 1, 10); break;
				case UK.settings_sfxVolume_down: g.settings.sfxVolume = Math.Max(g.settings.sfxVolume - 1, 0); break;
				case UK.settings_musicVolume_up: g.settings.musicVolume = Math.Min(g.settings.musicVolume + 1, 10); break;
				case UK.settings_musicVolume_down: g.settings.musicVolume = Math.Max(g.settings.musicVolume - 1, 0); break;
				case UK.settings_musicVolume_mute: g.settings.muteMusic = !g.settings.muteMusic; break;
				case UK.settings_locale_down: OnAdvanceLocale(g, -1); break;
				case UK.settings_locale_up: OnAdvanceLocale(g, 1); break;
				// The pixel font goes through GChangeLocale with the same locale, so the font
				// flips and the locale stays the same.
				case UK.settings_pixelFont: g.Dispatch(new GChangeLocale { locale = g.settings.locale, highResFont = !g.settings.highResFont }); break;
				case UK.settings_fullscreen: g.settings.fullscreen = !g.settings.fullscreen; break;
				case UK.settings_reduceMotion: g.settings.reduceMotion = !g.settings.reduceMotion; break;
				case UK.settings_screenshake: g.settings.noScreenshake = !g.settings.noScreenshake; break;
				case UK.settings_rumble: g.settings.rumble = !g.settings.rumble; break;
				case UK.settings_controllerIcons_down: OnAdvanceControllerIcons(g, -1); break;
				case UK.settings_controllerIcons_up: OnAdvanceControllerIcons(g, 1); break;
				case UK.settings_back: LeaveScreen(g); break;
			}
		}

		public void OnInputPhase(G g, Box b)
		{
			// Both inputs are consumed, so the same press is not handled again elsewhere.
			if (Input.GetGpDown(Btn.B, consume: true) || Input.GetKeyDown(Microsoft.Xna.Framework.Input.Keys.Escape, consume: true))
				LeaveScreen(g);
		}

		public override bool TryCloseSubRoute(G g, Route r, object? arg)
		{
			// Returns true only for the current subRoute. Clearing it lets Render draw the menu
			// again.
			if (r == subRoute)
			{
				subRoute = null;
				return true;
			}
			return false;
		}

	}
}
