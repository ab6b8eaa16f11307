/*
 * Counts runs and wins for each crew and ship combination and saves these counts per save slot.
 * Each combination is keyed by the sorted deck keys of the characters plus the ship key. Recording
 * a start or a win creates the entry if it is missing and sets isDirty, which is left out of the
 * JSON. ParseComboKey reads a key back into a ship and three Deck values.
 */
using Newtonsoft.Json;

public class BigStats
{
	public Dictionary<string, ComboStats> combos = new();

	public struct ComboKey
	{
		public string ship;
		public Deck[] decks;
	}

	[JsonIgnore]
	public bool isDirty = false;
	public void RecordRunStart(State state)
	{
		var comboChars = state.characters.Select(c => c.deckType!.Value.Key());
		var combo = GetComboOrCreate(MakeComboKey(comboChars, state.ship.key));
		combo.runs += 1;
		isDirty = true;
	}
	public void RecordRunWin(State state)
	{
		var comboChars = state.characters.Select(c => c.deckType!.Value.Key());
		var combo = GetComboOrCreate(MakeComboKey(comboChars, state.ship.key));
		combo.wins += 1;
		int difficulty = state.GetDifficulty();
		// A first win stores its own difficulty. After that the highest one is kept, so a stored 2
		// stays 2 after a win at 1.
		combo.maxDifficultyWin = Math.Max(combo.maxDifficultyWin ?? difficulty, difficulty);
		isDirty = true;
	}
	public ComboStats GetComboOrCreate(string v)
	{
		if (!combos.ContainsKey(v))
			combos[v] = new();
		return combos[v];
	}
	public static string MakeComboKey(IEnumerable<string> comboChars, string ship)
	{
		// Sorting makes the key independent of character order, so "b", "a", "c" with ship "s"
		// gives "a,b,c|s".
		var arr = comboChars.OrderBy(s => s).ToArray();
		return string.Join(",", arr) + "|" + ship;
	}

	public static string MakeComboKeyJustChars(IEnumerable<string> comboChars)
	{
		var arr = comboChars.OrderBy(s => s).ToArray();
		return string.Join(",", arr);
	}

	public static ComboKey? ParseComboKey(string comboKey)
	{
		var split = comboKey.Split('|');
		if (split.Length != 2)
			return null;
		var decks = split[0].Split(',');
		// Keys without exactly three decks, or with any name that isn't a Deck, are rejected.
		if (decks.Length != 3)
			return null;
		var deckEnums = new Deck[3];
		for (int i = 0; i < 3; i++)
		{
			if (!Enum.TryParse<Deck>(decks[i], out deckEnums[i]))
				return null;
		}
		return new ComboKey { ship = split[1], decks = deckEnums };
	}
	public static string GetPath(int slot) => State.GetBigStatsPath(slot);
	public void Save(int slot) => Storage.Save(this, GetPath(slot));
	public static BigStats? Load(int slot)
	{
		try
		{
			return Storage.Load<BigStats>(GetPath(slot));
		}
		catch
		{
			// Any load failure, such as a missing or unreadable file, returns null.
			return null;
		}
	}
}

public class ComboStats
{
	[JsonProperty("r")]
	public int runs;
	[JsonProperty("w")]
	public int wins;
	/// <summary>
	/// The "d" field is left out of the JSON while no win has been recorded.
	/// </summary>
	[JsonProperty("d", NullValueHandling = NullValueHandling.Ignore)]
	public int? maxDifficultyWin;
}
