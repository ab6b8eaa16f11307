/// <summary>The story nodes that the code waits for are found where the code asks for them.</summary>
public class StoryTests
{
	public StoryTests()
	{
		DB.TESTS_ARE_RUNNING = true;
		DB.InitSync();
	}

	static Box Click(UK k) => new Box { key = new UIKey(k) };

	[Fact]
	public void AfterCore2TheMainMenuAbandonsTheRunThroughDeath()
	{
		var g = new G { settings = new Settings(), state = State.NewGame(null, skipTutorial: true), dt = 0.05 };
		State s = g.state;
		// The second loop's first fight is over: its after-fight dialogue is Core_2.
		s.storyVars.runCount = 1;
		s.DoPostCombatDialogue();
		Assert.IsType<Dialogue>(s.route).Update(g);
		Assert.True(s.storyVars.HasEverSeen("Core_2"));

		var menu = new MainMenu();
		g.metaRoute = menu;
		menu.OnMouseDown(g, Click(UK.menu_abandon));
		bool wasHeld = Input.mouseLeft;
		Input.mouseLeft = true;
		try
		{
			// Held one frame longer than the three-second timer.
			g.dt = 3.1;
			menu.Render(g);
		}
		finally
		{
			Input.mouseLeft = wasHeld;
		}
		Assert.Null(g.metaRoute);
		Assert.Equal(0, s.ship.hull);

		g.dt = 0.05;
		s.Update(g);
		Assert.IsType<Defeat>(s.route);
	}

	[Fact]
	public void EachWaitedForNodeIsFoundByItsLookup()
	{
		State s = State.NewGame(null, skipTutorial: true);

		// Core_2 follows any fight from the second loop on, once.
		Assert.Null(DB.story.QuickLookup(s, ".after_any"));
		s.storyVars.runCount = 1;
		Assert.Equal("Core_2", DB.story.QuickLookup(s, ".after_any"));
		DB.story.MarkNodeSeen(s, "Core_2");
		Assert.Null(DB.story.QuickLookup(s, ".after_any"));

		// The crystal fight's after-fight node unlocks the shard crew member.
		var crystal = new CrystalBoss();
		crystal.BuildShipForSelf(s);
		string afterCrystal = ".after_" + crystal.character.type;
		Assert.Equal("PostCrystal_Books_4", DB.story.QuickLookup(s, afterCrystal));
		Assert.DoesNotContain(Deck.shard, s.storyVars.GetUnlockedChars());
		DB.story.MarkNodeSeen(s, "PostCrystal_Books_4");
		Assert.Contains(Deck.shard, s.storyVars.GetUnlockedChars());
		Assert.Null(DB.story.QuickLookup(s, afterCrystal));

		// The lawless zone's intro warns only with Peri aboard.
		s.map = new MapLawless();
		string lawlessIntro = "." + s.map.GetZoneDialogueTag();
		Assert.Equal("PeriLawlessZoneWarning_1", DB.story.QuickLookup(s, lawlessIntro));
		s.characters.RemoveAll(ch => ch.deckType == Deck.peri);
		Assert.Null(DB.story.QuickLookup(s, lawlessIntro));
	}
}
