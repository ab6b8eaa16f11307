/*
 * Gives retain to up to howManyCards hand cards, counting from the right end of the hand, for the
 * combat or permanently.
 */
using System.Collections.Generic;

public class AAddRetainToCard : CardAction
{
    public int howManyCards = 1;
    public bool permanent;
    public bool chooseNextIfItAlreadyRetains;


    public override void Begin(G g, State s, Combat c)
    {
        // Goes from the rightmost card leftward. When chooseNextIfItAlreadyRetains is set, cards
        // already retaining are passed over without spending the count. Example: hand of three,
        // howManyCards 1, and the last card retains, so only index 1 changes.
        for (int handPosition = c.hand.Count - 1; handPosition >= 0; handPosition--)
        {
            if (chooseNextIfItAlreadyRetains && c.hand[handPosition].GetDataWithOverrides(s).retain)
            {
	            continue;
            }
            
            if (this.howManyCards <= 0) break;
            // howManyCards lives on the action and is consumed here, so it reaches 0 after this
            // run.
            this.howManyCards--;

            var targetCard = c.hand[handPosition];
            targetCard.retainOverride = true;
            if (permanent)
            {
                targetCard.retainOverrideIsPermanent = true;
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
            new TTGlossary("action.applyRetain", this.GetTooltipText()),
            new TTGlossary("cardtrait.retain")
        };
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_applyRetain, null, Colors.textMain);
    }
}
