/*
 * Sets exhaustOverride to false on one card in hand. With permanent, it also sets
 * exhaustOverrideIsPermanent.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class ARemoveExhaustFromCard : CardAction
{
	public int handPosition;
	public bool permanent;
	public bool chooseNextIfItDoesntExhaust;

	public override void Begin(G g, State s, Combat c)
	{
		// Scans from handPosition toward the end of the hand for the first card that exhausts. If
		// none does, the starting card is used anyway. The field itself is overwritten, so the
		// icon then shows the new position.
		if (chooseNextIfItDoesntExhaust)
		{
			for (var i = handPosition; i < c.hand.Count; i++)
			{
				if (c.hand[i].GetDataWithOverrides(s).exhaust)
				{
					handPosition = i;
					break;
				}
			}
		}
		if (c.hand.Count > handPosition)
		{
			var card = c.hand[handPosition];
			card.exhaustOverride = false;
			if (permanent)
				card.exhaustOverrideIsPermanent = true;
		}
	}

	private string GetTooltipText() => permanent ? Loc.T("actionShared.durationForever") : Loc.T("actionShared.durationCombat");
	
	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.removeExhaust", GetTooltipText()), new TTGlossary("cardtrait.exhaust")];

	public override Icon? GetIcon(State s) => new(Spr.icons_removeExhaust, handPosition);
}
