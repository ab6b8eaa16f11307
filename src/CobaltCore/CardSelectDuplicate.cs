/*
 * Adds count copies of the selected card to the deck, each with a new id, then returns a ShowCards
 * route listing those ids. With no selection it returns no route and changes nothing.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class CardSelectDuplicate : CardAction
{
    public int count = 1;
    public override Route? BeginWithRoute(G g, State s, Combat c)
    {
        if (selectedCard is not null)
        {
            List<int> ids = new List<int>();
            for (int i = 0; i < count; i++)
            {
                Card newCard = selectedCard.CopyWithNewId();
                s.deck.Add(newCard);
                ids.Add(newCard.uuid);
            }
            
            return new ShowCards
            {
                messageKey = "showcards.duped",
                cardIds = ids
            };
        }

        return null;
    }

    public override string GetCardSelectText(State s)
    {
        // A count of 1 or less uses the single-card prompt; any other count is inserted into the
        // text.
        return count <= 1 ? Loc.T("action.CardSelectDuplicate.GetCardSelectText.single", "Select a card to duplicate.") : Loc.T("action.CardSelectDuplicate.GetCardSelectText.multiple", "Select a card to duplicate {0} times.", count);
    }
}
