/*
 * Provides an in-game developer window, drawn with ImGui on top of the MonoGame game, whose tabs
 * let a developer change the running game directly. DrawEditor is the per-frame entry point. It
 * records a frame-rate sample, then brackets ImGuiLayout between the renderer's BeforeLayout and
 * AfterLayout calls. ImGuiLayout shows nothing unless isActive is set. Each panel acts on the
 * frame its button, list row or Enter key fires, mostly by replacing or mutating g.state.
 * Per-panel search text and cursor fields persist across frames. IMGUI_Setup must run first,
 * because DrawEditor and UpdateImguiTex return early while the renderer is null.
 */
using System.Linq;
using System.Numerics;
using System;
using System.Collections.Generic;
using System.IO;
using ImGuiNET;
using ImGuiNET.SampleProgram.XNA;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Diagnostics;
using System.Text.RegularExpressions;
using Vector2 = System.Numerics.Vector2;

/// <summary>
/// Holds the ImGui renderer, the texture it draws into, frame and memory statistics, and the
/// search/cursor state of every panel between frames.
/// </summary>
public class Editor
{
	public ImGuiRenderer _imGuiRenderer;
	/// <summary>
	/// Sized to the scaled game resolution and bound to the renderer; UpdateImguiTex replaces it
	/// whenever that size changes.
	/// </summary>
	public Texture2D _xnaTexture;

	/// <summary>
	/// Combo entries for the platform override: index 0 means no override (null) and index i
	/// selects (Platform)(i - 1), so entries after "None" must follow the Platform enum's order.
	/// </summary>
	private readonly static string[] PLATFORM_NAMES = new[] { "None", "Desktop", "Xbox / Win Gamepad", "NX", "PS" };
	/// <summary>
	/// Static, so every Editor instance and any reader of the override share one value; PanelTools
	/// rewrites it from the combo on each frame the Tools tab is drawn.
	/// </summary>
	public static Platform? PLATFORM_OVERRIDE;

	public bool isActive = false;
	/// <summary>
	/// Seeded once at construction; only the "&amp; Random Stuff" button draws from it, to pick an
	/// enemy.
	/// </summary>
	public Rand editorRng = new Rand((uint)Mutil.NextRandInt());
	/// <summary>
	/// Remembers the combat background swapped out by the chroma toggle; BGCafe is what gets
	/// restored if the toggle turns chroma off without having saved an earlier background.
	/// </summary>
	public BG lastBG = new BGCafe();

	int fpsIndex = 0;
	/// <summary>
	/// Ring buffer of the last 144 frame-rate samples, with fpsIndex at the newest; slots not yet
	/// written stay 0 and count toward Min and Avg until the buffer has wrapped once.
	/// </summary>
	public double[] fps = new double[144];
	public double lastFrameDuration;
	public double lastFrameBusyTime;
	/// <summary>
	/// Exponential moving average of lastFrameBusyTime, updated only on frames where the Debug tab
	/// is drawn.
	/// </summary>
	public double lastFrameBusyTimeAvg;
	public IScreenshotTask screenshotGalleryTask;
	public Dictionary<string, double> stats = new Dictionary<string, double>();

	/// <summary>
	/// Starts at 0, so the first RecFps measures the whole time since the clock's zero and produces
	/// a near-zero first sample.
	/// </summary>
	public double lastFrameTime = 0;

	private long lastMem;
	/// <summary>
	/// Exponential moving average of managed-heap growth per frame, in bytes.
	/// </summary>
	private double averagePerFrame;

	// Panel Narrative
	public string searchStrNarrative = "";
	/// <summary>
	/// Each panel keeps a search string and a selected row index; the index is clamped to the
	/// filtered list only when Enter is pressed, so it can point past a shrunken list until then.
	/// </summary>
	public int cursorPosNarrative = 0;
	public bool eventsOnly = false;
	public bool noShouts = true;
	public bool criticalPathOnly = false;
	/// <summary>
	/// Loaded once at construction; an empty list is used when the load returns null, leaving the
	/// Critical Path view empty.
	/// </summary>
	public List<string> criticalPath = Mutil.LoadJsonFile<List<string>>("Data/criticalPath.json") ?? new List<string>();

	// Panel Cards
	public string searchStrCards = "";
	public int cursorPosCards = 0;
	/// <summary>
	/// Null means no deck filter ("All" in the combo).
	/// </summary>
	public Deck? filterDeck = null;
	public List<Deck> allDecks = Enum.GetValues<Deck>().ToList();

	// Panel Enemies
	public string searchStrEnemy = "";
	public int cursorPosEnemy = 0;

	// Panel Artifacts
	public string searchStrArtifact = "";
	public int cursorPosArtifact = 0;

	// Panel Statuses
	public string searchStrStatus = "";
	public int cursorPosStatus = 0;

	// Debug Saves
	public DebugSaves debugSaves = DebugSaves.LoadOrNew();

	/// <summary>
	/// Creates the renderer, rebuilds its font atlas, then binds a texture of the current scaled
	/// size; the style is applied last.
	/// </summary>
	public void IMGUI_Setup(MG mg)
	{
		_imGuiRenderer = new ImGuiRenderer(mg);
		_imGuiRenderer.RebuildFontAtlas();
		UpdateImguiTex(mg);

		EditorStyle.SetEditorStyle();
	}

	// This is called by us, not by MonoGame's Draw()
	public void DrawEditor(G g, GameTime gameTime, bool hasFocus)
	{
		// Both checks return silently. Fps recording and layout run on g.e, which may be a
		// different Editor instance than this one.
		if (_imGuiRenderer == null) return;
		if (g.e == null) return;

		g.e.RecFps();

		// Layout calls are valid only between BeforeLayout and AfterLayout, which renders the
		// collected UI.
		_imGuiRenderer.BeforeLayout(gameTime, hasFocus);
		g.e.ImGuiLayout(g);
		_imGuiRenderer.AfterLayout();
	}

	public void UpdateImguiTex(MG mg)
	{
		if (_imGuiRenderer == null) return;

		// Example: a 480×270 game at PIX_SCALE 2 needs a 960×540 texture.
		int width = mg.PIX_W * mg.PIX_SCALE;
		int height = mg.PIX_H * mg.PIX_SCALE;

		// Reallocates only when no texture exists or the size differs; the old texture is disposed
		// before the new one is bound, so the renderer never keeps a stale one.
		if (_xnaTexture == null || _xnaTexture?.Width != width || _xnaTexture?.Height != height)
		{
			_xnaTexture?.Dispose();
			_xnaTexture = new Texture2D(mg.GraphicsDevice, width, height);
			_imGuiRenderer.BindTexture(_xnaTexture);
		}
	}

	/// <summary>
	/// Advances the index before writing, so fpsIndex always names the newest sample; for example,
	/// 16 ms between calls stores 1000 / 16 = 62.5 fps.
	/// </summary>
	public void RecFps()
	{
		double now = Mutil.NowMs();
		fpsIndex = (fpsIndex + 1) % fps.Length;
		lastFrameDuration = now - lastFrameTime;
		fps[fpsIndex] = 1000.0 / (lastFrameDuration);
		lastFrameTime = now;
	}

	/// <summary>
	/// Builds the fixed-size 550×600 "Tools" window each frame. Tab order here is the on-screen
	/// order, and only the selected tab's panel runs.
	/// </summary>
	public void ImGuiLayout(G g)
	{
		if (!isActive)
			return;

		ImGui.Begin("Tools", ImGuiWindowFlags.NoResize);
		ImGui.SetWindowSize(new Vector2(550, 600));
		ImGui.BeginTabBar("#tabs");
		if (ImGui.BeginTabItem("Tools"))
		{
			PanelTools(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Saves"))
		{
			PanelSaves(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Story"))
		{
			PanelNarrative(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Cards"))
		{
			PanelCards(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Enemies"))
		{
			PanelEnemies(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Artifacts"))
		{
			PanelArtifacts(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Statuses"))
		{
			PanelStatuses(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("BGs"))
		{
			ViewBg.PanelViewBg(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Debug"))
		{
			PanelDebug(g);
			ImGui.EndTabItem();
		}
		if (ImGui.BeginTabItem("Render"))
		{
			PanelRender(g);
			ImGui.EndTabItem();
		}

		// The route test comes first, so the CombatLog tab is not created at all outside combat;
		// EndTabBar and End are still reached on every path.
		if (g.state?.route is Combat && ImGui.BeginTabItem("CombatLog"))
		{
			PanelCombatLog(g);
			ImGui.EndTabItem();
		}

		ImGui.EndTabBar();
		ImGui.End();
	}

	/// <summary>
	/// Every button acts immediately on the frame it is clicked; several replace g.state outright,
	/// discarding the current run.
	/// </summary>
	private void PanelTools(G g)
	{
		if (ImGui.Button("New Game + Unlocks"))
			g.state = Cheat.NewGameSkipIntro(g);

		ImGui.SameLine();
		if (ImGui.Button("+ no unlocks"))
			g.state = State.NewGame(g.settings.saveSlot, null, null, true);

		ImGui.SameLine();
		if (ImGui.Button("+ tutorial"))
			g.state = State.NewGame(g.settings.saveSlot, null, null, false);

		ImGui.SameLine();
		if (ImGui.Button("+ all content"))
		{
			// Starts a fresh game, unlocks all content on it, then populates a run with the
			// "artemis" starter ship; the unlock comes before PopulateRun.
			g.state = State.NewGame(g.settings.saveSlot, null, null, true);
			Cheat.UnlockAllContent(g.state);
			g.state.PopulateRun(StarterShip.ships["artemis"], null);
		}


		if (ImGui.Button("& Random Stuff"))
		{
			// Populates a run with a random starter ship and the first three of the shuffled
			// characters, then routes into a real combat against a random screenshottable enemy.
			g.state.PopulateRun(Extensions.Shuffle(StarterShip.ships).First().Value, null, Extensions.Shuffle(NewRunOptions.allChars).Take(3).ToList());
			string enemyType = ScreenshotGalleryTask.GetScreenshottableEnemies().Random(editorRng);
			AI enemy = (AI)Activator.CreateInstance(DB.enemies[enemyType]);
			g.state.ChangeRoute(() => Combat.Make(g.state, enemy, doForReal: true));

			// Each count below scales Mutil.Rand(g.state.time) and rounds it with Math.Round's
			// default midpoint-to-even rule; for example, 0.5 yields 2 removed cards, 10 added
			// cards, 6 artifacts and 9 upgrades.
			int randomNumber = (int)Math.Round(Mutil.Rand(g.state.time) * 3);
			for (int i = 0; i < randomNumber; i++)
			{
				// Shuffling and then removing index 0 removes a random card; RemoveAt(0) throws on
				// an empty deck.
				g.state.deck = Extensions.Shuffle(g.state.deck).ToList();
				g.state.deck.RemoveAt(0);
			}

			randomNumber = (int)Math.Round(Mutil.Rand(g.state.time) * 20);
			for (int i = 0; i < randomNumber; i++)
			{
				// Only the first card of each three-card offering is kept.
				var offering = CardReward.GetOffering(g.state, 3);
				g.state.SendCardToDeck(offering[0], false, false);
			}

			randomNumber = (int)Math.Round(Mutil.Rand(g.state.time) * 11);
			for (int i = 0; i < randomNumber; i++)
			{
				var offering = ArtifactReward.GetOffering(g.state, 3);
				g.state.SendArtifactToChar(offering[0]);
			}

			randomNumber = (int)Math.Round(Mutil.Rand(g.state.time) * 18);
			for (int i = 0; i < randomNumber; i++)
			{
				// The seed offset grows with i, so each pass draws its own value; above 0.5 picks
				// Upgrade.B, otherwise Upgrade.A, applied to a random deck card.
				Extensions.Shuffle(g.state.deck).First().upgrade = Mutil.Rand(g.state.time + (i
					* 93457)) > 0.5 ? Upgrade.B : Upgrade.A;
			}
		}

		if (ImGui.Button("Demo = Pax"))
		{
			// FeatureFlags.Demo is global and stays set for every later game until "Demo = null"
			// clears it.
			FeatureFlags.Demo = DemoMode.PAX;
			g.state = State.NewGame(g.settings.saveSlot, null, new MapDemo());
		}
		ImGui.SameLine();
		if (ImGui.Button("Demo = NextFest"))
		{
			FeatureFlags.Demo = DemoMode.NextFest;
			g.state = State.NewGame(g.settings.saveSlot, null, new MapDemo());
		}
		ImGui.SameLine();
		if (ImGui.Button("Demo = null"))
		{
			FeatureFlags.Demo = null;
			g.state = Cheat.NewGameSkipIntro(g);
		}

		ImGui.Separator();

		if (ImGui.Button("Unlock All Chars"))
			Cheat.UnlockAllChars(g.state);
		ImGui.SameLine();
		if (ImGui.Button("Unlock All Ships"))
			Cheat.UnlockAllShips(g.state);

		ImGui.Separator();

		if (ImGui.Button("Save"))
			g.state.Save();
		ImGui.SameLine();
		if (ImGui.Button("Load"))
			g.state = State.LoadOrNew(g.settings.saveSlot);

		ImGui.Separator();

		if (ImGui.Button("Kill Enemy [P]"))
		{
			// Has an effect only during combat; setting hull to 0 leaves the game's own logic to
			// resolve the kill.
			if (g.state.route is Combat c)
				c.otherShip.hull = 0;
		}
		ImGui.SameLine();
		if (ImGui.Button("Die [K]"))
			g.state.ship.hull = 0;
		ImGui.SameLine();
		if (ImGui.Button("Die Quick"))
		{
			g.state.PopulateRun(StarterShip.ships["artemis"], null);
		}

		ImGui.Separator();

		if (ImGui.Button("Go To Map [SHIFT M]"))
			Cheat.SkipToMap(g.state);

		ImGui.Separator();

		if (ImGui.Button("Defeat Zone"))
			g.state.GoToZone(g.state.map.GetNextMap());
		ImGui.SameLine();
		if (ImGui.Button("Defeat Zone Quick"))
		{
			// Advances to the next map's zone; the Quick variant additionally jumps a ZoneIntro's
			// title timer to its full duration so the intro title ends at once.
			g.state.GoToZone(g.state.map.GetNextMap());
			// ZoneIntros increment zone on their own
			if (g.state.route is ZoneIntro zone)
				zone.titleTimer = ZoneIntro.TITLE_DURATION;
		}

		ImGui.Separator();

		if (ImGui.Button("Artifact Reward"))
			g.state.ChangeRoute_CHEAT(() => new ArtifactReward() { artifacts = ArtifactReward.GetOffering(g.state, 3, limitPools: new() { ArtifactPool.Common }) });
		ImGui.SameLine();
		if (ImGui.Button("A.R. Boss"))
			g.state.ChangeRoute_CHEAT(() => new ArtifactReward() { artifacts = ArtifactReward.GetOffering(g.state, 3, limitPools: new() { ArtifactPool.Boss }) });
		ImGui.SameLine();
		if (ImGui.Button("Card Reward"))
			g.state.ChangeRoute_CHEAT(() => new CardReward() { cards = CardReward.GetOffering(g.state, 3) });
		ImGui.SameLine();
		if (ImGui.Button("C.R. Boss"))
			g.state.ChangeRoute_CHEAT(() => new CardReward() { cards = CardReward.GetOffering(g.state, 3, rarityOverride: Rarity.rare) });

		ImGui.Separator();

		if (ImGui.Button("Upgrade a card"))
			g.state.routeOverride = new CardBrowse() { mode = CardBrowse.Mode.UpgradeCard };
		ImGui.SameLine();
		if (ImGui.Button("Give me every card"))
			Cheat.GiveAllCards(g.state);

		ImGui.Separator();

		if (ImGui.Button("Give me every artifact"))
			Cheat.GiveAllArtifacts(g.state);
		ImGui.SameLine();
		if (ImGui.Button("Give me every status effect"))
			Cheat.GiveAllStatuses(g.state);

		ImGui.Separator();

		if (ImGui.Button("-> Vault"))
			g.state.route = new Vault();
		ImGui.SameLine();
		if (ImGui.Button("Unlock random memory"))
		{
			// Uses a freshly seeded Rand rather than editorRng to choose a character that has
			// lore.
			var c = Vault.charsWithLore.Random(new(unchecked((uint)Mutil.NextRandInt())));
			g.state.storyVars.UnlockOneMemory(c);
		}
		ImGui.SameLine();
		if (ImGui.Button("+ one seen"))
		{
			// Marks only the first memory that is unlocked but unseen; nothing happens when none
			// qualifies.
			var unseenUnlocked = Vault.GetVaultMemories(g.state)
				.SelectMany((m) => m.memoryKeys)
				.Where((m) => m.unlocked && !m.seen);
			var firstKey = unseenUnlocked.FirstOrDefault()?.key;
			if (firstKey != null)
				DB.story.MarkNodeSeen(g.state, firstKey);
		}
		ImGui.SameLine();
		if (ImGui.Button("+ all seen"))
		{
			// Marks every vault memory key as seen, whether unlocked or not.
			var seenAll = Vault.GetVaultMemories(g.state)
				.SelectMany((m) => m.memoryKeys);
			foreach (var entry in seenAll)
				DB.story.MarkNodeSeen(g.state, entry.key);
		}
		ImGui.SameLine();
		if (ImGui.Button("Unlock all"))
		{
			Cheat.UnlockAllVault(g.state);
		}

		if (ImGui.Button("-> Random Run Summary"))
		{
			g.state.ChangeRoute(() => new RunSummaryRoute() { runSummary = RunSummary.MakeMock() });
		}

		ImGui.SameLine();
		if (ImGui.Button("Fake history"))
		{
			if (g.state.slot is int slot)
			{
				// Writes 200 mock summaries to the current slot, only when a slot is set. Each
				// timestamp is moved back by (random % 100000) × 10,000,000; a remainder of 3, for
				// example, subtracts 30,000,000.
				for (int i = 0; i < 200; i++)
				{
					var summary = RunSummary.MakeMock();
					summary.timestamp -= Mutil.NextRandInt() % 100000 * 10000000L;
					summary.Save(slot);
				}

				// When the run history list is open, its cached runs are dropped so the next
				// selection reads the new files.
				if (g.metaRoute?.subRoute is Codex { subRoute: RunHistoryList list })
				{
					list.runs = null;                   // reload from disk when GUI selected
					list.loadedSummaries.Clear();
				}
			}
		}
		ImGui.SameLine();
		if (ImGui.Button("Clear history"))
		{
			if (g.state.slot is int slot)
			{
				// Clears history by enforcing a maximum run count of 0 on the slot.
				RunSummary.EnforceMaxRunCount(slot, 0);

				if (g.metaRoute?.subRoute is Codex { subRoute: RunHistoryList list })
				{
					list.runs = null;                   // reload from disk when GUI selected
					list.loadedSummaries.Clear();
				}
			}
		}

		ImGui.SameLine();
		if (ImGui.Button("Fill Logbook"))
		{
			// The rng picks teams, ships and cards; Mutil.NextRandInt decides win or loss and
			// difficulty.
			Rand rng = new(unchecked((uint)Mutil.NextRandInt()));

			// fill a few teams with random wins and losses

			for (int t = 0; t < 50; t++)
			{
				// Distinct drops repeated characters, and the check below skips such teams, so
				// fewer than 50 combos may be updated.
				List<string> team = Enumerable.Range(0, 3)
					.Select(_ => NewRunOptions.allChars.Random(rng).ToString())
					.Distinct()
					.ToList();
				if (team.Count != 3)
					continue;

				string ship = StarterShip.ships.Keys.ToList().Random(rng);

				string key = BigStats.MakeComboKey(team, ship);

				ComboStats combo = g.state.bigStats.GetComboOrCreate(key);
				combo.runs++;
				bool won = (Mutil.NextRandInt() % 2) == 1;
				combo.wins += won ? 1 : 0;
				if (won)
				{
					int diff = Mutil.NextRandInt() % 4;
					// Keeps the highest winning difficulty (0–3); a null previous value is
					// replaced by diff. For example, null and 2 gives 2, while 3 and 1 keeps 3.
					combo.maxDifficultyWin = Math.Max(combo.maxDifficultyWin ?? diff, diff);
				}
			}

			// Flags the stats as changed after all combo edits are made.
			g.state.bigStats.isDirty = true;

			// fill some cards

			for (int i = 0; i < 50; i++)
			{
				// Fifty random released cards are added by key; repeats are possible, since draws
				// are independent.
				var card = DB.releasedCards.Random(rng);
				g.state.storyVars.cardsOwned.Add(card.Key());
			}

			// clear logbook cached data
			if ((g.metaRoute?.subRoute as Codex)?.subRoute is LogBook logbook)
				logbook.ClearCached();
		}

		// These gallery and test buttons assign route directly instead of going through
		// ChangeRoute.
		if (ImGui.Button("Ships")) g.state.route = new ShipGallery();
		ImGui.SameLine();
		if (ImGui.Button("Blurbs")) g.state.route = new BlurbGallery();
		ImGui.SameLine();
		if (ImGui.Button("Sound")) g.state.route = new SoundTest();
		ImGui.SameLine();
		if (ImGui.Button("UI")) g.state.route = new UIGallery();
		ImGui.SameLine();
		if (ImGui.Button("Text Bench")) g.state.route = new TextStressTest();
		ImGui.SameLine();
		if (ImGui.Button("Text Examples")) g.state.route = new TextExamples();
		ImGui.SameLine();
		if (ImGui.Button("Query")) g.state.route = new StoryQueryStressTest();
		if (ImGui.Button("Portraits")) g.state.route = new PortraitGallery();
		ImGui.SameLine();
		if (ImGui.Button("Fonts")) g.state.route = new FontGallery();
		ImGui.SameLine();
		// "Credits" opens them as if from the menu (accessedFromMenu = true), while "Slow Credits"
		// passes false.
		if (ImGui.Button("Credits")) g.state.route = new Credits() { accessedFromMenu = true };
		ImGui.SameLine();
		if (ImGui.Button("Slow Credits")) g.state.route = new Credits() { accessedFromMenu = false };

		ImGui.Separator();
		if (ImGui.Button("Toggle Chroma BG"))
			if (g.state.route is Combat c)
			{
				// Toggles between chroma and the saved background, and only during combat; the
				// current background is stored in lastBG before chroma replaces it.
				if (c.bg is BGChroma)
					c.bg = lastBG;
				else
				{
					lastBG = c.bg;
					c.bg = new BGChroma();
				}
			}

		ImGui.Separator();

		if (ImGui.Button("Toggle GIF Mode (tm)"))
			FeatureFlags.GifMode = !FeatureFlags.GifMode;

		if (ImGui.Button("Combat Pics"))
			screenshotGalleryTask = ScreenshotGalleryTask.Make();
		ImGui.SameLine();
		if (ImGui.Button("Card Pics"))
			screenshotGalleryTask = CardGallery.Make(null);
		ImGui.SameLine();

		if (ImGui.Button("(en)"))
			screenshotGalleryTask = CardGallery.Make(new() { "en" });

		ImGui.Separator();

		ImGui.Text(Input.gamepadDisplayName ?? "<no gamepad connected>");

		ImGui.Text("Force Platform Icons");
		ImGui.SameLine();
		ImGui.SetNextItemWidth(100);
		// Maps the nullable override to a combo index and back each frame; for example, null shows
		// index 0, and choosing index 3 stores (Platform)2.
		int platIdx = PLATFORM_OVERRIDE.HasValue ? (int)PLATFORM_OVERRIDE + 1 : 0;
		ImGui.Combo("##platform", ref platIdx, PLATFORM_NAMES, PLATFORM_NAMES.Length);
		PLATFORM_OVERRIDE = platIdx != 0 ? (Platform)(platIdx - 1) : null;

		// Checkboxes bind by ref to static FeatureFlags fields, so a change applies globally at
		// once.
		ImGui.Checkbox("Loc as gibberish", ref FeatureFlags.LocWithJibberish);
		ImGui.Checkbox("Hide all tooltips", ref FeatureFlags.DisableTooltips);
	}

	/// <summary>
	/// Builds the node list in stages: search results first, then, when Critical Path is on, the
	/// critical-path keys that exist in DB.story replace those results, so the search is ignored;
	/// combat nodes and nodes without a choiceFunc are then removed.
	/// </summary>
	private void PanelNarrative(G g)
	{
		ImGui.Checkbox("Events Only", ref eventsOnly);
		ImGui.Checkbox("No Shouts", ref noShouts);
		ImGui.Checkbox("Critical Path", ref criticalPathOnly);

		ImGui.SetNextWindowSizeConstraints(new Vector2(250, 400), new Vector2(5000, 5000));

		var nodes = DB.story.SearchNodes(searchStrNarrative).ToList();
		if (criticalPathOnly)
			nodes = criticalPath
				.Where(key => DB.story.all.ContainsKey(key))
				.Select(k => new KeyValuePair<string, StoryNode>(k, DB.story.all[k]))
				.ToList();
		if (noShouts)
			nodes.RemoveAll((node) => node.Value.type == NodeType.combat);
		if (eventsOnly)
			nodes.RemoveAll((node) => node.Value.choiceFunc == null);

		// Event nodes open their dialogue via ChangeRoute_CHEAT, returning to the map by default;
		// combat nodes play a shout sequence only while in combat, and other node types do
		// nothing.
		void dispatchActEvent(string key)
		{
			var node = DB.story.all[key];
			if (node.type == NodeType.@event)
			{
				g.state.ChangeRoute_CHEAT(() => Dialogue.MakeDialogueRouteOrSkip(g.state, key, OnDone.map));

				// hack around missing onDone on post-battle events
				Match postBattleRun = new Regex("RunWinWho_([A-Za-z]+)_(\\d+)").Match(key);
				if (postBattleRun != null && postBattleRun.Success)
				{
					g.state.storyVars.runWinChar = (Deck)Enum.Parse(typeof(Deck), postBattleRun.Groups[1].Value.ToLowerInvariant());
					g.state.GetDialogue().onDone = OnDone.vault;
					return;
				}
				// The pattern is not anchored, so it matches "_Memory_" anywhere in the key; this
				// is checked after the run-win pattern.
				Match postBattleVault = new Regex("([A-Za-z]+)_Memory_(\\d+)").Match(key);
				if (postBattleVault != null && postBattleVault.Success)
				{
					g.state.GetDialogue().onDone = OnDone.vault;
					return;
				}

				// HACK: unset run win char for items about hilde and the general
				g.state.storyVars.runWinChar = null;
				var dialogue = g.state.GetDialogue();
				if (dialogue != null && dialogue.bg is BGRunWin)
					dialogue.onDone = OnDone.runWin;
			}
			else if (node.type == NodeType.combat)
			{
				if (g.state.route is Combat combat)
					Narrative.ActivateShoutSequence(g, combat, key);
			}
		}

		// Enter activates the selected row after clamping the cursor and storing the clamped
		// value; for example, cursor 7 with 3 matches becomes 2.
		if (ImGui.InputText(
			"Search",
			ref searchStrNarrative,
			255,
			ImGuiInputTextFlags.EnterReturnsTrue | ImGuiInputTextFlags.AutoSelectAll) && nodes.Count != 0)
			dispatchActEvent(nodes.ElementAt(cursorPosNarrative = Math.Min(cursorPosNarrative, nodes.Count - 1)).Key);

		if (ImGui.BeginListBox("Scenes", ImGui.GetContentRegionAvail()))
		{
			for (int i = 0; i < nodes.Count; i++)
			{
				// Clicking a row both selects it and activates it in the same frame.
				ImGui.Selectable(nodes[i].Key, i == cursorPosNarrative);
				if (ImGui.IsItemClicked())
				{
					cursorPosNarrative = i;
					dispatchActEvent(nodes.ElementAt(cursorPosNarrative).Key);
				}
			}

			ImGui.EndListBox();
		}
	}

	private void PanelCards(G g)
	{
		// Spawns a new card instance: into the hand during combat, otherwise into the deck.
		void act(string key)
		{
			var card = (Card)Activator.CreateInstance(DB.cards[key]);
			if (g.state.route is Combat combat)
				combat.SendCardToHand(g.state, card);
			else
				g.state.SendCardToDeck(card, false, false);
		}

		ImGui.SetNextWindowSizeConstraints(new Vector2(250, 400), new Vector2(5000, 5000));

		IEnumerable<KeyValuePair<string, Type>> filteredCards = DB.cards.AsEnumerable();
		if (searchStrCards.Length > 0)
			filteredCards = filteredCards.Where(c => c.Key.ToLower().Contains(searchStrCards));
		if (filterDeck is Deck fd)
			filteredCards = filteredCards.Where(c => fd == DB.cardMetas[c.Key].deck);
		var filteredKeys = filteredCards.OrderBy(c => c.Key).ToList();

		if (ImGui.InputText(
			"Search",
			ref searchStrCards,
			255,
			ImGuiInputTextFlags.EnterReturnsTrue | ImGuiInputTextFlags.AutoSelectAll) && filteredKeys.Count != 0)
			act(filteredKeys.ElementAt(cursorPosCards = Math.Min(cursorPosCards, filteredKeys.Count - 1)).Key);

		if (ImGui.BeginCombo("Filter by deck", filterDeck?.ToString() ?? "All"))
		{
			if (ImGui.Selectable("All", !filterDeck.HasValue))
				filterDeck = null;
			foreach (var deck in allDecks)
				if (ImGui.Selectable(deck.Key(), filterDeck == deck))
					filterDeck = deck;
			ImGui.EndCombo();
		}

		if (ImGui.BeginListBox("Cards", ImGui.GetContentRegionAvail()))
		{
			for (int i = 0; i < filteredKeys.Count; i++)
			{
				ImGui.Selectable(filteredKeys[i].Key, i == cursorPosCards);
				if (ImGui.IsItemClicked())
				{
					cursorPosCards = i;
					act(filteredKeys.ElementAt(cursorPosCards).Key);
				}
			}

			ImGui.EndListBox();
		}
	}

	private void PanelEnemies(G g)
	{
		// Starts a real combat against a new instance of the chosen enemy type, replacing the
		// current route.
		void act(string enemyType)
		{
			g.state.ChangeRoute_CHEAT(() => Combat.Make(g.state, (AI)(Activator.CreateInstance(DB.enemies[enemyType])), doForReal: true));
		}

		ImGui.SetNextWindowSizeConstraints(new Vector2(250, 400), new Vector2(5000, 5000));

		var filteredKeys =
			DB.enemies.Where(c => c.Key.ToLower().Contains(searchStrEnemy)).OrderBy(c => c.Key).ToList();
		if (ImGui.InputText(
			"Search",
			ref searchStrEnemy,
			255,
			ImGuiInputTextFlags.EnterReturnsTrue | ImGuiInputTextFlags.AutoSelectAll) && filteredKeys.Count != 0)
			act(filteredKeys.ElementAt(cursorPosEnemy = Math.Min(cursorPosEnemy, filteredKeys.Count - 1)).Key);

		if (ImGui.BeginListBox("Enemies", ImGui.GetContentRegionAvail()))
		{
			for (int i = 0; i < filteredKeys.Count; i++)
			{
				ImGui.Selectable(filteredKeys[i].Key, i == cursorPosEnemy);
				if (ImGui.IsItemClicked())
				{
					cursorPosEnemy = i;
					act(filteredKeys.ElementAt(cursorPosEnemy).Key);
				}
			}

			ImGui.EndListBox();
		}
	}

	private void PanelArtifacts(G g)
	{
		void actAdd(string name)
		{
			// Left-click and Enter add a new instance of the artifact; right-click removes it by
			// key through ALoseArtifact.
			var artifact = (Artifact)Activator.CreateInstance(DB.artifacts[name]);
			g.state.SendArtifactToChar(artifact);
		}
		void actRemove(string name)
		{
			ALoseArtifact.DoRemoveArtifact(g.state, name);
		}
		void act(string name, bool remove)
		{
			if (remove) actRemove(name);
			else actAdd(name);
		}

		ImGui.SetNextWindowSizeConstraints(new Vector2(250, 400), new Vector2(5000, 5000));

		var filteredKeys =
			DB.artifacts.Where(c => c.Key.ToLower().Contains(searchStrArtifact)).OrderBy(c => c.Key).ToList();

		if (ImGui.Button("Give All"))
			Cheat.GiveAllArtifacts(g.state);

		if (ImGui.InputText(
			"Search",
			ref searchStrArtifact,
			255,
			ImGuiInputTextFlags.EnterReturnsTrue | ImGuiInputTextFlags.AutoSelectAll) && filteredKeys.Count != 0)
			act(filteredKeys.ElementAt(cursorPosArtifact = Math.Min(cursorPosArtifact, filteredKeys.Count - 1)).Key, false);

		if (ImGui.BeginListBox("Artifacts", ImGui.GetContentRegionAvail()))
		{
			for (int i = 0; i < filteredKeys.Count; i++)
			{
				ImGui.Selectable(filteredKeys[i].Key, i == cursorPosArtifact);
				if (ImGui.IsItemClicked(ImGuiMouseButton.Left))
				{
					cursorPosArtifact = i;
					act(filteredKeys.ElementAt(cursorPosArtifact).Key, false);
				}
				if (ImGui.IsItemClicked(ImGuiMouseButton.Right))
				{
					cursorPosArtifact = i;
					act(filteredKeys.ElementAt(cursorPosArtifact).Key, true);
				}
			}
			ImGui.EndListBox();
		}
	}

	private void PanelStatuses(G g)
	{
		// Adds amt of the status to the player's ship: +1 on left-click or Enter, -1 on
		// right-click.
		void act(Status name, int amt)
		{
			g.state.ship.Add(name, amt);
		}

		var io = ImGui.GetIO();

		ImGui.SetNextWindowSizeConstraints(new Vector2(250, 400), new Vector2(5000, 5000));

		var filteredKeys =
		DB.statuses.Keys.Where(c => c.Key().Contains(searchStrStatus)).OrderBy(c => c.Key()).ToList();
		if (ImGui.InputText(
			"Search",
			ref searchStrStatus,
			255,
			ImGuiInputTextFlags.EnterReturnsTrue | ImGuiInputTextFlags.AutoSelectAll) && filteredKeys.Count != 0)
			act(filteredKeys.ElementAt(cursorPosStatus = Math.Min(cursorPosStatus, filteredKeys.Count - 1)), 1);

		if (ImGui.BeginListBox("Statuses", ImGui.GetContentRegionAvail()))
		{
			for (int i = 0; i < filteredKeys.Count; i++)
			{
				ImGui.Selectable(filteredKeys[i].ToString(), i == cursorPosStatus);
				if (ImGui.IsItemClicked(ImGuiMouseButton.Left))
				{
					cursorPosStatus = i;
					act(filteredKeys.ElementAt(cursorPosStatus), 1);
				}
				if (ImGui.IsItemClicked(ImGuiMouseButton.Right))
				{
					cursorPosStatus = i;
					act(filteredKeys.ElementAt(cursorPosStatus), -1);
				}
			}
			ImGui.EndListBox();
		}
	}

	private void PanelCombatLog(G g)
	{
		ImGui.BeginChild("CombatLog");

		// The left pane takes half the available width; after SameLine, the right pane's width is
		// measured again from the space that remains.
		ImGui.BeginChild("CombatLogLeft", new Vector2(ImGui.GetContentRegionAvail().X * 0.5f, ImGui.GetContentRegionAvail().Y), true);
		if (g.state.route is Combat firstCombat)
			foreach (var entry in firstCombat.actionLog)
				ImGui.Text(entry.Key());
		ImGui.EndChild();

		ImGui.SameLine();

		ImGui.BeginChild("CombatLogRight", new Vector2(ImGui.GetContentRegionAvail().X, ImGui.GetContentRegionAvail().Y), true);
		if (g.state.route is Combat secondCombat)
			foreach (var entry in secondCombat.cardActions)
				ImGui.Text(entry.Key());
		ImGui.EndChild();

		ImGui.EndChild();
	}

	private void PanelDebug(G g)
	{
		ImGui.BeginChild("Debug");

		// Current, average, min and max are read from the ring buffer that RecFps fills.
		ImGui.Value("FPS Current", (int)fps[fpsIndex]);
		ImGui.Value("FPS Avg", (int)fps.Average());
		ImGui.Value("FPS Min", (int)fps.Min());
		ImGui.Value("FPS Max", (int)fps.Max());
		ImGui.Value("Last frame duration", (float)lastFrameDuration);
		ImGui.Value("Last frame busy time", (float)lastFrameBusyTime);

		// Exponential moving average; for example, avg 10 with a busy time of 20 becomes 10 × 0.95
		// + 20 × 0.05 = 10.5.
		lastFrameBusyTimeAvg = lastFrameBusyTimeAvg * 0.95 + lastFrameBusyTime * 0.05;
		ImGui.Value("Last frame busy time avg", (float)lastFrameBusyTimeAvg);

		// Passing false reads the managed heap size without forcing a collection.
		var newMem = GC.GetTotalMemory(false);
		ImGui.Value("Mem total, B", (int)newMem);
		ImGui.Value("Mem per frame, B", (int)(newMem - lastMem));

		// The first reading and frames where the heap shrank after a collection are left out of
		// the average, so it tracks allocation growth.
		if (lastMem != 0 && newMem - lastMem >= 0)
			averagePerFrame = averagePerFrame * 0.98 + (newMem - lastMem) * 0.02;
		ImGui.Value("Avg mem per frame, B", (int)averagePerFrame);

		lastMem = newMem;

		ImGui.Separator();

		ImGui.Value("Sprites loaded in memory", SpriteLoader.textures.Count);
		if (ImGui.TreeNodeEx("loaded sprites", ImGuiTreeNodeFlags.None, "List loaded sprites"))
		{
			// Each loaded sprite's path is looked up through SpriteMapping.
			foreach (KeyValuePair<Spr, Texture2D?> e in SpriteLoader.textures)
				ImGui.Text(SpriteMapping.mapping[e.Key].path);
			ImGui.TreePop();
		}

		ImGui.Value("Sprites missing", SpriteLoader.missingTexturesWarn.Count);
		if (ImGui.TreeNodeEx("missing sprites", ImGuiTreeNodeFlags.None, "Show missing sprites"))
		{
			foreach (Spr spr in SpriteLoader.missingTexturesWarn)
				ImGui.Text(SpriteMapping.mapping[spr].path);
			ImGui.TreePop();
		}

		ImGui.Separator();

		ImGui.Value("Sprites drawn this frame", Draw.spritesThisFrame);
		ImGui.Value("Mode changes (ours)", Draw.spriteBatchGroups);
		ImGui.Value("Draw calls total", Draw.mgReportedDrawCalls);
		foreach (var entry in stats) ImGui.Value(entry.Key, (float)entry.Value);

		ImGui.Separator();

		ImGui.Value("Pixel Text cache entries", Draw.pixelFontCache.Count);

		// Counts the entries of the nested caches; for cachedPairs_int and cachedPairs_vec the
		// value is a string, so its length in characters is added.
		int entries = 0;
		foreach (KeyValuePair<string, Dictionary<int, string>> item in DB.cachedPairs_str_int)
			entries += item.Value.Count;
		foreach (KeyValuePair<string, Dictionary<string, string>> item in DB.cachedPairs_str_str)
			entries += item.Value.Count;
		foreach (KeyValuePair<int, string> item in DB.cachedPairs_int)
			entries += item.Value.Length;
		foreach (KeyValuePair<Vec, string> item in DB.cachedPairs_vec)
			entries += item.Value.Length;
		foreach (KeyValuePair<string, Dictionary<string, string>> item in DB.formatPairs_str_str)
			entries += item.Value.Count;
		entries += DB.varLenFormatPairs_str.Count;
		ImGui.Value("String cache entries", entries);

		ImGui.Separator();

		FMOD.Memory.GetStats(out int currentAlloc, out _, true);
		// Converts the current FMOD allocation from bytes using decimal megabytes; for example,
		// 5,000,000 bytes shows 5.
		ImGui.Value("FMOD memory usage MB", (float)(currentAlloc / (1000.0 * 1000.0)));

		ImGui.Separator();

		// The label reflects whether a test runner currently exists; one button starts and stops
		// it.
		if (ImGui.Button(g.testRunner == null ? "Speedrunner Start" : "Speedrunner Stop"))
			g.ToggleTestRunner();

		if (ImGui.Button("Test Steamworks Frield list"))
			foreach (Steamworks.Friend friend in Steamworks.SteamFriends.GetFriends())
			{
				Log.Line($"{friend.Id}: {friend.Name}");
				Log.Line($"{friend.IsOnline} / {friend.SteamLevel}");
			}

		if (ImGui.Button("Test Steamworks - Cheevo"))
			Cheevos.TryCheevo(g.state, "TEST_CHEEVO");

		if (ImGui.Button("Test Steamworks - Ingame Status"))
			RichPresence.TrySet("steam_display", "#MainMenu");

		ImGui.EndChild();
	}

	private void PanelRender(G g)
	{
		ImGui.BeginChild("Render Tree");

		ImGui.Text("Hover box: " + g.hoverKey);
		ImGui.Text("Box count: " + g.boxes.Count);

		ImGui.Separator();

		// Lists the key of every box in g.boxes, with "<no key>" for a null key.
		foreach (Box box in g.boxes)
		{
			ImGui.Text(box.key?.ToString() ?? "<no key>");
		}
		ImGui.EndChild();
	}

	private void PanelSaves(G g)
	{
		// Loading installs a deep copy, so later play does not alter the stored slot.
		void selectNode(NamedState state)
			=> g.state = Mutil.DeepCopy(state.state);

		ImGui.BeginChild("Saves");
		ImGui.SetNextWindowSizeConstraints(new Vector2(250, 400), new Vector2(5000, 5000));

		if (ImGui.Button("New save"))
		{
			// New saves deep-copy the current state under the name "untitled" and persist the list
			// right away.
			NamedState namedState = new NamedState()
			{
				name = "untitled",
				state = Mutil.DeepCopy(g.state),
			};
			debugSaves.slots.Add(namedState);
			debugSaves.Save();
		}

		List<NamedState> nodes = debugSaves.slots;
		for (int i = 0; i < nodes.Count; i++)
		{
			NamedState curr = nodes[i];

			// The "##i" suffix keeps each row's widget IDs unique; the name is written to disk
			// only when Enter is pressed.
			if (ImGui.InputText(
				$"##{i}",
				ref curr.name,
				255,
				ImGuiInputTextFlags.EnterReturnsTrue | ImGuiInputTextFlags.AutoSelectAll))
			{
				debugSaves.Save();
			}

			ImGui.SameLine();
			if (ImGui.Button($"Load##{i}"))
				selectNode(nodes.ElementAt(i));

			ImGui.SameLine();
			if (ImGui.Button($"Overwrite##{i}"))
			{
				debugSaves.slots[i].state = Mutil.DeepCopy(g.state);
				debugSaves.Save();
			}

			ImGui.SameLine();
			if (ImGui.Button($"Delete##{i}"))
			{
				// Removing row i shifts later rows down, while the loop continues at i + 1, so the
				// row moved into i is not drawn until the next frame.
				debugSaves.slots.RemoveAt(i);
				debugSaves.Save();
			}
		}

		ImGui.EndChild();
	}
}
