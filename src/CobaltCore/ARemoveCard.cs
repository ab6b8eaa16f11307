/*
 * Opens a card browser in delete mode instead of removing a card directly; allowCancel decides
 * whether the browser can be left without deleting. The timer is set to zero.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class ARemoveCard : CardAction
{
	public bool allowCancel;
	
	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		return new CardBrowse
		{
			mode = CardBrowse.Mode.DeleteCard,
			allowCancel = allowCancel
		};
	}

	public override List<Tooltip> GetTooltips(State s) => [new TTGlossary("action.removeCard")];

	public override Icon? GetIcon(State s) => new(Spr.icons_removeCard, 1);
}
