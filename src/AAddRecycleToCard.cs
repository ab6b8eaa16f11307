/*
 * Gives recycle to up to howManyCards hand cards, starting from the rightmost, for the combat or
 * permanently.
 */
using System.Collections.Generic;

public class AAddRecycleToCard : CardAction
{
    public int howManyCards = 1;
    public bool permanent;
    public bool chooseNextIfItAlreadyRecycles;


    public override void Begin(G g, State s, Combat c)
    {
        // Walks from the last card to the first. With chooseNextIfItAlreadyRecycles set, cards
        // that already recycle are skipped without using up the count. Example: four cards,
        // howManyCards 2, and index 3 already recycles, so indices 2 and 1 get it.
        for (int handPosition = c.hand.Count - 1; handPosition >= 0; handPosition--)
        {
            if (chooseNextIfItAlreadyRecycles && c.hand[handPosition].GetDataWithOverrides(s).recycle)
            {
	            continue;
            }
            
            if (this.howManyCards <= 0) break;
            // The count is reduced on the action object itself, so running Begin again on the same
            // instance applies fewer.
            this.howManyCards--;

            var targetCard = c.hand[handPosition];
            targetCard.recycleOverride = true;
            if (permanent)
            {
                targetCard.recycleOverrideIsPermanent = true;
            }
        }
    }

    string GetTooltipText()
    {
        if (this.permanent)
        {
            return Loc.T("actionShared.durationForever");
        }
        return Loc.T("actionShared.durationCombat");
    }

    public override List<Tooltip> GetTooltips(State s)
    {
        return new List<Tooltip> {
            new TTGlossary("action.applyRecycle", this.GetTooltipText()),
            new TTGlossary("cardtrait.recycle")
        };
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_applyRecycle, null, Colors.textMain);
    }
}
