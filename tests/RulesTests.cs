/// <summary>The rules and branches that the screens' jobs rest on.</summary>
public class RulesTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so InitSync runs before each one.
	/// </summary>
	public RulesTests() => DB.InitSync();

	/// <summary>
	/// With a value, the key also carries a number. The character tests pass the Deck cast to int
	/// here.
	/// </summary>
	static Box Click(UK k, int? v = null) => new Box { key = v is int i ? new UIKey(k, i) : new UIKey(k) };

	[Fact]
	public void EachOnDoneEndsOnTheRouteItNames()
	{
		State s = State.FakeState();
		Assert.IsType<MapRoute>(Dialogue.MakeNextRoute(s, OnDone.map));
		Assert.IsType<Vault>(Dialogue.MakeNextRoute(s, OnDone.vaultMemory));
		// This choice opens the new-run screen with the Vault layered on top as its subRoute.
		Assert.IsType<Vault>(Assert.IsType<NewRunOptions>(Dialogue.MakeNextRoute(s, OnDone.vaultMemoryToNewRun)).subRoute);
		// A key that names no node skips the dialogue and goes straight on.
		Assert.IsType<MapRoute>(Dialogue.MakeDialogueRouteOrSkip(s, null, OnDone.map));
	}

	[Fact]
	public void VolumeStepsStayBetweenZeroAndTen()
	{
		string? oldSaveLocation = FeatureFlags.OverrideSaveLocation;
		FeatureFlags.OverrideSaveLocation = Path.Combine(Path.GetTempPath(), "rulestests-" + Guid.NewGuid());
		try
		{
			// Both values start at their limits: volume at the top (10) and music at the bottom
			// (0). Each click then pushes outward, and neither value may move past its limit.
			var g = new G { settings = new Settings { volume = 10, musicVolume = 0 }, state = State.FakeState() };
			var settings = new SettingsRoute();
			settings.OnMouseDown(g, Click(UK.settings_volume_up));
			settings.OnMouseDown(g, Click(UK.settings_musicVolume_down));
			Assert.Equal(10, g.settings.volume);
			Assert.Equal(0, g.settings.musicVolume);
		}
		finally
		{
			FeatureFlags.OverrideSaveLocation = oldSaveLocation;
		}
	}

	[Fact]
	public void AMissingStringShowsAsMissingAndALocaleChangeForgetsIt()
	{
		// An unknown key returns a placeholder naming the key in backticks and is recorded in
		// DB.missingStrings.
		Assert.Equal("Missing string: `rulesTests.noSuchKey`", Loc.T("rulesTests.noSuchKey"));
		Assert.Contains("rulesTests.noSuchKey", DB.missingStrings);
		// Setting the locale again clears the record of missing strings.
		DB.SetLocale("en", false);
		Assert.DoesNotContain("rulesTests.noSuchKey", DB.missingStrings);
	}

	[Fact]
	public void AnimationFramesComeInNumericOrder()
	{
		List<Spr> frames = DB.GetSpriteListOrdered("effects_droneExplosion_droneExplosion_");
		Assert.NotEmpty(frames);
		// Frame names must run 0, 1, 2 and so on by number. For example, "_10" must come after
		// "_9", where a plain string sort would put it after "_1".
		Assert.Equal(Enumerable.Range(0, frames.Count).Select(i => "effects_droneExplosion_droneExplosion_" + i), frames.Select(f => f.ToString()));
	}

	[Fact]
	public void TheCrewTakesThreeUnlockedCharactersAndNoMore()
	{
		var g = new G { settings = new Settings(), state = State.FakeState() };
		var options = new NewRunOptions();
		List<Deck> unlocked = g.state.storyVars.GetUnlockedChars().ToList();
		// The first character that the fake state has not unlocked. The test needs at least one to
		// exist.
		Deck locked = NewRunOptions.allChars.First(d => !unlocked.Contains(d));
		// A click on a locked character selects nothing.
		options.OnMouseDown(g, Click(UK.mini, (int)locked));
		Assert.Empty(g.state.runConfig.selectedChars);

		// With every character unlocked, four clicks are made, but only the first three are kept
		// and the fourth is ignored.
		g.state.storyVars.unlockedChars = NewRunOptions.allChars.ToHashSet();
		foreach (Deck d in NewRunOptions.allChars.Take(4))
			options.OnMouseDown(g, Click(UK.mini, (int)d));
		Assert.Equal(NewRunOptions.allChars.Take(3).ToHashSet(), g.state.runConfig.selectedChars);
		// A second click on a picked character takes it off the crew.
		options.OnMouseDown(g, Click(UK.mini, (int)NewRunOptions.allChars[0]));
		// Removing one of the three leaves two.
		Assert.Equal(2, g.state.runConfig.selectedChars.Count);
	}
	[Fact]
	public void AHardModeWinUnlocksTheNextDifficultyAndNeverLowersIt()
	{
		State s = State.NewGame(null, skipTutorial: true);
		s.runConfig.hardmode = true;
		s.runConfig.difficulty = 1;
		// A hard-mode win at difficulty 1 raises the highest selectable difficulty to 2.
		s.MakeRunWinRoute();
		Assert.Equal(2, s.runConfig.maxSelectableDifficulty);
		// The highest selectable difficulty is already above the won difficulty, so a second win
		// must leave it at 3.
		s.runConfig.maxSelectableDifficulty = 3;
		s.MakeRunWinRoute();
		Assert.Equal(3, s.runConfig.maxSelectableDifficulty);
	}

	[Fact]
	public void AConfirmedUpgradeClosesTheBrowserAndACancelGoesBackToTheList()
	{
		var g = new G { settings = new Settings(), state = State.FakeState() };
		var browse = new CardBrowse { mode = CardBrowse.Mode.UpgradeCard };
		var menu = new MainMenu { subRoute = browse };
		g.metaRoute = menu;
		Card card = new CannonColorless();
		// Picking a card opens a confirm step as the browser's subRoute.
		browse.OnPickUpgradeCard(g, card);
		// Cancel closes only that step, so the browser stays open with no subRoute.
		g.CloseRoute(browse.subRoute!, CUResult.Cancel);
		Assert.Same(browse, menu.subRoute);
		Assert.Null(browse.subRoute);
		browse.OnPickUpgradeCard(g, card);
		// Confirm closes the browser as well, leaving the menu with no subRoute.
		g.CloseRoute(browse.subRoute!, CUResult.Confirm);
		Assert.Null(menu.subRoute);
	}
}
