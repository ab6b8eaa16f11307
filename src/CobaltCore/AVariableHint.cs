using System.Collections.Generic;

namespace CobaltCore;

/// <summary>
/// Shows what an X value on a card counts, either a hand amount or up to two statuses. It does
/// nothing when run, and its timer is zeroed so it adds no delay.
/// </summary>
public class AVariableHint : CardAction
{
	public bool hand;

	public int handAmount;

	public Status? status;

	public Status? secondStatus;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
	}

	public override Icon? GetIcon(State s)
	{
		if (hand)
		{
			return new Icon(Spr.icons_dest_hand, null, Colors.textMain);
		}
		if (status.HasValue)
		{
			return new Icon
			{
				path = DB.statuses[status.Value].icon
			};
		}
		return null;
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		// The hand hint includes handAmount only during combat, and uses the alternate text
		// elsewhere.
		if (hand)
		{
			return new List<Tooltip>
			{
				(s.route is Combat) ? new TTGlossary("action.xHintHand.desc", handAmount) : new TTGlossary("action.xHintHand.desc.alt")
			};
		}
		if (status.HasValue)
		{
			List<Tooltip> list = new List<Tooltip>();
			// The first status name is always shown. Its current amount is appended only in
			// combat. The second status and its amount are each added only when present.
			list.Add(new TTGlossary("action.xHint.desc", "<c=status>" + StatusExtensions.GetLocName(status.Value).ToUpperInvariant() + "</c>", (s.route is Combat) ? $" </c>(<c=keyword>{s.ship.Get(status.Value)}</c>)" : "", secondStatus.HasValue ? (" </c>+ <c=status>" + StatusExtensions.GetLocName(secondStatus.Value).ToUpperInvariant() + "</c>") : "", (secondStatus.HasValue && s.route is Combat) ? $" </c>(<c=keyword>{s.ship.Get(secondStatus.Value)}</c>)" : ""));
			return list;
		}
		return new List<Tooltip>();
	}
}
