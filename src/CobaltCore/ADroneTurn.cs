/*
 * Queues each midrow object's own actions from the leftmost object to the rightmost, then the
 * enemy turn unless ignoreEnemyTurn is set. The tooltip highlights only objects that return
 * actions.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class ADroneTurn : CardAction
{
	public bool ignoreEnemyTurn;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		// Sorting the keys gives a fixed left-to-right order whatever order the dictionary holds
		// them in.
		foreach (int item in c.stuff.Keys.OrderBy((int n) => n))
		{
			List<CardAction>? list = c.stuff[item].GetActions(s, c);
			if (list != null)
			{
				c.Queue(list);
			}
		}
		if (!ignoreEnemyTurn)
		{
			c.Queue(new AEnemyTurn());
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		if (s.route is Combat combat)
		{
			foreach (StuffBase value in combat.stuff.Values)
			{
				if (value.GetActions(s, combat) != null)
				{
					value.hilight = 2;
				}
			}
		}
		return new List<Tooltip>
		{
			new TTGlossary("action.droneTurn")
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_droneTurn, null, Colors.textMain);
	}
}
