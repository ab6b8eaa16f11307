/*
 * Gives exhaust to one hand card chosen by position, for the combat or permanently; the icon shows
 * that position.
 */
using System.Collections.Generic;

public class AAddExhaustToCard : CardAction
{
    public int handPosition;
    public bool permanent;
    public bool chooseNextIfItAlreadyExhausts;

    public override void Begin(G g, State s, Combat c)
    {
		var position = handPosition;
		
		// Scans rightward from handPosition to the first card that does not already exhaust. If
		// every card does, position stays handPosition. Example: cards 1 and 2 exhaust and card 3
		// does not, so handPosition 1 becomes 3.
		if (this.chooseNextIfItAlreadyExhausts)
		{
			for (var i = handPosition; i < c.hand.Count; i++)
			{
				var card = c.hand[i];
				var data = card.GetDataWithOverrides(s);

				if (!data.exhaust)
				{
					position = i;
					break;
				}
			}
		}

        // A position past the end of the hand, including an empty hand, changes nothing.
        if (c.hand.Count <= position)
        {
	        return;
        }

        var targetCard = c.hand[position];
        targetCard.exhaustOverride = true;
        if (permanent)
        {
            targetCard.exhaustOverrideIsPermanent = true;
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
            new TTGlossary("action.applyExhaust", this.GetTooltipText()),
            new TTGlossary("cardtrait.exhaust")
        };
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_applyExhaust, handPosition, Colors.textMain);
    }
}
