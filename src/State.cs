/*
 * Holds the full mutable state of one save slot: the run's characters, artifacts and deck, story
 * progress, separate random streams, and the current route with an optional overlay route. Route
 * changes go through ChangeRoute, which exits the old route, clears the overlay and particles,
 * builds and enters the new route, then saves when SaveIfRelease allows; PopulateRun, EndRun and
 * TryCloseRoute all use it. Update advances timers, artifacts, ship, map and the active route each
 * frame, and Render draws either the overlay or the main route with the cockpit. Load, NewGame and
 * LoadOrNew create instances for a slot folder, and Save writes the state file plus the big stats
 * file when those are dirty.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using FSPRO;
using Microsoft.Xna.Framework.Input;
using Newtonsoft.Json;

public class State : OnInputPhase
{
	/// <summary>
	/// Rebuilt by PopulateRun, sorted by Deck value; SendArtifactToChar gives an artifact to the
	/// first character whose deckType matches its owner.
	/// </summary>
	public List<Character> characters   	= new();
	/// <summary>
	/// Artifacts not held by a character; AddNonCharacterArtifact keeps at most one per concrete
	/// type, and GetDifficulty reads HARDMODE only from here.
	/// </summary>
	public List<Artifact> artifacts	= new();
	/// <summary>
	/// Cards outside the combat piles; FindCard, RemoveCardFromWhereverItIs and DebugSafeIdCheck
	/// also cover hand, discard and exhausted while the route is a Combat.
	/// </summary>
	public List<Card> deck				= new();
	public StoryVars storyVars			= new();
	public CockpitAnimation cockpitAnimation = new();
	/// <summary>
	/// Drained one action at a time by TryCloseRoute when the main route closes; EndRun empties it,
	/// and GetCurrentQueue falls back to it outside combat and dialogue.
	/// </summary>
	public List<CardAction> rewardsQueue = new();
	[JsonIgnore]	// serialized separately
	public BigStats bigStats = new();
	/// <summary>
	/// Each stream starts from a fixed seed and is replaced in SeedRand by an offshoot of one
	/// generator built from the run seed, so the streams differ from each other yet repeat for the
	/// same seed.
	/// </summary>
	public Rand rngCurrentEvent 			= new(1);
	public Rand rngZone 				= new(1);
	public Rand rngShuffle 				= new(1);
	public Rand rngActions 				= new(1);
	public Rand rngScript  				= new(1);
	public Rand rngAi  					= new(1);
	public Rand rngCardOfferings 		= new(1);
	public Rand rngArtifactOfferings 	= new(1);
	public RunConfig runConfig			= new ();
	public string saveId = Guid.NewGuid().ToString();		// unique to this save system, won't change between runs
	public string runId = Guid.NewGuid().ToString();		// is changed every time a new run is started, so allows analytics to correlate an analytic group with that run.

	/// <summary>
	/// Null means no slot: Save returns early, SaveIfRelease never saves, and the achievement hooks
	/// in OnHasCard, OnHasArtifact and MakeRunWinRoute are skipped.
	/// </summary>
	public int? slot;
	public int version; // the CURRENT_VERSION this savegame was created with
	/// <summary>
	/// Load treats any save whose version differs from this after migration as corrupted.
	/// </summary>
	public const int CURRENT_VERSION = 22;

	/// <summary>
	/// Seconds accumulated from g.dt in Update; drives the shake oscillation in GetCameraPos.
	/// </summary>
	public double time;
	/// <summary>
	/// Kept within 0 to 2 by AddShake and decayed every frame in Update.
	/// </summary>
	public double shake;
	public Color flash;
	public Ship ship;
	public MapBase map;
	public Route route;
	/// <summary>
	/// Overlay such as the map or deck browser, updated and rendered instead of route; every
	/// ChangeRoute clears it.
	/// </summary>
	public Route? routeOverride;
	public uint seed;

	// --- run-end summary data ---

	/// <summary>
	/// Set when a won run is summarised; cleared once the summary route has been shown.
	/// </summary>
	public RunSummary? pendingRunSummary;

	/// <summary>
	/// Reset to zero whenever SeedRand starts a new run.
	/// </summary>
	public int runPacketCount;

	/// <summary>
	/// Each slot is a folder holding both files, so Delete and BackupCorruptedSave act on the save
	/// and its big stats together.
	/// </summary>
	public static string GetSlotPath(int slot) => $"Slot{slot}";

	public static string GetSavePath(int slot) => Path.Combine(GetSlotPath(slot), "Save.json");
	public static string GetBigStatsPath(int slot) => Path.Combine(GetSlotPath(slot), "BigStats.json");

	public void Save()
	{
		// Without a slot there is no path, so nothing is written.
		if (slot is not { } actualSlot)
			return;

		double timeStart = Mutil.NowMs();
		try
		{
			Storage.Save(this, GetSavePath(actualSlot));
			if (bigStats.isDirty)
			{
				// The dirty flag is cleared before the write, so if the stats write throws, the
				// next Save skips the stats unless they are marked dirty again.
				bigStats.isDirty = false;
				bigStats.Save(actualSlot);
			}
		}
		catch (Exception ex)
		{
			Log.Line("Failed to serialize. Reason: " + ex.Message);
			Log.Line($"Failed to save in {Mutil.NowMs() - timeStart:n2} ms");
			// Rethrows after logging, so callers such as ChangeRoute see the failure.
			throw;
		}

		if (FeatureFlags.Debug)
			Log.Line($"Saved in {Mutil.NowMs() - timeStart:n2} ms");
	}

	/// <summary>
	/// Three outcomes: both fields at defaults when no save file exists, state set on success,
	/// isCorrupted set when reading, migrating or the version check failed.
	/// </summary>
	public class SaveSlot
	{
		public bool isCorrupted;
		public State? state;
	}

	public static SaveSlot Load(int slot)
	{
		double timeStart = Mutil.NowMs();
		string path = GetSavePath(slot);
		if (!Storage.Exists(path))
			return new SaveSlot();

		try
		{
			// Migration runs during deserialization; the version check below applies to the
			// migrated result.
			var state = Storage.Load<State>(path, Migrate.MigrateSavegame);
			state.slot = slot;

			if (state.version != CURRENT_VERSION)
				throw new Exception("Sorry, old version, wiping save (when released, this will migrate saves)");

			if (FeatureFlags.Debug)
				Log.Line($"Loaded in {Mutil.NowMs() - timeStart:n2} ms");
			
			// bigStats is not part of the serialized state, so it is read from its own file, with
			// a fresh instance when that yields null.
			state.bigStats = BigStats.Load(slot) ?? new BigStats();
			state.OnLoaded();
			return new SaveSlot { state = state };
		}
		catch (Exception ex)
		{
			// Every failure, including the version mismatch thrown above, is logged and turned
			// into a corrupted slot instead of propagating.
			Log.Line("Failed to deserialize.\n" + ex.Message + "\n" + ex.StackTrace);
			return new SaveSlot { isCorrupted = true };
		}
	}

	public static void BackupCorruptedSave(int slot)
	{
		// Format: yyyyMMdd_HHmmss (e.g. 20260112_163432)
		string datetime = DateTime.Now.ToString("yyyyMMdd_HHmmss");
		string name = $"Slot{slot}.backup.{datetime}";

		Log.Line("Writing corrupted save to file: " + name);
		// Moves the whole slot folder aside under a timestamped name, leaving the slot empty for a
		// new game.
		Storage.MoveDirectory(GetSlotPath(slot), name);
	}

	public static void Delete(int slot)
	{
		Storage.DeleteFolder(GetSlotPath(slot));
	}

	public static List<SaveSlot> GetSaveSlots()
	{
		// Fully loads slots 0, 1 and 2 in order, including big stats and the OnLoaded unlock
		// checks, so each list index equals its slot number.
		return new List<int> { 0, 1, 2 }.Select(n => Load(n)).ToList();
	}

	public static State LoadOrNew(int slot)
	{
		// A missing and a corrupted save both give a null state, so either starts a new game in
		// the slot; this does not back up the corrupted data.
		return Load(slot).state ?? NewGame(slot);
	}

	public void OnLoaded()
	{
		// Ew gross. I need a place to put this migration, but this isn't it. This is where SaveSlot.Load() is and I can't
		// really say that it is only ever needed there.
		if (storyVars.visitedNodes.Contains("PostCrystal_Books_4"))
			storyVars.unlockedChars.Add(Deck.shard);

		// Reapplies unlocks derived from saved progress: ten wins unlock one ship, forty owned
		// artifact keys another, matching the check in OnHasArtifact.
		if (storyVars.winCount >= 10)
			storyVars.UnlockShip("boat");
		if (storyVars.artifactsOwned.Count() >= 40)
			storyVars.UnlockShip("jupiter");
	}

	public bool IsOutsideRun()
	{
		// These are the screens between runs; CanLookAtMapRightOrDeckNow blocks the map and deck
		// views on all of them.
		return route is Defeat or NewRunOptions or UnlockedDeck or RunSummaryRoute or RunSummaryProgress or Vault;
	}

	/// <summary>
	/// The order of Offshoot calls decides which sub-stream each generator gets, so reordering them
	/// changes every seeded run; a fresh runId marks the new run.
	/// </summary>
	public void SeedRand(uint seed = 0)
	{
		this.seed = seed;
		var globalRand = new Rand(seed);
		rngZone = globalRand.Offshoot();
		rngCurrentEvent = globalRand.Offshoot();
		rngShuffle = globalRand.Offshoot();
		rngActions = globalRand.Offshoot();
		rngScript = globalRand.Offshoot();
		rngAi = globalRand.Offshoot();
		rngCardOfferings = globalRand.Offshoot();
		rngArtifactOfferings = globalRand.Offshoot();
		this.runId = Guid.NewGuid().ToString();
		this.runPacketCount = 0;
	}

	public void AddShake(double amt)
	{
		// Example: shake 1.5 plus 1.0 is clamped to 2; a negative amount cannot push it below 0.
		shake = Mutil.Clamp(shake + amt, 0, 2);
	}

	public void OnHasCard(Card card)
	{
		// The set's Add returns false for a key already recorded, so the achievement hook fires
		// only the first time a card key is seen.
		if (!storyVars.cardsOwned.Add(card.Key()))
			return;

		if (slot != null)
		{
			Cheevos.OnHasNewCard(this, card);
		}
	}

	public void OnHasArtifact(Artifact r)
	{
		if (storyVars.artifactsOwned.Add(r.Key()) && slot != null)
		{
			Cheevos.OnHasNewArtifact(this, r);
		}

		// Unlike the achievement hook, this unlock check runs even for an artifact already owned.
		if (storyVars.artifactsOwned.Count() >= 40)
			storyVars.UnlockShip("jupiter");
	}

	public void SendCardToDeck(Card card, bool doAnimation = false, bool insertRandomly = false)
	{
		OnHasCard(card);

		if (insertRandomly)
			deck.Insert(rngShuffle.NextInt() % (deck.Count + 1), card);
		else
			deck.Add(card);

		card.targetPos = Combat.deckPos + new Vec(2, 0);
		// Without animation the card snaps to its target beside the deck position instead of
		// moving there.
		if (!doAnimation)
			card.pos = card.targetPos;
	}

	public Route MakeZoneIntroDialogue()
	{
		// The zone's dialogue tag is looked up with a leading dot; MakeDialogueRouteOrSkip decides
		// what happens when nothing matches.
		return Dialogue.MakeDialogueRouteOrSkip(this, DB.story.QuickLookup(this, "." + map.GetZoneDialogueTag()), OnDone.visitCurrent);
	}

	public Route MakeRunStartTreats()
	{
		// Difficulty 3 or higher switches to the alternative start sequence.
		string startKey = GetDifficulty() >= 3 ? "BootSequenceDownside" : "BootSequence";
		return Dialogue.MakeDialogueRouteOrSkip(this, DB.story.QuickLookup(this, startKey), OnDone.visitCurrent);
	}

	// if you're given an artifact that belongs to a character, it's their artifact. unless it doesn't exist in this run. then it's generic. i think ok
	public void SendArtifactToChar(Artifact r)
	{
		// Ownership records and receive effects run first, so they apply even when
		// AddNonCharacterArtifact later drops the artifact as a duplicate type.
		OnHasArtifact(r);
		r.OnReceiveArtifact(this);
		Deck deckOfArtifact = r.GetMeta().owner;

		if (deckOfArtifact == Deck.none)
		{
			AddNonCharacterArtifact(r);
			return;
		}

		// Artifacts owned by catartifact go to the character whose deckType is colorless, when
		// that character is in the crew.
		if (deckOfArtifact == Deck.catartifact)
			deckOfArtifact = Deck.colorless;

		Character? targetChar = characters.FirstOrDefault(ch => ch.deckType == deckOfArtifact);

		if (targetChar == null)
		{
			AddNonCharacterArtifact(r);
			return;
		}

		targetChar.AddArtifact(r);
	}
	
	public void AddNonCharacterArtifact(Artifact artifact)
	{
		// Compares concrete types, so a second instance of the same artifact class is silently
		// ignored.
		if (artifacts.Any(a => a.GetType() == artifact.GetType()))
			return;
		
		artifacts.Add(artifact);
	}

	public static State NewGame(int? slot, uint? seed = null, MapBase? map = null, bool skipTutorial = false)
	{
		// The preset ship and crew in runConfig match the defaults PopulateRun uses when no
		// characters are passed.
		var state = new State {
			version = CURRENT_VERSION,
			slot = slot,
			// Default crew: Dizzy, Riggs, Peri
			runConfig = new RunConfig {
				selectedShip = "artemis",
				selectedChars = new HashSet<Deck> { Deck.dizzy, Deck.riggs, Deck.peri }
			}
		};
		state.storyVars.skipTutorial = skipTutorial;
		// isNewGame keeps story progress from being reset; a null seed makes PopulateRun pick a
		// random one.
		state.PopulateRun(StarterShip.ships[state.runConfig.selectedShip], newMap: map, isNewGame: true, seed: seed);
		return state;
	}

	public static State FakeState()
	{
		// A bare state with a map and a copy of the default ship, but no slot, route, characters
		// or seeded streams.
		return new State {
			version = CURRENT_VERSION,
			map = new MapFirst(),
			ship = Mutil.DeepCopy(StarterShip.ships["artemis"].ship)
		};
	}

	public void Update(G g)
	{
		storyVars.hasStartedGame = true;

		foreach (Artifact r in EnumerateAllArtifacts())
			r.Update(g);

		// The flag is true only while in combat with no overlay on the combat route.
		ship.Update(g, route is Combat { routeOverride: null });

		map.Update(g);

		time += g.dt;

		storyVars.runTimer += g.dt;

		// The DeltaRate factor scales shake down and 0.2 per second of dt is subtracted, never
		// going below 0.
		shake = Math.Max(0, shake * Mutil.DeltaRate(3, g.dt) - g.dt * 0.2);
		flash = flash.gain(Mutil.DeltaRate(3, g.dt));

		// Combat handles hull loss itself; other routes end the run at zero hull unless they allow
		// being dead.
		if (route is not Combat && !route.CanBeDeadHere() && ship.hull <= 0)
			EndRun();

		(routeOverride ?? route).Update(g);

		cockpitAnimation.showOverworldPanel = (routeOverride ?? route).GetShowOverworldPanels();
		cockpitAnimation.Update(g);

		// Runs every frame and throws as soon as two cards in the deck or combat piles share a
		// uuid.
		DebugSafeIdCheck();
	}

	public void ToggleMap(G g)
	{
		// Ignored while the main route is already the map; otherwise flips between the map overlay
		// and none, replacing any other overlay such as the deck browser.
		if (CanLookAtMapRightOrDeckNow() && !(route is MapRoute))
		{
			Audio.Play(Event.Click);
			PFX.ClearAll();
			routeOverride = routeOverride is MapRoute ? null : new MapRoute();
		}
	}

	public void ToggleDeckView(G g)
	{
		if (CanLookAtMapRightOrDeckNow())
		{
			Audio.Play(Event.Click);
			PFX.ClearAll();
			routeOverride = routeOverride is CardBrowse ? null : new CardBrowse {
				mode = CardBrowse.Mode.Browse,
				browseSource = CardBrowse.Source.Deck
			};
		}
	}

	public Route GoToZone(MapBase? nextMap)
	{
		// A null next map means the final zone is done, so the run is won.
		if (nextMap != null)
		{
			this.map = nextMap;
			this.map.Populate(this, this.rngZone.Offshoot());
			return new ZoneIntro();
		}
		else
		{
			return MakeRunWinRoute();
		}
	}

	public Route MakeRunWinRoute()
	{
		// Raises the highest selectable difficulty to one above the current, never lowering it:
		// difficulty 2 with a maximum of 1 gives 3.
		if (runConfig.hardmode)
			runConfig.maxSelectableDifficulty = Math.Max(runConfig.maxSelectableDifficulty, runConfig.difficulty + 1);

		storyVars.RecordRunWin(this);
		bigStats.RecordRunWin(this);
		// The summary is kept in memory for the Vault close in TryCloseRoute, and saved before
		// analytics and achievements run.
		pendingRunSummary = RunSummary.SaveFromState(this);
		SaveIfRelease();
		Analytics.Log(this, "runWin", new { zone = map.GetZoneDialogueTag(), location = map.currentLocation });
		if (slot != null)
			Cheevos.OnRunWin(this);
		// With no win choices the run goes straight to the Vault.
		if (RunWinHelpers.GetChoices(this).Count == 0)
			return new Vault();

		return Dialogue.MakeDialogueRouteOrSkip(this, map.GetVictoryDialogue(), OnDone.runWin);
	}

	/// <summary>
	/// All setup runs inside ChangeRoute, so the old route exits first and the resulting route is
	/// entered and saved afterwards. Seeding comes first so the later shuffle and zone population
	/// use the new streams, and characters exist before their starter decks so their artifacts find
	/// owners.
	/// </summary>
	public void PopulateRun(StarterShip shipTemplate, MapBase newMap = null, IEnumerable<Deck> chars = null, bool isNewGame = false, int difficulty = 0, uint? seed = null, bool giveRunStartRewards = false)
	{
		ChangeRoute(() =>
		{
			SeedRand(seed ?? (uint)Mutil.NextRandInt());
			Analytics.Log(this, "newRun", new { difficulty, chars, ship = shipTemplate.ship.key });

			if (!isNewGame)
				storyVars.ResetAfterRun();

			deck.Clear();
			artifacts.Clear();

			// ship setup
			ship = Mutil.DeepCopy(shipTemplate.ship);
			if (difficulty >= 1)
				SendArtifactToChar(new HARDMODE { difficulty = difficulty });

			foreach (var artifact in shipTemplate.artifacts.Select(r => Mutil.DeepCopy(r)))
				SendArtifactToChar(artifact);
			foreach (var card in shipTemplate.cards.Select(card => Mutil.DeepCopy(card)))
				SendCardToDeck(card);

			chars ??= new List<Deck>([Deck.dizzy, Deck.riggs, Deck.peri]);
			// Characters are ordered by Deck value, not by the order given; Deck.none becomes the
			// type "comp".
			characters = chars
				.OrderBy(ch => ch)
				.Select(deck => new Character
				{
					type = deck == Deck.none ? "comp" : deck.Key(),
					deckType = deck,
				})
				.ToList();
			bigStats.RecordRunStart(this);
			
			void AddCharDecks(Deck d)
			{
				if (StarterDeck.starterSets.TryGetValue(d, out var starterDeck))
				{
					foreach (var card in starterDeck.cards.Select(c => c.CopyWithNewId()))
						SendCardToDeck(card);
					foreach (var artifact in starterDeck.artifacts.Select(r => Mutil.DeepCopy(r)))
						SendArtifactToChar(artifact);
				}
			}

			// The shared starter set is added before any character's set.
			AddCharDecks(Deck.starterdeck);

			// Every ship except jupiter gets this extra cannon card.
			if (ship.key != "jupiter")
			{
				SendCardToDeck(new CannonColorless());
			}

			foreach (Deck d in chars)
			{
				AddCharDecks(d);
			}

			if (chars.Contains(Deck.colorless))
			{
				// Candidates are summon cards for characters not in the crew; after shuffling, the
				// first two go into the deck.
				var commonChoices = new List<Card>();
				if (!chars.Contains(Deck.peri))
					commonChoices.Add(new ColorlessPeriSummon());
				if (!chars.Contains(Deck.dizzy))
					commonChoices.Add(new ColorlessDizzySummon());
				if (!chars.Contains(Deck.eunice))
					commonChoices.Add(new ColorlessDrakeSummon());
				if (!chars.Contains(Deck.goat))
					commonChoices.Add(new ColorlessIsaacSummon());
				if (!chars.Contains(Deck.hacker))
					commonChoices.Add(new ColorlessMaxSummon());
				if (!chars.Contains(Deck.riggs))
					commonChoices.Add(new ColorlessRiggsSummon());
				if (!chars.Contains(Deck.shard))
					commonChoices.Add(new ColorlessBooksSummon());
				commonChoices = Extensions.Shuffle(commonChoices).Take(2).ToList();
				SendCardToDeck(commonChoices[0]);
				SendCardToDeck(commonChoices[1]);
			}

			// Only the map change and its population matter here; the route GoToZone returns is
			// discarded, since the lambda's result below becomes the route.
			this.GoToZone(newMap ?? (FeatureFlags.Demo.HasValue ? new MapDemo() : new MapFirst()));

			// Shuffles once after every starting card is in the deck.
			ShuffleDeck();

			// This is here, and not in a year1 script, because there's a bunch of cheats that use this
			// (including release cheats) that would otherwise skip this and are known good?
			if (!storyVars.skipTutorial && storyVars.runCount == 0)
				map.markers[map.currentLocation].contents = new MapBattle { battleType = BattleType.Easy, ai = new LightFighterFirstEnemyEver() };

			return giveRunStartRewards ? MakeRunStartTreats() : MakeZoneIntroDialogue();
		});
	}

	public void ShuffleDeck(bool isMidCombat = false)
	{
		// Mid-combat, artifacts hear of the shuffle before it happens and the story flag is set
		// after it.
		if (isMidCombat)
		{
			if (route is Combat combat)
			{
				foreach (Artifact r in EnumerateAllArtifacts())
					r.OnPlayerDeckShuffle(this, combat);
			}
		}

		deck = deck.Shuffle(rngShuffle).ToList();

		// OrderBy on a bool puts false first, so buoyant cards end up at the end of the list; this
		// only happens outside combat.
		if (!isMidCombat && deck.Any(card => card.GetDataWithOverrides(this).buoyant))
		{
			// stable sort: groups the buoyant cards together, keeping the shuffled order within each group
			deck = deck.OrderBy(c => c.GetDataWithOverrides(this).buoyant).ToList();
		}

		if (isMidCombat)
			storyVars.playerJustShuffledDiscardIntoDrawPile = true;
	}
	
	public void EndRun()
	{
		if (route is Combat combat)
		{
			// Combat cards go back to the deck first, so the temporary-card purge below also
			// catches cards that were in hand or piles.
			combat.ReturnCardsToDeck(this);
			Analytics.Log(this, "runDied", new { zone = map.GetZoneDialogueTag(), location = map.currentLocation, enemy = combat.otherShip.ai.Key() });
		}
		else
			Analytics.Log(this, "runDied", new { zone = map.GetZoneDialogueTag(), location = map.currentLocation });

		rewardsQueue = [];
		RemoveAllTempCards();
		
		storyVars.lastDeathZone = map.Key();
		// A demo map ends with the demo ending instead of Defeat.
		ChangeRoute(() => map is MapDemo ? new DemoEnding() : new Defeat { voidLine = Narrative.GetVoidShout(this) });
	}

	public void ChangeRoute(Func<Route> newRoute)
	{
		// The factory runs after OnExit and after the overlay is cleared, so it sees the post-exit
		// state; a null route skips OnEnter.
		route?.OnExit(this);
		routeOverride = null;
		PFX.ClearAll();
		route = newRoute();
		route?.OnEnter(this);

		SaveIfRelease();
	}
	
	public void SaveIfRelease()
	{
		// No slot never saves; the NX flag always saves even in debug; otherwise debug builds skip
		// saving.
		bool save = true;
		
		if (slot == null)
			save = false;
		else if (FeatureFlags.NX)
			save = true;
		else if (FeatureFlags.Debug)
			save = false;
			
		if (save)
			Save();
	}

	public void ChangeRoute_CHEAT(Func<Route> newRoute)
	{
		if (route is Combat c)
		{
			c.EndCombat_CHEAT(this);
		}

		// The rewards queue is cleared inside the factory, after the old combat has exited.
		ChangeRoute(() => { rewardsQueue.Clear(); return newRoute(); });
	}

	public void Render(G g)
	{
		g.Push(UK.root, onInputPhase: this);
		if (routeOverride != null)
		{
			// The map overlay is drawn behind the cockpit, then the cockpit frame per the main
			// route's setting, then the map itself.
			if (routeOverride is MapRoute map)
			{
				map.RenderBehindCockpit(g);
				if (route.GetShowCockpit())
					cockpitAnimation.RenderCockpitFrame(g);
				map.Render(g);
				
				// this is a hack. it sucks. pls don't judge me.
				cockpitAnimation.RenderOverworldInfoPanel(g, 1);
			}
			else
			{
				routeOverride.Render(g);
			}
		}
		else
		{
			route.DrawBG(g);
			route.RenderBehindCockpit(g);
			if (route.GetShowCockpit())
				cockpitAnimation.RenderCockpitFrame(g);
			route.Render(g);
			
			// this also sucks
			cockpitAnimation.RenderOverworldInfoPanel(g, showIfGreaterThanSeconds: null);
		}

		g.Pop();
	}

	public void DrawOverlay(G g)
	{
		PFX.RenderScreenSpace(g.dt);

		// Skips the full-screen screen-blend rectangle once every channel has faded to 0.005 or
		// below.
		if (flash.r > 0.005 || flash.g > 0.005 || flash.b > 0.005)
		{
			Draw.Rect(-1000, -1000, 2000, 2000, flash, BlendMode.Screen);
		}
	}

	/// <summary>
	/// Is used when a route is done (states can have more than one)
	/// </summary>
	public bool TryCloseRoute(G g, Route r, object? arg)
	{
		// Route is done, and it is the last route, or the card rewards that appear after combat
		if (r == route)
		{
			// Post-run screens chain in a fixed order: Vault, summary, progress, deck unlocks,
			// ship unlocks, then new run options; Defeat joins the chain at the summary.
			switch (r)
			{
				case Credits:
				{
					ChangeRoute(() => new NewRunOptions());
					// Set after ChangeRoute, so the save and OnEnter inside it still see the
					// previous selection.
					runConfig.selectedChars = [Deck.colorless];
					return true;
				}
				
				case Vault:
				{
					ChangeRoute(() =>
					{
						// After winning the run, the summary is already in memory — show it directly.
						var summary = pendingRunSummary;
						if (summary is not null)
						{
							pendingRunSummary = null;
							return new RunSummaryRoute { runSummary = summary };
						}
						// Fallback: try loading the saved file (e.g. page refresh between win and vault close)
						if (slot is { } s)
						{
							var saved = RunSummaryRoute.TryLoadMostRecent(s);
							if (saved is not null) return saved;
						}
						// Empty state — open overlay without a summary
						return new RunSummaryProgress();
					});
					return true;
				}
				// RunSummaryRoute → show the progress overlay (shop + unlock view)
				case RunSummaryRoute:
				{
					ChangeRoute(() => new RunSummaryProgress());
					return true;
				}
				// RunSummaryProgress → continue to next pending unlock or new run
				case RunSummaryProgress:
				{
					var nextRoute = UnlockedDeck.MakeIfHasRewards(g.state) ?? UnlockedShip.MakeIfHasRewards(g.state) ?? (Route)new NewRunOptions();
					g.state.ChangeRoute(() => nextRoute);
					return true;
				}
				// If we're leaving unlocked chars, drain queue of unlocked chars.
				case UnlockedDeck:
				{
					g.state.storyVars.unlockedCharsToAnnounce.Clear();
					var nextRoute = UnlockedShip.MakeIfHasRewards(g.state) ?? (Route)new NewRunOptions();
					g.state.ChangeRoute(() => nextRoute);
					return true;
				}
				// If we're leaving unlocked ship, drain queue of unlocked ships.
				case UnlockedShip:
				{
					// Removes one announced ship per visit and reopens UnlockedShip until the
					// queue is empty.
					if (g.state.storyVars.unlockedShipsToAnnounce.Count > 0)
						g.state.storyVars.unlockedShipsToAnnounce.RemoveAt(0);
					var nextRoute = UnlockedShip.MakeIfHasRewards(g.state) ?? (Route)new NewRunOptions();
					g.state.ChangeRoute(() => nextRoute);
					return true;
				}
				// On dead, goes to run summary route → progress overlay.
				case Defeat:
				{
					var runSummary = RunSummary.SaveFromState(this);
					ChangeRoute(() => new RunSummaryRoute { runSummary = runSummary });
					return true;
				}
				case ZoneIntro:
				{
					if (map is MapDemo)
						ChangeRoute(() => new DemoEnding());
					else
						ChangeRoute(() => MakeZoneIntroDialogue());
					return true;
				}
			}

			// Each queued action runs against a fresh Combat; the first that yields a route
			// becomes the new route and the rest stay queued for the next close. An empty queue
			// leads to post-combat dialogue.
			while (rewardsQueue.Count > 0)
			{
				CardAction ca = rewardsQueue.Dequeue();
				var combat = new Combat();
				var alsoRoute = ca.BeginOrRouteHelper(g, this, combat);
				if (alsoRoute != null)
				{
					ChangeRoute(() => alsoRoute);
					return true;
				}
			}

			DoPostCombatDialogue();
			return true;
		}

		// Route is done, and we're going back to the map
		if (routeOverride == r)
		{
			// Closing the overlay just reveals the main route again, with no OnExit or save.
			routeOverride = null;
			return true;
		}

		// Anything else is offered as a sub-route, first to the overlay and then to the main
		// route.
		if (routeOverride?.TryCloseSubRoute(g, r, arg) == true)
			return true;

		return route?.TryCloseSubRoute(g, r, arg) == true;
	}

	public void DoPostCombatDialogue()
	{
		string? toQuery = null;

		// A pending after-combat key is used once and cleared; if it or nothing was set, the
		// generic after-combat lookup is used.
		if (storyVars.afterCombat != null)
		{
			toQuery = DB.story.QuickLookup(this, storyVars.afterCombat);
			storyVars.afterCombat = null;
		}

		if (toQuery == null)
			toQuery = DB.story.QuickLookup(this, ".after_any");

		ChangeRoute(() => Dialogue.MakeDialogueRouteOrSkip(this, toQuery, OnDone.map));
	}
		
	public Vec GetCameraPos(G g)
	{
		int forceShake = g.settings.noScreenshake ? 0 : 1;
		// Amplitude is twice shake, with x and y at different frequencies so the camera wanders
		// rather than moving on a line.
		Vec shakeVec = shake * 2 * new Vec(Math.Cos(time * 40), Math.Sin(time * 50));
		return G.screenSize / 2 + (shakeVec * forceShake);
	}
	
	
	public string GetGameStatusString()
	{
		// Zero hull or the new-run screen counts as dead for the slot summary.
		if (ship.hull <= 0 || route is NewRunOptions)
			return Loc.T("slotSummary.dead", "???");

		return $"{map.GetLocName()} <c=mainMenuLoopArrows>>></c> {Loc.T("slotSummary.jump", "Jump {0}", map.currentLocation.y)}";
	}

	public string GetSlotSummary()
	{
		// runCount is zero-based, so the first run shows loop 1.
		return $"<c=boldPink>{Loc.T("slotSummary.loop", "Loop {0}", storyVars.runCount + 1)}</c> <c=mainMenuLoopArrows>>></c> {GetGameStatusString()}";
	}

	/// <summary>
	/// Reused by DebugSafeIdCheck each frame to avoid allocating a new set.
	/// </summary>
	private HashSet<int> allIds = new();

	/// <summary>
	/// Searches deck, then hand, discard and exhausted, and returns the first card with that uuid.
	/// </summary>
	public Card? FindCard(int uuid)
	{
		foreach (Card card in deck)
			if (card.uuid == uuid)
				return card;
		if (route is Combat combat)
		{
			foreach (Card card in combat.hand)
				if (card.uuid == uuid)
					return card;
			foreach (Card card in combat.discard)
				if (card.uuid == uuid)
					return card;
			foreach (Card card in combat.exhausted)
				if (card.uuid == uuid)
					return card;
		}
		return null;
	}

	public void RemoveCardFromWhereverItIs(int uuid)
	{
		// Removes every match in every pile, not just the first.
		deck.RemoveAll(card => card.uuid == uuid);
		if (route is Combat combat)
		{
			combat.hand.RemoveAll(card => card.uuid == uuid);
			combat.discard.RemoveAll(card => card.uuid == uuid);
			combat.exhausted.RemoveAll(card => card.uuid == uuid);
		}
	}

	public void DebugSafeIdCheck()
	{
		allIds.Clear();
		foreach (Card card in deck)
			Check(card);

		if (route is Combat combat)
		{
			foreach (Card card in combat.hand)
				Check(card);
			foreach (Card card in combat.discard)
				Check(card);
			foreach (Card card in combat.exhausted)
				Check(card);
		}

		void Check(Card card)
		{
			if (!allIds.Add(card.uuid))
				throw new Exception($"Hey! Duplicate card id! {card.uuid}");
		}
	}

	public void RemoveAllTempCards()
	{
		deck.RemoveAll(card => card.GetDataWithOverrides(this).temporary);
	}

	/// <summary>
	/// Priority: combat actions, then the dialogue queue, then rewards.
	/// </summary>
	public List<CardAction> GetCurrentQueue() => (route as Combat)?.cardActions ?? GetDialogue()?.actionQueue ?? rewardsQueue;
	/// <summary>
	/// A dialogue counts either as the main route or as the overlay of a combat route.
	/// </summary>
	public Dialogue? GetDialogue() => (route as Dialogue) ?? (route as Combat)?.routeOverride as Dialogue;

	public bool CharacterIsMissing(Deck? deck)
	{
		// False for a null deck or a deck with no missing status; otherwise true while that status
		// is above zero on the ship.
		return deck != null && StatusMeta.deckToMissingStatus.TryGetValue(deck.Value, out Status missingStatus) && ship.Get(missingStatus) > 0;
	}

	public bool PlayerShipCanMove()
	{
		// Engine stall or lockdown blocks movement, as does any TrashAnchor card in hand during
		// combat.
		if (ship.Get(Status.engineStall) > 0) return false;
		if (ship.Get(Status.lockdown) > 0) return false;

		if (route is Combat combat)
		{
			foreach (Card c in combat.hand)
				if (c is TrashAnchor)
					return false;
		}

		return true;
	}

	public void OnInputPhase(G g, Box b)
	{
		if (Input.GetKeyDown(Keys.M))
		{
			// Shift plus M in debug skips to the map; otherwise M toggles the map overlay.
			if (FeatureFlags.Debug && Input.shift)
				Cheat.SkipToMap(g.state);
			else
				ToggleMap(g);
		}
		
		if (Input.GetGpDown(Btn.Select))
		{
			// if currentGpKey is in the UIKey.CornerMenu range, need to exit as they are mutex and need to let it go first.
			if (G.IsInCornerMenu(Input.currentGpKey))
			{
				// Leaving the corner menu restores the gamepad focus saved when it was entered.
				Input.currentGpKey = Input.lastGpKeyBeforeMenu;
				return;
			}
			
			if (g.cornerMenu.GetGamepadTarget(g.state) is UIKey uiKey)
			{
				// Remembers the current focus so the next Select press can return to it.
				Input.lastGpKeyBeforeMenu = Input.currentGpKey;
				Input.currentGpKey = uiKey;
			}
		}
	}
	
	public int GetAutopilotAmt()
	{
		// Artifact modifiers are added to the ship's autopilot status, so the result may differ
		// from the status alone.
		int amount = ship.Get(Status.autopilot);
		foreach (Artifact r in EnumerateAllArtifacts())
			amount += r.ModifyAutopilotAmount();
		return amount;
	}
	
	public bool CanLookAtMapRightOrDeckNow()
	{
		// Blocked between runs, during zone intros, over a cold-start dialogue background, after
		// the final zone's boss is cleared, and once either combat ship is dead.
		if (IsOutsideRun())
			return false;
		if (route is ZoneIntro)
			return false;
		if (GetDialogue()?.bg is BGColdStart)
			return false;
		if (map is MapThree)
		{
			if (map.GetCurrent() is { contents: MapBattle { battleType: BattleType.Boss }, wasCleared: true })
				return false;
		}
		if (route is Combat combat && combat.EitherShipIsDead(this))
			return false;
		
		return true;
	}

	public int GetDifficulty()
	{
		// Reads the first HARDMODE among non-character artifacts; without one the difficulty is 0.
		foreach (Artifact r in artifacts)
			if (r is HARDMODE hard)
				return hard.difficulty;
		return 0;
	}
	public bool GetHardEvents() => GetDifficulty() >= 1;
	public bool GetHarderEnemies() => GetDifficulty() >= 3;
	public bool GetHarderElites() => GetDifficulty() >= 3;
	public bool GetHarderBosses() => GetDifficulty() >= 3;
	/// <summary>
	/// Unlocks after three runs or one win; the stronger version after seven runs or three wins.
	/// </summary>
	public bool GetWeirdWithIt() => (storyVars.runCount >= 3 || storyVars.winCount >= 1);
	public bool GetReallyWeirdWithIt() => (storyVars.runCount >= 7 || storyVars.winCount >= 3);

	/// <summary>
	/// Returns the same list instance while the combined artifact sequence keeps the same
	/// references in the same order, and refills it in place when anything changes, so callers
	/// share one list and should not modify it.
	/// </summary>
	List<Artifact> _artifactCache = new(100);
	List<Artifact> _artifactScratch = new(100);
	public List<Artifact> EnumerateAllArtifacts()
	{
		_artifactScratch.Clear();
		_artifactScratch.AddRange(artifacts);
		foreach (var character in characters)
			_artifactScratch.AddRange(character.artifacts);

		bool changed = false;
		if (_artifactCache.Count != _artifactScratch.Count)
		{
			changed = true;
		}
		else
		{
			for (int i = 0; i < _artifactCache.Count; i++)
			{
				if (!ReferenceEquals(_artifactCache[i], _artifactScratch[i]))
				{
					changed = true;
					break;
				}
			}
		}

		if (changed)
		{
			_artifactCache.Clear();
			_artifactCache.AddRange(_artifactScratch);
		}
		
		return _artifactCache;
	}
}
