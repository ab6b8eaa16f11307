/*
 * Clears temporaryOverride on each hand card whose data with overrides is temporary. The power-up
 * sound plays only when at least one card matched.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class AFlashFirmware : CardAction
{
	public int id;

	public override void Begin(G g, State s, Combat c)
	{
		if (c == null)
		{
			return;
		}
		bool flag = false;
		foreach (Card item in CardsThisWouldAffect(s, c))
		{
			flag = true;
			item.temporaryOverride = false;
		}
		if (flag)
		{
			Audio.Play(FSPRO.Event.Status_PowerUp);
		}
	}

	private static IEnumerable<Card> CardsThisWouldAffect(State s, Combat c)
	{
		// The filter is lazy and is evaluated inside Begin's loop, so it reads each card's data at
		// that moment.
		return c.hand.Where((Card card) => card.GetDataWithOverrides(s).temporary);
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_flashFirmware, null, Colors.redd);
	}
}
