/*
 * Two card actions that remove the selected card from wherever it sits and immediately queue one
 * unskippable card offering to replace it. AUpcycle keeps the card's deck when a crewmate has that
 * deck and raises the rarity one step. ASidecycle keeps the rarity and picks another crewmate's
 * deck at random. Both do nothing when no card was selected.
 */
using System.Linq;

namespace CobaltCore
{
    public class AUpcycle : CardAction
    {
        public override void Begin(G g, State s, Combat c)
        {
            Card? card = selectedCard;
            if (card is null) return;
            
            g.state.RemoveCardFromWhereverItIs(card.uuid);
            Deck selectedDeck = selectedCard!.GetMeta().deck;
            // If no crewmate has this deck type, limitDeck is null.
            var deck = !s.characters.Any(ch => ch.deckType == selectedDeck) ? null : (Deck?)selectedDeck;
            // Common becomes uncommon, uncommon becomes rare, and rare stays rare.
            Rarity rarity = selectedCard!.GetMeta().rarity switch
            {
                Rarity.common => Rarity.uncommon,
                Rarity.uncommon => Rarity.rare,
                Rarity.rare => Rarity.rare
            };
            
            s.GetCurrentQueue().QueueImmediate(new ACardOffering
            {
                amount = 1,
                limitDeck = deck,
                rarityOverride = rarity,
                canSkip = false,
                overrideUpgradeChances = false
            });
        }
        
        public override string GetCardSelectText(State s)
        {
            return Loc.T("action.Upcycle.GetCardSelectText", "Select a card to remove and replace with a random rarer card. <c=keyword>If the card belonged to a crewmate, the replacement will as well.</c>");
        }
    }

    public class ASidecycle : CardAction
    {
        public override void Begin(G g, State s, Combat c)
        {
            Card? card = selectedCard;
            if (card is null) return;
            
            g.state.RemoveCardFromWhereverItIs(card.uuid);
            // The candidates are the deckType of each crewmate whose deck differs from the card's,
            // picked with rngCardOfferings. With crewmates on decks A and B and a card from B, A
            // is the only candidate.
            Deck? deck = s.characters.Select(e => e.deckType).Where(d => d != selectedCard!.GetMeta().deck).ToList().Random(s.rngCardOfferings);
            
            s.GetCurrentQueue().QueueImmediate(new ACardOffering
            {
                amount = 1,
                limitDeck = deck,
                rarityOverride = selectedCard!.GetMeta().rarity,
                canSkip = false,
                overrideUpgradeChances = false
            });
        }
        
        public override string GetCardSelectText(State s)
        {
            return Loc.T("action.Sidecycle.GetCardSelectText", "Select a card to remove and replace with a random, same-rarity card from another deck.");
        }
    }
}
