/*
 * Holds the game's shared palette as public static Color fields and turns color names into packed
 * uint values. LookupColor first checks colorDict, which reflection fills when the class
 * initializes with each public Color field keyed by its exact field name. If the name is not
 * there, it falls back to a fixed set of deck keys read from DB.decks at call time. The Color
 * lists at the end serve as particle color ramps, as PFX uses them. Static initializers run in
 * textual order, so the derived fields and colorDict rely on the fields above them already being
 * assigned.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public static class Colors
{

	/// <summary>
	/// Returns null for a key that is neither a Color field name nor one of the deck keys below.
	/// Matching is case-sensitive, so "textMain" hits where "TextMain" misses.
	/// </summary>
	public static uint? LookupColor(string key)
	{
		// A null key makes Dictionary.TryGetValue throw ArgumentNullException before the switch is
		// reached.
		if (colorDict.TryGetValue(key, out var value))
		{
			return value;
		}
		// These keys are resolved afresh on every call, so a changed deck color in DB.decks shows
		// up here, unlike the snapshot held in colorDict. "comp" and "colorless" give the same
		// deck color, and "riggs" builds its Color from a string on each call.
		return key switch
		{
			"peri" => DB.decks[Deck.peri].color.ToInt(),
			"riggs" => new Color("ffda72").ToInt(),
			"dizzy" => DB.decks[Deck.dizzy].color.ToInt(),
			"goat" => DB.decks[Deck.goat].color.ToInt(),
			"eunice" => DB.decks[Deck.eunice].color.ToInt(),
			"hacker" => DB.decks[Deck.hacker].color.ToInt(),
			"shard" => DB.decks[Deck.shard].color.ToInt(),
			"comp" => DB.decks[Deck.colorless].color.ToInt(),
			"colorless" => DB.decks[Deck.colorless].color.ToInt(),
			"trash" => DB.decks[Deck.trash].color.ToInt(),
			"soggins" => DB.decks[Deck.soggins].color.ToInt(),
			"tooth" => DB.decks[Deck.tooth].color.ToInt(),
			"dracula" => DB.decks[Deck.dracula].color.ToInt(),
			"sasha" => DB.decks[Deck.sasha].color.ToInt(),
			_ => null,
		};
	}

	public static Color textMain = new Color("81b5ff");
	public static Color textFaint = new Color("3a67cc");
	public static Color textVoid = new Color("ff96f3");
	public static Color textTentacles = new Color("ffa7ff");
	public static Color textFightShopkeep = new Color("ff3333");

	/// <summary>
	/// Derived from textMain, which must stay declared above this line: static initializers run top
	/// to bottom, so moving this field higher would read textMain before it is assigned.
	/// </summary>
	public static Color clickToContinue = Colors.textMain.gain(0.5);
	public static Color buttonInactive = new Color("102a63");
	public static Color buttonNewRunShiny = new Color("5cffd9");
	public static Color textBold = new Color("b0f2ff");
	public static Color redd = new Color("ff3838");
	public static Color enemyName = new Color("ff5165");
	public static Color white = new Color("ffffff");
	public static Color black = new Color("000000");

	public static Color screenOverlay = new Color("060326");
	public static Color background = new Color("000000");
	public static Color textChoice = new Color("ff9c5b");
	public static Color textChoiceHoverActive = new Color("ffffff");
	public static Color stuffLabel = new Color("ff5bc5");
	public static Color buttonBoxNormal = new Color("5199ff");
	public static Color menuHighlightBox = new Color("5199ff").gain(0.5);
	public static Color gameVersion = new Color("81b5ff");
	public static Color boldPink = new Color("ff66ff");
	public static Color tooltipOutline = new Color("27528f");
	public static Color tooltipDivider = new Color("27528f").fadeAlpha(0.5);
	public static Color attackHint = new Color("ff3838").gain(0.45);
	public static Color attackStatusHint = new Color("ffa318").gain(0.45);
	public static Color attackStatusHintPlayer = new Color("0040a9").gain(0.6);
	public static Color spawnOffset = new Color("59f790");
	public static Color droneOutline = new Color("139cff");
	public static Color pulseEnergyGoodText = new Color("ffffff");
	public static Color pulseEnergyGoodGlow = new Color("084de9");
	/// <summary>
	/// Built from four numeric components instead of a hex string, the same form defaultDust uses.
	/// </summary>
	public static Color pulseEnergyBadText = new Color(1, 0.7, 0.1, 1);
	public static Color pulseEnergyBadGlow = new Color("ff3838").gain(0.5);
	public static Color attackFail = new Color("315690");
	public static Color memoryText = new Color("3d237c");
	public static Color moveDroneButtons = new Color("55ffba");
	public static Color disabledText = new Color("315690");
	public static Color disabledIconTint = new Color("6c8191");
	public static Color choiceBold = new Color("ffd738");
	public static Color mainMenuLoopArrows = new Color("2266cc");
	public static Color shipShadow = new Color("000000").fadeAlpha(0.35);

	public static Color healthBarBbg = new Color("000000");
	public static Color healthBarBorder = new Color("93d6f9");
	public static Color healthBarHealth = new Color("ff3838");
	public static Color healthBarShield = new Color("4dbbf4");
	public static Color healthBarGhost = new Color("ffd542");
	public static Color healthBarHeal = new Color("38ff94");
	public static Color healthBarTempShield = new Color("f26bff");

	public static Color statusBorderColor = new Color("559aff");

	public static Color cheevoGold = new Color("ffbe5a");

	public static Color defaultDust = new Color(0.3, 0.45, 0.9, 1).gain(0.5);

	public static Color heal = new Color("38ff94");
	public static Color hurt = new Color("ff3838");
	public static Color energy = new Color("66ffff");
	public static Color faint = new Color("3a67cc");
	public static Color status = new Color("a8f8ff");

	public static Color cardtrait = new Color("dff75b");
	public static Color parttrait = new Color("ffffff");
	public static Color action = new Color("ffb051");
	public static Color drone = new Color("59f790");
	public static Color midrow = new Color("59f790");
	public static Color artifact = new Color("66ffff");
	public static Color part = new Color("ffffff");
	public static Color card = new Color("ffb051");
	public static Color downside = new Color("ff6666");
	public static Color damage = new Color("ff6666");
	public static Color attack = new Color("ff6666");
	public static Color healing = new Color("38ff94");
	public static Color hull = new Color("38ff94");
	public static Color keys = new Color("ff6666");
	public static Color keyword = new Color("ff66ff");
	public static Color mapinfo = new Color("ff5bc5");
	public static Color deck = new Color("ffffff");
	public static Color corrode = new Color("52ff38");
	public static Color env = new Color("ff6666");

	// console
	public static Color psSquare = new Color("D591BD");
	public static Color psTriangle = new Color("38DEC8");
	public static Color psCircle = new Color("ff7674");
	public static Color psX = new Color("9BADE4");
	public static Color xboxA = new Color("67ff38");
	public static Color xboxAMuted = new Color("2f990f");
	public static Color xboxB = new Color("ff3838");
	public static Color xboxX = new Color("5199ff");
	public static Color xboxXMuted = new Color("287ef7");
	public static Color xboxY = new Color("ffd073");
	/// <summary>
	/// The four nx fields share one color string.
	/// </summary>
	public static Color nxA = new Color("ffcc33");
	public static Color nxB = new Color("ffcc33");
	public static Color nxX = new Color("ffcc33");
	public static Color nxY = new Color("ffcc33");
	public static Color buttonEmphasis = new Color("ff9933");

	/// <summary>
	/// Built once, when the class initializes, from each public static field whose type is exactly
	/// Color; the List&lt;Color&gt; fields and colorDict itself are left out. The values are uint
	/// copies, so assigning a new Color to one of these public fields later does not change what
	/// LookupColor returns. This initializer must stay below every Color field, or it would read
	/// them before they are set.
	/// </summary>
	public static Dictionary<string, uint> colorDict = (from FieldInfo field in typeof(Colors).GetFields()
		where field.FieldType == typeof(Color)
		select field).ToDictionary((FieldInfo field) => field.Name, (FieldInfo field) => ((Color)field.GetValue(null)).ToInt());

	/// <summary>
	/// Eight stops, the last three identical. PFX hands this same list object to two particle
	/// systems, so editing it changes both of them.
	/// </summary>
	public static List<Color> blackbody = (from str in new string[8] { "ffe4a1", "ffcf4d", "ff913b", "b24909", "553333", "010101", "010101", "010101" }
		select new Color(str)).ToList();

	public static List<Color> smoke = (from str in new string[2] { "222222", "010101" }
		select new Color(str)).ToList();

	public static List<Color> whiteSmoke = (from str in new string[2] { "ffffff", "666666" }
	select new Color(str)).ToList();
}
