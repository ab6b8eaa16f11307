public partial class NewRunOptions : Route, OnMouseDown, OnInputPhase
{
	/// <summary>
	/// When set, Render and GetMusic hand everything over to this route. It is set by the memories
	/// button and cleared by TryCloseSubRoute when that same route closes.
	/// </summary>
	public Route? subRoute;
	/// <summary>
	/// Progress of the ship preview's entry animation, from 0 to 1. Every ship change resets it to
	/// 0, and Render adds four per second, so the preview and artifacts rise the (1 - shipAnim) * 4
	/// pixel offset, 4 down to 0, over about a quarter second.
	/// </summary>
	public double shipAnim;
	/// <summary>
	/// Only x and y of these rects are used; they are pushed as zero-size box origins.
	/// </summary>
	private static Rect charSelectPos = new Rect(10, 92, 0, 0);
	private static Rect shipSelectPos = new Rect(189, 105, 0, 0);
	private static Rect difficultyPos = new Rect(301, 127, 0, 0);
	/// <summary>
	/// Exactly this many crew are required. OnMouseDown refuses to add beyond it and Randomize
	/// takes this many.
	/// </summary>
	private const int CHAR_COUNT_NEEDED = 3;
	private static Vec rightButtonsPos = new Vec(404, 88);
	private static Rect goldStarPos = new Rect(173, 213, 0, 0);
	/// <summary>
	/// Order sets the crew grid, two per row: entries 0 and 1 form the first row, 2 and 3 the
	/// second, and so on. EnsureRunConfigIsGood also drops any selected deck that is not in this
	/// list.
	/// </summary>
	public static List<Deck> allChars = new List<Deck>()
	{
		Deck.dizzy,
		Deck.riggs,
		Deck.peri,
		Deck.goat,
		Deck.eunice,
		Deck.hacker,
		Deck.shard,
		Deck.colorless
	};

	/// <summary>
	/// A row's index here doubles as the UI key index of its difficulty button, and OnMouseDown
	/// looks up the level by that index, so reordering changes which row maps to which level.
	/// Colors blend from the main text color toward the enemy name color as the level rises.
	/// </summary>
	public static List<DifficultyLevel> difficulties = new List<DifficultyLevel>
	{
		new DifficultyLevel {
			uiKey = "difficulty_normal",
			locKey = "newRunOptions.difficultyNormal",
			color = Color.Lerp(Colors.textMain, Colors.enemyName, 0),
			level = 0
		}, new DifficultyLevel {
			uiKey = "difficulty_hard",
			locKey = "newRunOptions.difficultyHard",
			color = Color.Lerp(Colors.textMain, Colors.enemyName, 0.33),
			level = 1
		}, new DifficultyLevel {
			uiKey = "difficulty_harder",
			locKey = "newRunOptions.difficultyHarder",
			color = Color.Lerp(Colors.textMain, Colors.enemyName, 0.66),
			level = 2
		}, new DifficultyLevel {
			uiKey = "difficulty_hardest",
			locKey = "newRunOptions.difficultyHardest",
			color = Color.Lerp(Colors.textMain, Colors.enemyName, 1),
			level = 3
		}
	};

	/// <summary>
	/// Level 0 means hardmode off. Higher levels are stored as runConfig.difficulty with hardmode
	/// on.
	/// </summary>
	public class DifficultyLevel
	{
		public string uiKey;
		public string locKey;
		public int level;
		public Color color;
	}

	/// <summary>
	/// Shake timers in seconds, counted down by Render. While above zero, GetPulse jitters the crew
	/// header or the ship preview. They are static, so they carry over between instances of this
	/// route.
	/// </summary>
	private static double charSelectVibrateTimer;
	private static double shipSelectVibrateTimer;
	/// <summary>
	/// Seconds left on the full-crew popup. It is set when a click tries to add a fourth crew
	/// member and is counted down in RenderWarning.
	/// </summary>
	private double crewWarning;

    public override bool CanBeDeadHere()
    {
		return true;
    }

    public override bool GetShowCockpit()
    {
		return false;
    }

    /// <summary>
    /// Clears cached strings and reruns the unlock checks on entry, so the unlocked ships and
    /// characters read during Render reflect current progress.
    /// </summary>
    public override void OnEnter(State s)
    {
        DB.PurgeStringCache();
        Cheevos.CheckCharacterUnlocks(s);
        Cheevos.CheckShipUnlocks(s);
    }

    public override void Render(G g)
    {
        // An open sub route, such as the memories vault, replaces this whole screen.
        if (subRoute != null)
        {
            subRoute.Render(g);
            return;
        }
        // Root box with this route as its handler, so that clicks and input on child boxes reach
        // OnMouseDown and OnInputPhase. It is popped at the very end of Render.
        g.Push(null, null, null, false, false, false, ReticleMode.Quad, null, null, this);

		RunConfig runConfig = g.state.runConfig;
		// Repairing the config first means GetSelectionState below never sees an unknown ship key.
		EnsureRunConfigIsGood(runConfig);

		var unlockedChars = g.state.storyVars.GetUnlockedChars();
		(var starterShips, var starterShipSetup, var shipIdx) = runConfig.GetSelectionState();

		shipAnim = Math.Min(shipAnim + g.dt * 4, 1);

		charSelectVibrateTimer = Math.Max(0, charSelectVibrateTimer - g.dt);
		shipSelectVibrateTimer = Math.Max(0, shipSelectVibrateTimer - g.dt);

		Draw.Sprite(Spr.cockpit_new_run_mock);
		RenderWarning(g);

		Draw.Text(Loc.T("newRunOptions.title", "BEGIN TIMELOOP"), 480 / 2, 27, DB.stapler, Colors.textMain, align: TAlign.Center);

		var shipRBox = g.Push(rect: shipSelectPos);
		Vec roffset = shipRBox.rect.xy;

		bool locked = !g.state.storyVars.GetUnlockedShips().Contains(starterShipSetup.ship.key);
		// Box width is 16 pixels per ship part, centered on the origin: a 5-part ship gives width
		// 80 and x = -40. After a ship change the box starts 4 pixels lower and rises as shipAnim
		// reaches 1.
		var shipBox = g.Push(UK.shipPreview, new Rect(-(starterShipSetup.ship.parts.Count * 16) / 2.0, (1 - shipAnim) * 4 - 5, starterShipSetup.ship.parts.Count * 16, 46).round(), null, true);

		starterShipSetup.ship.DrawShip(g, shipBox.rect.xy + new Vec(0 + Mutil.GetPulse(g.time, shipSelectVibrateTimer, 0.5), 20));
		starterShipSetup.ship.RenderShipUI(g, new Vec(0 + Mutil.GetPulse(g.time, shipSelectVibrateTimer, 0.5), 20), "newRunPreview", true, false, !Input.gamepadIsActiveInput);
		// A locked ship is still drawn, but a translucent black overlay dims it and a lock icon
		// sits centered over its parts.
		if (locked)
		{
			Draw.Rect(shipBox.rect.x, shipBox.rect.y - 12, starterShipSetup.ship.parts.Count * 16, 90, Colors.black.fadeAlpha(0.6));
			Draw.Sprite(Spr.miscUI_locked_ship, shipBox.rect.x + starterShipSetup.ship.parts.Count * 16 / 2 - 6, shipBox.rect.y + 16, color: Colors.textMain.gain(1.5));
		}

		g.Pop();

		string name = !locked ? starterShipSetup.ship.GetName() : "???";
		Draw.Text(name, roffset.x, roffset.y + 59, DB.pinch, Colors.textBold, align: TAlign.Center);

		// shipIdx is zero-based, so the first ship reads "1 of N".
		string shipCountText = Loc.T("newRunOptions.shipCount", "{0} of {1}", shipIdx + 1, starterShips.Count);
		Draw.Text(shipCountText, roffset.x, roffset.y + 68, DB.pinch, Colors.textMain, align: TAlign.Center);

		// ship desc
		string desc = !locked ? Loc.T($"ship.{starterShipSetup.ship.key}.desc") : Loc.T($"ship.{starterShipSetup.ship.key}.desc.locked");
		// Two of the locked ships also show unlock progress: wins out of 10 for one, owned
		// artifacts out of 40 for the other.
		if (locked)
		{
			if (starterShipSetup.ship.key == "boat")
			{
				desc = desc + "\n<c=textFaint>(" + Loc.T("newRunOptions.unlockProgressGeneric", "{0} of {1}", g.state.storyVars.winCount, 10) + ")</c>";
			}
			if (starterShipSetup.ship.key == "jupiter")
			{
				desc = desc + "\n<c=textFaint>(" + Loc.T("newRunOptions.unlockProgressGeneric", true, g.state.storyVars.artifactsOwned.Count, 40) + ")</c>";
			}
		}
		Draw.Text(desc, roffset.x, roffset.y + 84, DB.pinch, Colors.textMain, align: TAlign.Center, maxWidth: 140);

		// The artifact column sits right of the ship, at half the ship's width plus 8, and is
		// centered vertically. With 3 artifacts spaced 20 apart, the column starts (3 - 1) * 20 /
		// 2 = 20 pixels higher.
		g.Push(null, new Rect() + new Vec(starterShipSetup.ship.parts.Count * 8 + 8, (1 - shipAnim) * 4 + 10 - (starterShipSetup.artifacts.Count - 1) * 20 / 2.0).round());
		int artifactIndex = 0;
		foreach (Artifact a in starterShipSetup.artifacts)
		{
			g.Push(null, new Rect(0, artifactIndex++ * 20, 0, 0));
			a.Render(g, new Vec(), locked, false, true);
			g.Pop();
		}
		g.Pop();

		// On Xbox and PlayStation the larger arrow sprite is used and the left button moves 4
		// pixels further left. The button draws as pressed while the left bumper is held.
		var result = SharedArt.ButtonSprite(g,
			new Rect(-68 + (PlatformIcons.GetPlatform() == Platform.Xbox || PlatformIcons.GetPlatform() == Platform.PS ? -4 : 0), 55, 18, 21),
			UK.select_ship_left,
			PlatformIcons.GetPlatform() switch
			{
				Platform.Xbox => Spr.buttons_selectShip_big,
				Platform.PS => Spr.buttons_selectShip_big,
				_ => Spr.buttons_selectShip
			},
			PlatformIcons.GetPlatform() switch
			{
				Platform.Xbox => Spr.buttons_selectShip_big_on,
				Platform.PS => Spr.buttons_selectShip_big_on,
				_ => Spr.buttons_selectShip_on
			},
			null, Colors.buttonBoxNormal, false, true, false, this, false, false, Input.GetGpHeld(Btn.BumperL), true);

		var platformIcon = PlatformIcons.GetPlatformIcon(Btn.BumperL);
		var bumperLButtonX = result.v.x + 19 + (PlatformIcons.GetPlatform() == Platform.NX ? -4 : 0);  // this is so bad, i hate it :steamhappy:
		var bumperLButtonY = result.v.y + 6;
		// The bumper glyph drops one pixel while its button is hovered or the bumper is held,
		// matching the pressed look.
		var offsetft = !(result.isHover || Input.GetGpHeld(Btn.BumperL)) ? 0 : 1;
		var bumperLButtonOffsetY = bumperLButtonY + offsetft;
		Draw.Sprite(platformIcon, bumperLButtonX, bumperLButtonOffsetY, false, false, 0, null, new Vec(1, 0), null, null, Colors.textMain.fadeAlpha(0.5));

		var result2 = SharedArt.ButtonSprite(g,
			new Rect(52, 55, 18, 21), UK.select_ship_right, PlatformIcons.GetPlatform() switch
			{
				Platform.Xbox => Spr.buttons_selectShip_big,
				Platform.PS => Spr.buttons_selectShip_big,
				_ => Spr.buttons_selectShip
			}, PlatformIcons.GetPlatform() switch
			{
				Platform.Xbox => Spr.buttons_selectShip_big_on,
				Platform.PS => Spr.buttons_selectShip_big_on,
				_ => Spr.buttons_selectShip_on
			},
			null, Colors.buttonBoxNormal, false, false, false, this, false, false, Input.GetGpHeld(Btn.BumperR), true);

		var platformIcon2 = PlatformIcons.GetPlatformIcon(Btn.BumperR);
		var bumperRButtonX = result2.v.x + 3;
		var bumperRButtonY = result2.v.y + 6;
		var offsetft2 = !(result2.isHover || Input.GetGpHeld(Btn.BumperR)) ? 0 : 1;
		var bumperRButtonOffsetY = bumperRButtonY + offsetft2;
		Draw.Sprite(platformIcon2, bumperRButtonX, bumperRButtonOffsetY, false, false, 0, null, new Vec(0, 0), null, null, Colors.textMain.fadeAlpha(0.5));
		// Closes the ship area box pushed at shipSelectPos.
		g.Pop();

		DifficultyOptions(g, runConfig);
		CharSelect(g, runConfig, unlockedChars);

		g.Push(null, new Rect() + rightButtonsPos);
		SharedArt.ButtonText(g, new Vec(0, 0), UK.newRun_clear, Loc.T("newRunOptions.btnClear", "CLEAR"), null, null, false, this, null, null, null, null, false, false, false, true, null, null, null, null, 0, 50);
		SharedArt.ButtonText(g, new Vec(0, 27), UK.newRun_randomize, Loc.T("newRunOptions.btnRandomize", "RANDOMIZE"), null, null, false, this, null, null, null, null, false, false, false, true, null, null, null, null, 0, 60);

		// Start stays inactive while the config is invalid. Hovering it then explains which rule
		// failed, checking the crew count first and otherwise naming the locked ship.
		var startButton = SharedArt.ButtonText(g, new Vec(0, 95), UK.newRun_continue, Loc.T("newRunOptions.btnStartRun", "START RUN"), runConfig.IsValid(g) ? Colors.buttonNewRunShiny : Colors.buttonInactive, runConfig.IsValid(g) ? Colors.buttonNewRunShiny : Colors.buttonInactive, !runConfig.IsValid(g), this, null, null, null, null, false, false, false, false, null, null, null, null, 0, 50);

		if (startButton.isHover && !runConfig.IsValid(g))
		{
			if (runConfig.selectedChars.Count < CHAR_COUNT_NEEDED)
				g.tooltips.Add(startButton.v + new Vec(25, 25), new TTText(Loc.T("newRunOptions.notEnoughCharacters", "Select 3 crew members before continuing!")));
			else
				g.tooltips.Add(startButton.v + new Vec(25, 25), new TTText(Loc.T("newRunOptions.needAValidShip", "You haven't unlocked this ship yet!")));
		}

		g.Pop();
		g.Pop();
	}
	/// <summary>
	/// Builds the key from the crew decks sorted by value and joined with commas, then a bar and
	/// the ship key, so the same team in any order maps to one entry. The star is drawn only if
	/// bigStats has that combo and all three crew are chosen.
	/// </summary>
	private void GoldStarForAlreadyWinningWithThisTeam(G g, RunConfig runConfig)
	{
		if (runConfig.selectedChars.Count < CHAR_COUNT_NEEDED)
			return;

		string key = string.Join(",", runConfig.selectedChars.OrderBy(s => s).ToArray()) + "|" + runConfig.selectedShip;
		if (!g.state.bigStats.combos.ContainsKey(key))
			return;
		Draw.Sprite(Spr.icons_ace, goldStarPos.x, goldStarPos.y);
	}

	/// <summary>
	/// Repairs a stale config in three ways. An unknown ship falls back to the first registered
	/// one. Crew are filtered to allChars. Difficulty is clamped to 1..3 so a hard row always has a
	/// valid level; normal mode is expressed by hardmode being false, not by difficulty 0.
	/// </summary>
	private static void EnsureRunConfigIsGood(RunConfig runConfig)
	{
		if (!StarterShip.ships.ContainsKey(runConfig.selectedShip))
			runConfig.selectedShip = StarterShip.ships.Keys.First();

		runConfig.selectedChars = runConfig.selectedChars.Intersect(allChars).ToHashSet();

		runConfig.difficulty = Mutil.Clamp(runConfig.difficulty, 1, 3);
	}

	private void CharSelect(G g, RunConfig runConfig, HashSet<Deck> unlockedChars)
	{
		int charsPerRow = 2;
		int charsOnCurrentRow = 0;
		int currentRowIdx = 0;

		var box = g.Push(rect: charSelectPos);
		Vec offset = box.rect.xy;
		// The count in the header turns red until exactly three crew are selected.
		int charCount = runConfig.selectedChars.Count;

		Draw.Text(Loc.T("newRunOptions.crew", "Crew"), offset.x + 1 + Mutil.GetPulse(g.time, charSelectVibrateTimer, 0.5) * 2, offset.y - 17, null, Colors.white);
		Draw.Text(Loc.T("newRunOptions.crewCount", "{0} of {1}", charCount, CHAR_COUNT_NEEDED), offset.x + 1 + Mutil.GetPulse(g.time, charSelectVibrateTimer, 0.5) * 2, offset.y - 9, null, charCount == CHAR_COUNT_NEEDED ? Colors.textMain : Colors.redd);

		// The memories button appears only after at least one win.
		if (g.state.storyVars.winCount > 0)
		{
			var a = SharedArt.ButtonSprite(g, new Rect(54, -19, 15, 17), UK.newRun_showVault, Spr.buttons_vault, Spr.buttons_vault_on, null, Colors.buttonBoxNormal, false, false, false, this, false, false, false, false);
			if (a.isHover)
				g.tooltips.Add(a.v + new Vec(17, 2), new TTText(Loc.T("newRunOptions.showMemories", "Show Memories")));
		}

		foreach (Deck deck in allChars)
		{
			// Each cell is 34 wide and 32 tall. For example, the fifth deck (index 4) lands at
			// column 0, row 2, which is offset (0, 64).
			Vec curr_offset = g.Push(rect: new Rect(34 * charsOnCurrentRow, 32 * currentRowIdx, 0, 0)).rect.xy;

			bool selected = runConfig.selectedChars.Contains(deck);
			if (selected)
				Draw.Sprite(Spr.miscUI_check, curr_offset.x + 26, curr_offset.y + 2, color: DB.decks[deck].color);

			bool unlocked = unlockedChars.Contains(deck);

			// A fresh Character is built for each deck every frame only to draw its panel.
			// Selection and lock state are passed in, and only the right-hand column gets a health
			// bar UI key.
			Character character = new Character();
			character.type = deck.Key();
			character.deckType = deck;
			character.Render(g, 0, 0, false, true, false, false, false, selected, !unlocked, !unlocked && (deck == Deck.shout || deck == Deck.shard), true, true, this, null, charsOnCurrentRow == 1 ? new UIKey(UK.healthBar, 0, "newRunPreview") : null, null, null, true, null, selected, true, 0, -0.4);

			// Wraps to a new row after every second character.
			charsOnCurrentRow++;
			if (charsOnCurrentRow >= charsPerRow)
			{
				charsOnCurrentRow = 0;
				currentRowIdx++;
			}
			g.Pop();
		}
		g.Pop();
	}

	private void DifficultyOptions(G g, RunConfig runConfig)
	{
		g.Push(rect: difficultyPos);
		for (int i = 0; i < difficulties.Count; i++)
		{
			DifficultyLevel d = difficulties[i];
			// The Normal row counts as selected whenever hardmode is off, whatever difficulty is
			// stored. A harder row needs hardmode on and a matching level.
			var isSelected = (d.level == 0 ? !runConfig.hardmode : (runConfig.hardmode && d.level == runConfig.difficulty));
			// In the NextFest demo, rows 2 and 3 show a locked vault marker, and OnMouseDown
			// ignores clicks on those rows.
			bool showsVault = i >= 2 && FeatureFlags.Demo == DemoMode.NextFest;
			// Unselected rows are drawn at half brightness.
			var color = d.color.gain(isSelected ? 1 : 0.5);
			var button = SharedArt.SelectButtonText(g, new Vec(0, i * 20), new UIKey(UK.newRun_difficulty, i), Loc.T(d.locKey), isSelected, color, color, this, UK.shipPreview,
				null, null, null, showsVault);
			// Normal gets a glossary tooltip; each harder level shows the HARDMODE tooltips for
			// that level.
			if (button.isHover)
				g.tooltips.Add(button.v + new Vec(63, 0), (d.level == 0 ? new List<Tooltip>() { new TTGlossary("newRunOptions.difficultyNormalTooltip") } : new HARDMODE { difficulty = d.level }.GetTooltips()));

			if (showsVault)
			{
				Draw.Sprite(Spr.buttons_vault_locked, button.v.x + 56, button.v.y + 5, color: color.gain(2));
			}
		}
		g.Pop();
	}

	public override MusicState? GetMusic(G g)
	{
		if (subRoute != null)
			return subRoute.GetMusic(g);
		// With no sub route open, this screen plays the void track.
		return Music.@void;
	}

	public void RenderWarning(G g)
	{
		// Counts the popup down even on frames where it is hidden, so the value never goes below
		// zero.
		crewWarning = Math.Max(0, crewWarning - g.dt);
		if (crewWarning <= 0)
			return;

		SharedArt.WarningPopup(g, UK.newRun_crewWarning, Loc.T("newRunOptions.crewWarning", "Crew is full, remove one to add another!"), new Vec(240, 70) + new Vec(0, -5));
	}

    /// <summary>
    /// PopulateRun receives difficulty 0 unless hardmode is on, so the stored difficulty is ignored
    /// for normal runs. The optional seed is passed straight through.
    /// </summary>
    public void StartRun(G g, uint? seed = null)
    {
		RunConfig runConfig = g.state.runConfig;
		StarterShip starterShip = runConfig.GetSelectionState().Item2;
		g.state.PopulateRun(starterShip, null, runConfig.selectedChars, false, runConfig.hardmode ? runConfig.difficulty : 0, seed, true);
	}

	/// <summary>
	/// Empties the crew, returns to the first ship and restarts the preview animation.
	/// </summary>
	public void Clear(State s)
	{
		RunConfig runConfig = s.runConfig;
		runConfig.selectedChars.Clear();
		runConfig.SetShipIdx(0);
		shipAnim = 0;
	}

	public void Randomize(State s, Rand rng)
	{
		RunConfig runConfig = s.runConfig;
		(var starterShips, _, _) = runConfig.GetSelectionState();

		HashSet<string> unlocked = s.storyVars.GetUnlockedShips();
		// Picks a ship only from those whose key is unlocked.
		runConfig.selectedShip = starterShips.Where(kvp => unlocked.Contains(kvp.Key)).ToList().Random(rng).Key;

		shipAnim = 0;

		// Shuffles the unlocked characters and keeps the first three. With fewer than three
		// unlocked, the crew ends up smaller and the start button stays invalid.
		runConfig.selectedChars = s.storyVars.GetUnlockedChars().Shuffle(rng).Take(CHAR_COUNT_NEEDED).ToHashSet();
	}

	public void OnInputPhase(G g, Box b)
	{
		// The bumpers cycle ships the same way the arrow buttons do.
		if (Input.GetGpDown(Btn.BumperL, true))
			SelectShipDir(g, -1);

		if (Input.GetGpDown(Btn.BumperR, true))
			SelectShipDir(g, 1);
	}

	public void OnMouseDown(G g, Box b)
	{
		RunConfig runConfig = g.state.runConfig;
		if (b.key == UK.select_ship_left)
			SelectShipDir(g, -1);
		if (b.key == UK.select_ship_right)
			SelectShipDir(g, 1);
		// Crew boxes are the mini character panels, keyed by deck.
		if (b.key?.ValueFor(UK.mini) is int deckIdx)
		{
			Deck deck = (Deck)deckIdx;
			// Clicks on locked characters are ignored, with no sound.
			if (!g.state.storyVars.GetUnlockedChars().Contains(deck))
				return;
			Audio.Play(FSPRO.Event.Click);
			// A selected deck is removed. An unselected deck is added only while fewer than three
			// are chosen; otherwise the full-crew popup appears and the crew header shakes for
			// half a second.
			if (runConfig.selectedChars.Contains(deck))
				runConfig.selectedChars.Remove(deck);
			else if (runConfig.selectedChars.Count < CHAR_COUNT_NEEDED)
				runConfig.selectedChars.Add(deck);
			else
			{
				crewWarning = SharedArt.NORMAL_WARNING_DURATION;
				charSelectVibrateTimer = 0.5;
			}
		}
		if (b.key == UK.newRun_randomize)
		{
			Audio.Play(FSPRO.Event.Click);
			// Each click uses a new random seed, so repeated presses give different picks.
			Randomize(g.state, new Rand((uint)Mutil.NextRandInt()));
		}
		if (b.key == UK.newRun_clear)
		{
			Audio.Play(FSPRO.Event.Click);
			Clear(g.state);
		}
		if (b.key?.ValueFor(UK.newRun_difficulty) is int i)
		{
			// Matches the locked vault marker drawn on these rows in the NextFest demo.
			if (i >= 2 && FeatureFlags.Demo == DemoMode.NextFest)
				return;
			Audio.Play(FSPRO.Event.Click);
			// Choosing Normal only clears hardmode and leaves the stored difficulty as it was.
			// Clicking Harder (row 2), for example, sets hardmode and difficulty 2.
			int level = difficulties[i].level;
			runConfig.hardmode = level > 0;
			if (level > 0)
				runConfig.SetDifficulty(level);
		}
		if (b.key == UK.newRun_showVault)
		{
			Audio.Play(FSPRO.Event.Click);
			// The vault is drawn over this screen until it closes through TryCloseSubRoute.
			subRoute = new Vault();
		}
		if (b.key == UK.newRun_continue)
		{
			Audio.Play(FSPRO.Event.Click);
			// On an invalid start, a short crew shakes the crew header; otherwise the ship preview
			// shakes.
			if (runConfig.IsValid(g))
				StartRun(g);
			else if (runConfig.selectedChars.Count < CHAR_COUNT_NEEDED)
				charSelectVibrateTimer = 0.5;
			else
				shipSelectVibrateTimer = 0.5;
		}
	}

	/// <summary>
	/// Shared by the arrow buttons and the bumpers, with dir -1 for left and 1 for right. Resetting
	/// shipAnim makes the new ship slide in.
	/// </summary>
	public void SelectShipDir(G g, int dir)
	{
		RunConfig runConfig = g.state.runConfig;
		Audio.Play(Event.Click, true);
		runConfig.CycleShip(dir);
		shipAnim = 0;
	}

    /// <summary>
    /// Closes only the sub route this screen opened; any other route returns false.
    /// </summary>
    public override bool TryCloseSubRoute(G g, Route r, object arg)
    {
        if (r == subRoute)
        {
			subRoute = null;
			return true;
        }
		return false;
    }
}
