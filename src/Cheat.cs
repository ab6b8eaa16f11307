/*
 * Developer shortcuts that change a game State directly. They can jump routes, grant every
 * released artifact or card, add every status to the ship, and mark story, vault, character and
 * ship progress as unlocked. NewGameSkipIntro builds a fresh State for the current save slot,
 * marks its opening dialogue as seen, routes straight to the map and unlocks all characters and
 * ships.
 */
using System;
using System.Linq;

public static class Cheat
{
    public static void SkipToMap(State state)
    {
        state.ChangeRoute_CHEAT(() =>
        {
            return new MapRoute();
        });
    }
    public static void GiveAllArtifacts(State state)
    {
        foreach (var item in DB.artifacts)
        {
            // Artifacts whose meta lists the Unreleased pool are skipped. Every artifact key is
            // looked up in artifactMetas.
            if (DB.artifactMetas[item.Key].pools.Contains(ArtifactPool.Unreleased))
                continue;
            // Each artifact type is built through its parameterless constructor and handed to
            // SendArtifactToChar.
            state.SendArtifactToChar((Artifact)Activator.CreateInstance(item.Value)!);
        }
    }
    public static void GiveAllStatuses(State state)
    {
        foreach (var item in Enum.GetValues<Status>())
        {
            // Calls the one-argument ship.Add for every value of the Status enum, with whatever
            // amount that overload applies.
            state.ship.Add(item);
        }
    }

    public static void GiveAllCards(State state)
    {
        foreach (var item in DB.cards)
        {
            // Cards flagged unreleased in cardMetas are skipped. The rest go to the deck with the
            // second argument false.
            if (DB.cardMetas[item.Key].unreleased)
                continue;
            state.SendCardToDeck((Card)Activator.CreateInstance(item.Value)!, false);
        }
    }

    public static void UnlockAllVault(State state)
    {
        foreach (var item in Vault.charsWithLore)
        {   
            // Sets level 3 directly. UnlockAllContent reaches the same level through three
            // UnlockOneMemory calls per character.
            state.storyVars.memoryUnlockLevel[item] = 3;
        }
    }
    public static void UnlockAllContent(State s)
    {
        s.storyVars.runCount = 1000;
        s.storyVars.winCount = 500;
        foreach (var n in DB.story.all)
        {
            DB.story.MarkNodeSeen(s, n.Key);
        }
        foreach (Card card in DB.releasedCards)
        {
            s.storyVars.cardsOwned.Add(card.Key());
        }
        foreach (string releasedArtifact in DB.releasedArtifacts)
        {
            s.storyVars.artifactsOwned.Add(releasedArtifact);
        }
        foreach (var enemy in DB.enemies)
        {
            s.storyVars.RecordEnemyDefeated(enemy.Key);
        }
        foreach (Deck allChar in NewRunOptions.allChars)
        {
            s.storyVars.UnlockChar(allChar);
        }
        // Emptied right after the UnlockChar loop, so anything that loop queued for announcement
        // is dropped.
        s.storyVars.unlockedCharsToAnnounce.Clear();
        foreach (string key in StarterShip.ships.Keys)
        {
            s.storyVars.UnlockShip(key);
        }
        // Same as above, for ships unlocked by the UnlockShip loop.
        s.storyVars.unlockedShipsToAnnounce.Clear();
        foreach (Deck charWithLore in Vault.charsWithLore)
        {
            // Three calls per character, matching the level 3 that UnlockAllVault sets.
            for (int i = 0; i < 3; i++)
            {
                s.storyVars.UnlockOneMemory(charWithLore);
            }
        }
    }
    public static void UnlockAllChars(State state)
    {
        foreach (var item in NewRunOptions.allChars)
        {
            // Adds straight to the set rather than calling UnlockChar, so nothing is put on the
            // announce list here.
            state.storyVars.unlockedChars.Add(item);
        }
    }

    public static void UnlockAllShips(State state)
    {
        foreach (var item in StarterShip.ships.Keys)
        {
            state.storyVars.unlockedShips.Add(item);
        }
    }

    public static State NewGameSkipIntro(G g)
    {
        State state = State.NewGame(g.settings.saveSlot);
        // With no active dialogue, script stays null and no node is marked.
        string script = state.GetDialogue()?.ctx.script;
        if (script != null)
        {
            DB.story.MarkNodeSeen(state, script);
        }
        // Clears any meta route, such as the MainMenu that the U+alt shortcut installs, left from
        // before.
        g.metaRoute = null;
        // The route is built from the map's current location of the new state.
        state.ChangeRoute(() => state.map.MakeRoute(state, state.map.currentLocation));
        UnlockAllChars(state);
        UnlockAllShips(state);
        return state;
    }
}
