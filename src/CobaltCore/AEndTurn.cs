/*
 * Ends the player's turn by clearing isPlayerTurn. It then queues, in this order, a full discard
 * that ignores retain and the after-player-turn step.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AEndTurn : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		c.isPlayerTurn = false;
		c.Queue(new ADiscard
		{
			ignoreRetain = true
		});
		c.Queue(new AAfterPlayerTurn());
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_endTurn, null, Colors.textMain);
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.endTurn")
		};
	}
}
