/*
 * Grants platform achievements by string key and re-evaluates the conditions that earn them.
 * Callers report a won run, a new card or artifact, or a loaded save; each check compares the
 * story vars' owned card and artifact keys, unlocked characters and unlocked ships against the
 * released content in DB. Per-deck achievements are given only for decks in the static set.
 * TryCheevo keeps no record of past grants, so the same key can be triggered again on each check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Steamworks.Data;

public static class Cheevos
{
	/// <summary>
	/// Built once when the type initializes: every starting character plus colorless. Per-deck
	/// checks do nothing for any deck outside this set.
	/// </summary>
	private static HashSet<Deck> decksWeGiveCheevosFor = NewRunOptions.allChars.Concat(new List<Deck> { Deck.colorless }).ToHashSet();

	public static void TryCheevo(State s, string key)
	{
		// Requires a save slot and a non-modded, non-demo build; otherwise nothing is logged or
		// triggered.
		if (s.slot.HasValue && !FeatureFlags.Modded && !FeatureFlags.Demo.HasValue)
		{
			Log.Line("CHEEVO GET: " + key);
			// Exceptions from the Steam call are logged instead of propagated, so callers carry on
			// whether or not the trigger succeeded.
			try
			{
				if (Steamworks.SteamClient.IsValid && Steamworks.SteamClient.IsLoggedOn)
				{
					new Achievement(key).Trigger(true);
				}
			}
			catch (Exception ex)
			{
				Log.Line(ex);
			}
		}
	}

	public static void CheckOnLoad(State s)
	{
		CheckAllCards(s);
		CheckAllArtifacts(s);
		// Each deck in the set is checked so that progress already in the save is granted on load.
		foreach (Deck deckWeGiveCheevosFor in decksWeGiveCheevosFor)
		{
			CheckAllCardsInDeck(s, deckWeGiveCheevosFor);
			CheckAllArtifactsInDeck(s, deckWeGiveCheevosFor);
		}
		CheckCharacterUnlocks(s);
		CheckShipUnlocks(s);
	}

	public static void OnRunWin(State s)
	{
		TryCheevo(s, "RUN_WIN");
		// Only a HARDMODE artifact at difficulty 3 earns the extra achievement.
		if (s.artifacts.Any((Artifact a) => a is HARDMODE hardMode && hardMode.difficulty == 3))
		{
			TryCheevo(s, "BEAT_HARDEST");
		}
	}

	public static void OnHasNewCard(State state, Card card)
	{
		// Unreleased cards skip every check.
		if (!card.GetMeta().unreleased)
		{
			CheckAllCardsInDeck(state, card.GetMeta().deck);
			CheckAllCards(state);
		}
	}

	public static void OnHasNewArtifact(State state, Artifact r)
	{
		if (!r.GetMeta().pools.Contains(ArtifactPool.Unreleased))
		{
			CheckAllArtifactsInDeck(state, r.GetMeta().owner);
			CheckAllArtifacts(state);
		}
	}

	private static void CheckAllArtifacts(State state)
	{
		// All returns true on an empty list, so no released artifacts would count as complete.
		if (DB.releasedArtifacts.All((string r) => state.storyVars.artifactsOwned.Contains(r)))
		{
			TryCheevo(state, "ARTIFACTS_ALL");
		}
	}

	private static void CheckAllCards(State state)
	{
		if (DB.releasedCards.All((Card card) => state.storyVars.cardsOwned.Contains(card.Key())))
		{
			TryCheevo(state, "CARDS_ALL");
		}
	}

	private static void CheckAllCardsInDeck(State state, Deck deck)
	{
		// The key is built from the uppercased deck key: a deck key "abc" gives "CARDS_ALL_ABC".
		if (decksWeGiveCheevosFor.Contains(deck) && (from rc in DB.releasedCards
			where rc.GetMeta().deck == deck
			select rc).All((Card rc) => state.storyVars.cardsOwned.Contains(rc.Key())))
		{
			TryCheevo(state, "CARDS_ALL_" + deck.Key().ToUpperInvariant());
		}
	}

	private static void CheckAllArtifactsInDeck(State state, Deck deck)
	{
		if (decksWeGiveCheevosFor.Contains(deck) && (from r in DB.releasedArtifacts
			where DB.artifactMetas[r].owner == deck
			select r).All((string r) => state.storyVars.artifactsOwned.Contains(r)))
		{
			TryCheevo(state, "ARTIFACTS_ALL_" + deck.Key().ToUpperInvariant());
		}
	}

	public static void CheckCharacterUnlocks(State state)
	{
		// Fetched once; the local function below reads this same set for each check.
		HashSet<Deck> unlockedChars = state.storyVars.GetUnlockedChars();
		CheckDeckCheevo(Deck.goat, "UNLOCKCHAR_ISAAC");
		CheckDeckCheevo(Deck.eunice, "UNLOCKCHAR_DRAKE");
		CheckDeckCheevo(Deck.hacker, "UNLOCKCHAR_MAX");
		CheckDeckCheevo(Deck.shard, "UNLOCKCHAR_BOOKS");
		CheckDeckCheevo(Deck.colorless, "UNLOCKCHAR_CAT");
		// Two achievements depend on the same colorless unlock.
		CheckDeckCheevo(Deck.colorless, "BEAT_FINALE");
		void CheckDeckCheevo(Deck deck, string cheevo)
		{
			if (unlockedChars.Contains(deck))
			{
				TryCheevo(state, cheevo);
			}
		}
	}

	public static void CheckShipUnlocks(State state)
	{
		// Ships are matched by string name, not by a deck value.
		HashSet<string> unlockedShips = state.storyVars.GetUnlockedShips();
		CheckShipCheevo("ares", "UNLOCKSHIP_ARES");
		CheckShipCheevo("jupiter", "UNLOCKSHIP_JUPITER");
		CheckShipCheevo("gemini", "UNLOCKSHIP_GEMINI");
		CheckShipCheevo("boat", "UNLOCKSHIP_TIDERUNNER");
		void CheckShipCheevo(string shipName, string cheevo)
		{
			if (unlockedShips.Contains(shipName))
			{
				TryCheevo(state, cheevo);
			}
		}
	}
}
