/*
 * Holds every loaded game table in static fields that the rest of the game reads once loading is
 * done. Loading is a queue of named steps run in order. The default locale is set only when no
 * locale is chosen yet, and the fake state and combat are built in the last step. Find builds its
 * name table on first use, so the steps that call it do not wait on the sprite-tables step. The
 * string caches at the end keep small strings for reuse until PurgeStringCache empties them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// The game's registry and loader. Content types are found by reflection over the game's own
/// classes and art by the names of the Spr members, so a new card, artifact, enemy or sprite is
/// found without a list to update. MakeInitQueue fills everything; InitSync runs the same steps at
/// once and needs no GraphicsDevice (sprites load lazily through SpriteLoader).
/// </summary>
public static class DB
{
	/// <summary>Set by tests; Input skips rumble while it is true.</summary>
	public static bool TESTS_ARE_RUNNING;

	/// <summary>
	/// One loaded language: its code, the high-res flag given to SetLocale, and key-to-text strings
	/// read from Data/locales/&lt;code&gt;.json.
	/// </summary>
	public class Locale
	{
		public string locale;
		public bool isHighRes;
		public Dictionary<string, string> strings = new();
	}

	/// <summary>
	/// SetLocale replaces this whole; the default-locale step sets English only while it is still
	/// null.
	/// </summary>
	public static Locale currentLocale;
	/// <summary>
	/// SetLocale empties this each time, so what it holds concerns the current locale only.
	/// </summary>
	public static HashSet<string> missingStrings = new();

	/// <summary>
	/// Every concrete, non-generic Card subclass in the game's assembly, keyed by class name,
	/// whether or not it has CardMeta.
	/// </summary>
	public static Dictionary<string, Type> cards = new();
	public static Dictionary<string, CardMeta> cardMetas = new();
	/// <summary>
	/// One fresh instance of each card whose CardMeta is not marked unreleased; a card without
	/// CardMeta is never in this list.
	/// </summary>
	public static List<Card> releasedCards = new();
	public static Dictionary<string, Type> artifacts = new();
	public static Dictionary<string, ArtifactMeta> artifactMetas = new();
	/// <summary>
	/// Names of artifacts whose pools leave out ArtifactPool.Unreleased.
	/// </summary>
	public static List<string> releasedArtifacts = new();
	public static Dictionary<string, Type> enemies = new();
	public static Dictionary<string, Type> backgrounds = new();
	public static Dictionary<string, Type> modifiers = new();
	public static Dictionary<string, MethodInfo> eventChoiceFns = new();
	public static Dictionary<string, MethodInfo> storyCommands = new();

	public static Dictionary<Deck, DeckDef> decks = new();
	public static Dictionary<Status, StatusDef> statuses = new();
	public static List<Platform> availableControllerIcons = new() { Platform.Xbox, Platform.NX, Platform.PS };

	public static Dictionary<string, Spr> cardArt = new();
	public static Dictionary<Deck, Spr> cardArtDeckDefault = new();
	public static Dictionary<Deck, Spr> deckBorders = new();
	public static Dictionary<Deck, Spr> deckBordersOver = new();
	public static Dictionary<string, Spr> artifactSprites = new();
	public static Dictionary<string, Spr> parts = new();
	/// <summary>
	/// Keyed by part name with the _off suffix cut, so a key here matches the same key in parts.
	/// </summary>
	public static Dictionary<string, Spr> partsOff = new();
	public static Dictionary<string, Spr> drones = new();
	public static Dictionary<MissileType, Spr> missiles = new();
	public static Dictionary<string, Spr> icons = new();
	public static Dictionary<string, Spr> charPanels = new();
	public static Dictionary<string, Dictionary<string, List<Spr>>> charAnimations = new();
	/// <summary>
	/// Circle sprites by numeric suffix, so effects_circles_circle_128 sits under 128.
	/// </summary>
	public static Dictionary<int, Spr> circles = new();
	public static List<Spr> spaceThings = new();
	/// <summary>
	/// Null until the sprite-atlas step parses its file.
	/// </summary>
	public static Dictionary<Spr, AtlasItem>? atlas;

	public static Story story = new();
	/// <summary>
	/// Null until the last loading step; ConfirmCard renders cards against fakeState.
	/// </summary>
	public static State fakeState;
	public static Combat fakeCombat;

	/// <summary>
	/// Only builds the steps. The caller runs them in queue order, for example through
	/// DoLoadingTaskAndLogIt.
	/// </summary>
	public static Queue<(string Name, Action Action)> MakeInitQueue(bool preloadSprites)
	{
		var queue = new Queue<(string Name, Action Action)>();
		// Optional first step that hands every sprite mapping to SpriteLoader at once; InitSync
		// leaves it out.
		if (preloadSprites)
			queue.Enqueue(("preload sprites", () => SpriteLoader.Preload(SpriteMapping.mapping.ToList())));
		// The atlas file sits under Data/sprites at the mapped path of Spr.atlas, with .atlas
		// appended.
		queue.Enqueue(("sprite atlas", () => atlas = Atlas.ParseAtlas("Data/sprites/" + SpriteMapping.mapping[Spr.atlas].path + ".atlas")));
		queue.Enqueue(("sprite tables", LoadSpriteTables));
		queue.Enqueue(("fonts", LoadFonts));
		queue.Enqueue(("decks and statuses", LoadDecksAndStatuses));
		queue.Enqueue(("default locale", () => { if (currentLocale == null) SetLocale("en", false); }));
		queue.Enqueue(("cards, artifacts, enemies", LoadRegistries));
		queue.Enqueue(("story", () => story = Mutil.LoadJsonFile<Story>("Data/story.json")));
		// The cast throws InvalidCastException if fakeState.route is not a Combat after the route
		// change.
		queue.Enqueue(("fake state", () =>
		{
			fakeState = State.FakeState();
			fakeState.ChangeRoute(() => Combat.Make(fakeState, new FakeCombatForCardRewards(), true));
			fakeCombat = (Combat)fakeState.route;
		}));
		return queue;
	}

	/// <summary>
	/// Times one step with Mutil.NowMs and logs its name with the elapsed milliseconds to two
	/// decimals; if the step throws, no line is logged.
	/// </summary>
	public static void DoLoadingTaskAndLogIt((string Name, Action Action) task)
	{
		double t0 = Mutil.NowMs();
		task.Action();
		Log.Line($"INIT: {task.Name} in {Mutil.NowMs() - t0:n2}ms");
	}

	/// <summary>
	/// Runs every step without preloading, one after another on the calling thread.
	/// </summary>
	public static void InitSync()
	{
		foreach (var task in MakeInitQueue(false))
			DoLoadingTaskAndLogIt(task);
	}

	/// <summary>
	/// If reading the strings file throws, currentLocale keeps its old value, because the new
	/// Locale is built before it is assigned.
	/// </summary>
	public static void SetLocale(string locale, bool highRes)
	{
		currentLocale = new Locale
		{
			locale = locale,
			isHighRes = highRes,
			strings = Mutil.LoadJsonFile<Dictionary<string, string>>("Data/locales/" + locale + ".json")
		};
		// Cleared only after the swap succeeds.
		missingStrings.Clear();
	}

	// ---- registries by reflection ----

	static IEnumerable<Type> Subclasses(Type baseType) =>
		baseType.Assembly.GetTypes().Where(t => t.IsSubclassOf(baseType) && !t.IsAbstract && !t.ContainsGenericParameters);

	/// <summary>
	/// Rebuilds every registry from scratch; two content classes with the same name in different
	/// namespaces would make ToDictionary throw.
	/// </summary>
	static void LoadRegistries()
	{
		cards = Subclasses(typeof(Card)).ToDictionary(t => t.Name);
		cardMetas = cards.Where(kv => kv.Value.GetCustomAttribute<CardMeta>() != null)
			.ToDictionary(kv => kv.Key, kv => kv.Value.GetCustomAttribute<CardMeta>()!);
		// Each released card is made through its parameterless constructor; a card type without
		// one throws here.
		releasedCards = cards.Where(kv => cardMetas.TryGetValue(kv.Key, out var m) && !m.unreleased)
			.Select(kv => (Card)Activator.CreateInstance(kv.Value)!).ToList();
		artifacts = Subclasses(typeof(Artifact)).ToDictionary(t => t.Name);
		artifactMetas = artifacts.ToDictionary(kv => kv.Key, kv => Mutil.GetAttr<ArtifactMeta>(kv.Value));
		releasedArtifacts = artifactMetas.Where(kv => !kv.Value.pools.Contains(ArtifactPool.Unreleased)).Select(kv => kv.Key).ToList();
		enemies = Subclasses(typeof(AI)).ToDictionary(t => t.Name);
		backgrounds = Subclasses(typeof(BG)).ToDictionary(t => t.Name);
		modifiers = Subclasses(typeof(FightModifier)).ToDictionary(t => t.Name);
		// Takes static Events methods of any visibility with exactly one State parameter and a
		// List<Choice> return; two overloads of one name would collide as keys.
		eventChoiceFns = typeof(Events).GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
			.Where(m => m.ReturnType == typeof(List<Choice>) && m.GetParameters() is [{ } p] && p.ParameterType == typeof(State))
			.ToDictionary(m => m.Name);
		// Every public static StoryCommands method, keyed by name, with no check of its
		// parameters.
		storyCommands = typeof(StoryCommands).GetMethods(BindingFlags.Public | BindingFlags.Static).ToDictionary(m => m.Name);
		// An artifact's art is the Spr named artifacts_ plus its class name, or artifacts_Unknown
		// when there is none.
		artifactSprites = artifacts.Keys.ToDictionary(k => k, k => Find("artifacts_" + k) ?? Spr.artifacts_Unknown);
	}

	// ---- plain data tables ----

	static readonly Dictionary<Deck, string> deckColors = new()
	{
		{ Deck.colorless, "b2b2b2" },
		{ Deck.dizzy, "5c9cff" },
		{ Deck.riggs, "ffda72" },
		{ Deck.peri, "ff6b8b" },
		{ Deck.goat, "7bd96a" },
		{ Deck.eunice, "ff8f3f" },
		{ Deck.hacker, "b06cff" },
		{ Deck.shard, "e06cff" },
		{ Deck.trash, "6b6b6b" },
		{ Deck.soggins, "a3d65c" },
		{ Deck.tooth, "ffffff" },
		{ Deck.dracula, "c22b3a" },
		{ Deck.sasha, "4fe0d0" },
		{ Deck.corrupted, "8a2be2" },
		{ Deck.evilriggs, "ff9c5f" },
	};

	/// <summary>Statuses whose per-turn upkeep Ship skips while timeStop is active.</summary>
	static readonly HashSet<Status> timestopStatuses = new()
	{
		Status.stunCharge, Status.tempShield, Status.tempPayback, Status.autododgeLeft, Status.autododgeRight,
		Status.perfectShield, Status.overdrive, Status.temporaryCheap, Status.libra, Status.autopilot,
		Status.hermes, Status.backwardsMissiles, Status.engineStall, Status.lockdown
	};

	/// <summary>Statuses that hurt their holder; every other status is good.</summary>
	static readonly HashSet<Status> badStatuses = new HashSet<Status>
	{
		Status.corrode, Status.heat, Status.drawLessNextTurn, Status.energyLessNextTurn, Status.engineStall,
		Status.lockdown, Status.loseEvadeNextTurn, Status.backwardsMissiles, Status.paranoia
	}.Concat(StatusMeta.deckToMissingStatus.Values).ToHashSet();

	/// <summary>
	/// Distinct drops repeated values that enum aliases would add, so ToDictionary gets one entry
	/// per value.
	/// </summary>
	static void LoadDecksAndStatuses()
	{
		// A deck missing from deckColors takes the colorless grey b2b2b2.
		decks = Enum.GetValues<Deck>().Distinct().ToDictionary(d => d, d => new DeckDef
		{
			color = new Color(deckColors.GetValueOrDefault(d, deckColors[Deck.colorless]))
		});
		// A status that is not in badStatuses counts as good and is coloured Colors.status; it
		// falls back to the question-mark icon when no icons_ sprite matches its key.
		statuses = Enum.GetValues<Status>().Distinct().ToDictionary(s => s, s => new StatusDef
		{
			isGood = !badStatuses.Contains(s),
			color = badStatuses.Contains(s) ? Colors.downside : Colors.status,
			icon = Find("icons_" + s.Key()) ?? Spr.icons_questionMark,
			affectedByTimestop = timestopStatuses.Contains(s)
		});
	}

	// ---- tables from the Spr names ----

	static Dictionary<string, Spr>? _sprByName;
	/// <summary>
	/// Aliased Spr values appear under one name only, the one ToString gives.
	/// </summary>
	static Dictionary<string, Spr> SprByName => _sprByName ??= Enum.GetValues<Spr>().Distinct().ToDictionary(s => s.ToString());

	/// <summary>
	/// Returns null rather than a default sprite, so each caller picks its own fallback.
	/// </summary>
	static Spr? Find(string name) => SprByName.TryGetValue(name, out var s) ? s : null;

	/// <summary>Every Spr whose name starts with prefix, keyed by the rest of its name.</summary>
	static Dictionary<string, Spr> WithPrefix(string prefix) =>
		SprByName.Where(kv => kv.Key.StartsWith(prefix) && kv.Key.Length > prefix.Length)
			.ToDictionary(kv => kv.Key[prefix.Length..], kv => kv.Value);

	/// <summary>Frames named prefix + number, in numeric order.</summary>
	public static List<Spr> GetSpriteListOrdered(string prefix) =>
		WithPrefix(prefix).Where(kv => int.TryParse(kv.Key, out _)).OrderBy(kv => int.Parse(kv.Key)).Select(kv => kv.Value).ToList();

	/// <summary>
	/// The three per-deck tables are cleared and refilled; every other table is replaced whole.
	/// </summary>
	static void LoadSpriteTables()
	{
		cardArt = WithPrefix("cards_");
		cardArtDeckDefault.Clear();
		deckBorders.Clear();
		deckBordersOver.Clear();
		// Every deck gets art and a border, falling back to shared sprites; only decks with an
		// _over sprite get an overlay entry.
		foreach (Deck d in Enum.GetValues<Deck>().Distinct())
		{
			cardArtDeckDefault[d] = Find("cards_" + d.Key()) ?? Spr.cards_colorless;
			deckBorders[d] = Find("cardShared_border_" + d.Key()) ?? Spr.cardShared_border_missing;
			if (Find("cardShared_border_" + d.Key() + "_over") is Spr over)
				deckBordersOver[d] = over;
		}
		var partSprites = WithPrefix("parts_");
		// A sprite named parts_x_off goes to partsOff under x, while parts_x goes to parts under
		// x.
		parts = partSprites.Where(kv => !kv.Key.EndsWith("_off")).ToDictionary(kv => kv.Key, kv => kv.Value);
		partsOff = partSprites.Where(kv => kv.Key.EndsWith("_off")).ToDictionary(kv => kv.Key[..^4], kv => kv.Value);
		drones = WithPrefix("drones_");
		// Tries a drones_missile_ sprite, then icons_missile_, then the question mark.
		missiles = Enum.GetValues<MissileType>().Distinct().ToDictionary(m => m,
			m => Find("drones_missile_" + m) ?? Find("icons_missile_" + m) ?? Spr.icons_questionMark);
		icons = WithPrefix("icons_");
		charPanels = WithPrefix("panels_char_");
		// Suffixes that are not numbers are dropped, so every key is a size.
		circles = WithPrefix("effects_circles_circle_").Where(kv => int.TryParse(kv.Key, out _))
			.ToDictionary(kv => int.Parse(kv.Key), kv => kv.Value);
		spaceThings = WithPrefix("bg_spaceThings_").Values.ToList();

		// characters/<who>/<who>_<tag>_<frame>: who -> tag -> frames in order.
		charAnimations = (
			from kv in SpriteMapping.mapping
			let path = kv.Value.path.Split('/')
			where path.Length == 3 && path[0] == "characters" && path[2].StartsWith(path[1] + "_")
			let rest = path[2][(path[1].Length + 1)..]
			let cut = rest.LastIndexOf('_')
			where cut > 0 && int.TryParse(rest[(cut + 1)..], out _)
			select (who: path[1], tag: rest[..cut], frame: int.Parse(rest[(cut + 1)..]), spr: kv.Key)
		).GroupBy(x => x.who).ToDictionary(g => g.Key,
			g => g.GroupBy(x => x.tag).ToDictionary(t => t.Key, t => t.OrderBy(x => x.frame).Select(x => x.spr).ToList()));
	}

	// ---- fonts ----

	public static torberel.text.Font pinch, stapler, thicket, noto_main, noto_jp, noto_kr, noto_sc, noto_tc;

	/// <summary>One entry of Data/fonts.json: the atlas Spr names and its glyph grid (see FontMetrics).</summary>
	record FontDef(string atlas, string? outline, int cellWidth, int cellHeight, int columns, int lineHeight, int baseline, string? chars);

	/// <summary>
	/// Enum.Parse throws if an atlas or outline name in fonts.json matches no Spr; the outline font
	/// reuses the same metrics.
	/// </summary>
	static torberel.text.Font MakeFont(FontDef d)
	{
		// Without a chars list the grid holds printable ASCII from space to '~'.
		var m = new torberel.text.FontMetrics(d.cellWidth, d.cellHeight, d.columns,
			d.chars ?? new string(Enumerable.Range(32, 95).Select(i => (char)i).ToArray()), d.lineHeight, d.baseline);
		return new torberel.text.Font(Enum.Parse<Spr>(d.atlas), m,
			d.outline == null ? null : new torberel.text.Font(Enum.Parse<Spr>(d.outline), m));
	}

	/// <summary>
	/// All eight keys must be in Data/fonts.json; a missing one throws KeyNotFoundException.
	/// </summary>
	static void LoadFonts()
	{
		var defs = Mutil.LoadJsonFile<Dictionary<string, FontDef>>("Data/fonts.json");
		pinch = MakeFont(defs["pinch"]);
		stapler = MakeFont(defs["stapler"]);
		thicket = MakeFont(defs["thicket"]);
		noto_main = MakeFont(defs["noto_main"]);
		noto_jp = MakeFont(defs["noto_jp"]);
		noto_kr = MakeFont(defs["noto_kr"]);
		noto_sc = MakeFont(defs["noto_sc"]);
		noto_tc = MakeFont(defs["noto_tc"]);
	}

	// ---- string caches ----

	public static Dictionary<int, string> cachedPairs_int = new();
	public static Dictionary<Vec, string> cachedPairs_vec = new();
	public static Dictionary<string, Dictionary<int, string>> cachedPairs_str_int = new();
	public static Dictionary<string, Dictionary<string, string>> cachedPairs_str_str = new();
	public static Dictionary<string, Dictionary<string, string>> formatPairs_str_str = new();
	public static Dictionary<string, string> varLenFormatPairs_str = new();

	/// <summary>
	/// Stores each int's string on first request and returns that same string afterwards; the cache
	/// grows with every new value until it is purged.
	/// </summary>
	public static string IntStringCache(int i) =>
		cachedPairs_int.TryGetValue(i, out var s) ? s : cachedPairs_int[i] = i.ToString();

	public static string VecStringCache(Vec v) =>
		cachedPairs_vec.TryGetValue(v, out var s) ? s : cachedPairs_vec[v] = v.ToString();

	/// <summary>
	/// Keyed first by a, then by b. Each pair is concatenated once, and later calls return the
	/// stored string.
	/// </summary>
	public static string Join(string a, string b)
	{
		var inner = cachedPairs_str_str.TryGetValue(a, out var d) ? d : cachedPairs_str_str[a] = new();
		return inner.TryGetValue(b, out var s) ? s : inner[b] = a + b;
	}

	/// <summary>
	/// The same per-pair caching for string.Format with one argument; a malformed format throws
	/// before anything is stored.
	/// </summary>
	public static string Format(string format, string arg)
	{
		var inner = formatPairs_str_str.TryGetValue(format, out var d) ? d : formatPairs_str_str[format] = new();
		return inner.TryGetValue(arg, out var s) ? s : inner[arg] = string.Format(format, arg);
	}

	/// <summary>
	/// Empties all six caches; later calls fill them again on demand.
	/// </summary>
	public static void PurgeStringCache()
	{
		cachedPairs_int.Clear();
		cachedPairs_vec.Clear();
		cachedPairs_str_int.Clear();
		cachedPairs_str_str.Clear();
		formatPairs_str_str.Clear();
		varLenFormatPairs_str.Clear();
	}
}
