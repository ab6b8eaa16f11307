/*
 * Replaces the current route with a new combat against ai, built lazily through the ChangeRoute
 * callback.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AStartCombat : CardAction
{
	public AI ai;

	public override void Begin(G g, State s, Combat c)
	{
		s.ChangeRoute(() => Combat.Make(s, ai, true));
	}

	public override List<Tooltip>? GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.startCombat")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_startCombat, 0, Colors.redd);
	}
}
