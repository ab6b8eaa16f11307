/*
 * Builds one run-win choice per crewmate whose deck still qualifies. Each choice is labelled with
 * the deck's colored uppercase name and runs ARunWinCharChoice for that deck. Crewmates that don't
 * qualify map to null and are filtered out.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore
{
    public static class RunWinHelpers
    {
        public static List<Choice> GetChoices(State s)
        {
            return s.characters.Select(ch =>
            {
                if (ch.deckType is not { } deck)
                    return null;
                if (s.storyVars.memoryUnlockLevel.GetValueOrDefault(deck) >= 3)
                    return null;
                if (deck == Deck.colorless)
                    return null;
                // The shard deck drops out at any unlock level above zero, while other decks drop
                // out only at level 3 or more. Colorless decks and crewmates with no deckType
                // never appear.
                if (deck == Deck.shard && s.storyVars.memoryUnlockLevel.GetValueOrDefault(deck) > 0)
                    return null;

                return new Choice
                {
                    label = $"<c={deck.Key()}>{Character.GetDisplayName(deck, s).ToUpper()}</c>.", 
                    key = $".runWin_{deck.Key()}",
                    actions = {
                        new ARunWinCharChoice { deck = deck },
                    }
                };
            }).Where(a => a != null).Select(a => a!).ToList();
        }
    }
}
