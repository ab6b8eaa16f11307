/*
 * Adds a crew member for a deck unless that deck is already in the crew, or the crew has three or
 * more and canGoPastTheCharacterLimit is false. It can also hand out the newcomer's starter cards
 * and artifacts.
 */
using System.Collections.Generic;
using System.Linq;

public class AAddCharacter: CardAction
{
    public Deck deck;
    public bool addTheirStarterCardsAndArtifacts;
    public bool canGoPastTheCharacterLimit;
    
    public override List<Tooltip> GetTooltips(State s)
    {
        return new()
        {
            new TTText(Loc.T("action.AAddCharacter.desc", "Add <c={0}>{1}</c> to the crew.\n{2}", deck.Key(), Character.GetDisplayName(deck.Key(), s).ToUpper(), addTheirStarterCardsAndArtifacts ? Loc.T("action.AAddCharacter.desc.keepArtifacts", "+ Add their starter cards and artifacts.") : ""))
        };
    }
    
    public override void Begin(G g, State s, Combat c) {
        if (s.characters.Any(ch => ch.deckType == this.deck))
            return;
        if (s.characters.Count() >= 3 && !this.canGoPastTheCharacterLimit)
            return;

        var ch = new Character {
            type = deck.Key(),
            deckType = deck
        };
        s.characters.Add(ch);

        if (addTheirStarterCardsAndArtifacts) {
            AddStartersForCharacter(deck, s);
        }
    }

    /// <summary>
    /// Starter cards are sent as copies with new ids and artifacts as deep copies, not as the
    /// starter set's own objects. A deck with no entry in starterSets gets nothing.
    /// </summary>
    private void AddStartersForCharacter(Deck d, State s) {
        if (StarterDeck.starterSets.TryGetValue(d, out var starterDeck)) {
            foreach (var card in starterDeck.cards.Select(c => c.CopyWithNewId())) {
                s.SendCardToDeck(card, false, false);
            }

            foreach (var artifact in starterDeck.artifacts.Select(r => r.DeepCopy())) {
                s.SendArtifactToChar(artifact);
            }
        }
    }

    public override Icon? GetIcon(State s)
    {
        return null;
    }
}
