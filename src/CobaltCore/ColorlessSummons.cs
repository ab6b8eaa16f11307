/*
 * Colorless cards that exhaust when played and queue an in-combat ACardOffering limited to one
 * deck, with makeAllCardsTemporary set, discount -1 and canSkip false. All six classes follow one
 * pattern. The upgrade sets cost (None 1, A 0, B 1) and offering size (None 2, A 2, B 3), and that
 * same size is passed to ColorlessLoc.GetDesc so the card text matches the action. The cards
 * differ only in name, art, tint, deck and dialogue selector.
 */
using System.Collections.Generic;

namespace CobaltCore;

/// <summary>
/// Builds the summon description so all six cards share one localisation key.
/// </summary>
public static class ColorlessLoc
{
	/// <summary>
	/// Arguments fill the template in order: count goes into {0}, deck.Key() into {1} as the colour
	/// tag, and the display name looked up with that same key into {2}. For example, count 3 with
	/// Deck.riggs puts 3 in the text and uses the riggs key for both colour and name.
	/// </summary>
	public static string GetDesc(State s, int count, Deck deck)
		=> Loc.T("card.ColorlessShared.desc", "Add 1 of {0} <c=cardtrait>discount, temp</c> <c={1}>{2}</c> cards to your hand.", count, deck.Key(), Character.GetDisplayName(deck.Key(), s));
}

/// <summary>
/// Unlike the basic colorless cards, this one sets no dontOffer flag, and unreleased is given
/// explicitly as false.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = false)]
public class ColorlessDizzySummon : Card
{
	public override string Name()
		=> "Dizzy.EXE";

	// The count passed to GetDesc duplicates amount in GetActions. Changing one upgrade's offering
	// size means editing both switches, or the text will misstate the offer.
	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			exhaust = true,
			art = Spr.cards_dizzy,
			artTint = "40a4fc",
			description = ColorlessLoc.GetDesc(state, upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3,
			}, Deck.dizzy)
		};

	// None and A build identical offerings and differ only in cost from GetData. An Upgrade other
	// than None, A or B throws SwitchExpressionException.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new ACardOffering()
				{
					// makeAllCardsTemporary and discount = -1 correspond to the "discount, temp"
					// tags in the shared description, so changing either makes the text disagree
					// with the action.
					amount = 2,
					limitDeck = Deck.dizzy,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonDizzy"
				}
			},
			Upgrade.A => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.dizzy,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonDizzy"
				}
			},
			Upgrade.B => new()
			{
				new ACardOffering()
				{
					// This 3 matches the count given to GetDesc for Upgrade.B.
					amount = 3,
					limitDeck = Deck.dizzy,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonDizzy"
				}
			},
		};

}

/// <summary>
/// Same layout as ColorlessDizzySummon, drawing from Deck.riggs with the .summonRiggs selector.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = false)]
public class ColorlessRiggsSummon : Card
{
	public override string Name()
		=> "Riggs.EXE";

	// Deck.riggs goes to GetDesc as well as limitDeck, so the colour, name and offered cards all
	// come from one deck.
	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			exhaust = true,
			art = Spr.cards_riggs,
			artTint = "ff9c5f",
			description = ColorlessLoc.GetDesc(state, upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3,
			}, Deck.riggs)
		};

	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.riggs,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonRiggs"
				}
			},
			Upgrade.A => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.riggs,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonRiggs"
				}
			},
			Upgrade.B => new()
			{
				new ACardOffering()
				{
					// Upgrade.B raises the offering to 3 cards, mirrored in the description count.
					amount = 3,
					limitDeck = Deck.riggs,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonRiggs"
				}
			},
		};

}

/// <summary>
/// Same layout with Deck.peri, except for where the dialogue selector is attached in the unupgraded
/// version.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = false)]
public class ColorlessPeriSummon : Card
{
	public override string Name()
		=> "Peri.EXE";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			exhaust = true,
			art = Spr.cards_peri,
			artTint = "c54ff5",
			description = ColorlessLoc.GetDesc(state, upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3,
			}, Deck.peri)
		};

	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new ACardOffering()
				{
					// For Upgrade.None this offering carries no dialogueSelector. The .summonPeri
					// selector sits on an ADummyAction queued right after it.
					amount = 2,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1
				},
				new ADummyAction
				{
					dialogueSelector = ".summonPeri"
				}
			},
			Upgrade.A => new()
			{
				new ACardOffering()
				{
					// Upgrade.A's offering matches None's except that it holds the selector
					// directly.
					amount = 2,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonPeri"
				},
				
			},
			Upgrade.B => new()
			{
				new ACardOffering()
				{
					amount = 3,
					limitDeck = Deck.peri,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonPeri"
				}
			},
		};
}

/// <summary>
/// Same layout, with Deck.goat for both limitDeck and GetDesc and the .summonIsaac selector.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = false)]
public class ColorlessIsaacSummon : Card
{
	public override string Name()
		=> "Isaac.EXE";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			exhaust = true,
			art = Spr.cards_goat,
			artTint = "59f790",
			description = ColorlessLoc.GetDesc(state, upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3,
			}, Deck.goat)
		};

	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.goat,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonIsaac"
				}
			},
			Upgrade.A => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.goat,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonIsaac"
				}
			},
			Upgrade.B => new()
			{
				new ACardOffering()
				{
					amount = 3,
					limitDeck = Deck.goat,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonIsaac"
				}
			},
		};
}

/// <summary>
/// Same layout, with Deck.eunice for both limitDeck and GetDesc and the .summonDrake selector.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = false)]
public class ColorlessDrakeSummon : Card
{
	public override string Name()
		=> "Drake.EXE";

	// Art, tint and deck are the only per-card values here; cost, exhaust and the count switch
	// match every other summon.
	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			exhaust = true,
			art = Spr.cards_eunice,
			artTint = "f3506b",
			description = ColorlessLoc.GetDesc(state, upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3,
			}, Deck.eunice)
		};

	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.eunice,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonDrake"
				}
			},
			Upgrade.A => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.eunice,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonDrake"
				}
			},
			Upgrade.B => new()
			{
				new ACardOffering()
				{
					amount = 3,
					limitDeck = Deck.eunice,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonDrake"
				}
			},
		};
}

/// <summary>
/// Same layout, with Deck.hacker for both limitDeck and GetDesc and the .summonMax selector.
/// </summary>
[CardMeta(deck = Deck.colorless, rarity = Rarity.common, upgradesTo = new[] { Upgrade.A, Upgrade.B }, unreleased = false)]
public class ColorlessMaxSummon : Card
{
	public override string Name()
		=> "Max.EXE";

	public override CardData GetData(State state)
		=> new CardData
		{
			cost = upgrade switch
			{
				Upgrade.None => 1,
				Upgrade.A => 0,
				Upgrade.B => 1,
			},
			exhaust = true,
			art = Spr.cards_hacker,
			artTint = "8185ff",
			description = ColorlessLoc.GetDesc(state, upgrade switch
			{
				Upgrade.None => 2,
				Upgrade.A => 2,
				Upgrade.B => 3,
			}, Deck.hacker)
		};

	// Cost varies by upgrade in GetData, but these actions change only in amount.
	public override List<CardAction> GetActions(State s, Combat c)
		=> upgrade switch
		{
			Upgrade.None => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.hacker,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonMax"
				}
			},
			Upgrade.A => new()
			{
				new ACardOffering()
				{
					amount = 2,
					limitDeck = Deck.hacker,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonMax"
				}
			},
			Upgrade.B => new()
			{
				new ACardOffering()
				{
					// Only this B arm offers 3 cards; None and A above are identical at 2.
					amount = 3,
					limitDeck = Deck.hacker,
					makeAllCardsTemporary = true,
					overrideUpgradeChances = false,
					canSkip = false,
					inCombat = true,
					discount = -1,
					dialogueSelector = ".summonMax"
				}
			},
		};
}
