/*
 * Drives the main menu, its settings screen and the end-of-run screens without a window. It builds
 * a G by hand and passes fake clicks to each route's OnMouseDown, then checks which route is open
 * and what settings hold. The settings test saves to a fresh temporary folder and restores the old
 * save location afterwards, so real saves are untouched. The death test steps State.Update frame
 * by frame until the Defeat route appears.
 */
using Xunit;

namespace Tests;

/// <summary>The menu and run-end screens answer the keys they push, with no window.</summary>
public class MenuTests
{
	/// <summary>
	/// xUnit makes a new instance for every test, so the Lazy makes sure the database is set up
	/// only once. The flag is set first so it is already in place when InitSync runs.
	/// </summary>
	static readonly Lazy<bool> init = new(() =>
	{
		DB.TESTS_ARE_RUNNING = true;
		DB.InitSync();
		return true;
	});

	public MenuTests() => _ = init.Value;

	/// <summary>
	/// Fake click: a Box whose only content is the UIKey that the route's handler compares against.
	/// </summary>
	static Box Click(UK k) => new Box { key = new UIKey(k) };

	[Fact]
	public void MainMenuOpensSettingsThatSaveAndClose()
	{
		string? oldSaveLocation = FeatureFlags.OverrideSaveLocation;
		FeatureFlags.OverrideSaveLocation = Path.Combine(Path.GetTempPath(), "menutests-" + Guid.NewGuid());
		try
		{
			var g = new G { settings = new Settings(), state = State.FakeState() };
			var menu = new MainMenu();
			g.metaRoute = menu;

			menu.OnMouseDown(g, Click(UK.menu_settings));
			var settings = Assert.IsType<SettingsRoute>(menu.subRoute);

			settings.OnMouseDown(g, Click(UK.settings_volume_down));
			// The expected numbers come from the defaults of a fresh Settings, moved one step by
			// each click.
			Assert.Equal(9, g.settings.volume);
			settings.OnMouseDown(g, Click(UK.settings_sfxVolume_up));
			Assert.Equal(10, g.settings.sfxVolume);
			settings.OnMouseDown(g, Click(UK.settings_musicVolume_mute));
			Assert.True(g.settings.muteMusic);

			// Leaving the screen saves what was changed on it.
			settings.OnMouseDown(g, Click(UK.settings_back));
			Assert.Null(menu.subRoute);
			// Reloading from disk proves that the back click wrote the changes to the overridden
			// save location.
			Settings saved = Settings.LoadOrNew();
			Assert.Equal(9, saved.volume);
			Assert.Equal(10, saved.sfxVolume);
			Assert.True(saved.muteMusic);

			menu.OnMouseDown(g, Click(UK.menu_abandon));
			// A click on abandon only resets the hold timer to 0. The run is abandoned only if the
			// button is held.
			Assert.Equal(0.0, menu.abandonTimer);
			menu.OnMouseDown(g, Click(UK.menu_play));
			Assert.Null(g.metaRoute);
		}
		finally
		{
			FeatureFlags.OverrideSaveLocation = oldSaveLocation;
		}
	}

	[Fact]
	public void DeathWalksThroughTheSummaryToANewRun()
	{
		// A new game opens on its first fight, where Combat plays the ship's death out and ends the run.
		var g = new G { settings = new Settings(), state = State.NewGame(null), dt = 0.05 };
		g.state.ship.hull = 0;
		// The frame cap (1000 frames of 0.05s, or 50 game seconds) turns a stalled death animation
		// into a test failure instead of a hang.
		for (int frame = 0; frame < 1000 && g.state.route is not Defeat; frame++)
			g.state.Update(g);
		Assert.IsType<Defeat>(g.state.route).LeaveScreen(g);

		var summary = Assert.IsType<RunSummaryRoute>(g.state.route);
		Assert.False(summary.runSummary.won);
		summary.OnMouseDown(g, Click(UK.runSummary_continue));

		var progress = Assert.IsType<RunSummaryProgress>(g.state.route);
		progress.OnMouseDown(g, Click(UK.runSummary_continue));
		// Which screen follows depends on what the run unlocked, so any of the three is accepted.
		// The type name is shown if none matches.
		Assert.True(g.state.route is UnlockedDeck or UnlockedShip or NewRunOptions, g.state.route?.GetType().Name);
	}
}
