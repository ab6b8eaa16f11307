/*
 * Upgrades up to count random unupgraded cards from the deck along upgradePath, drawing from the
 * run's action RNG. It then returns a ShowCards route listing them, or null if no card qualified.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class AUpgradeCardRandom : CardAction
{
	public int count = 1;

	public Upgrade upgradePath;

	public override Route? BeginWithRoute(G g, State s, Combat c)
	{
		timer = 0.0;
		List<int> list = new List<int>();
		for (int i = 0; i < count; i++)
		{
			Card card = s.deck.Where((Card f) => f.upgrade == Upgrade.None && f.GetMeta().upgradesTo.Contains(upgradePath)).Shuffle(s.rngActions).FirstOrDefault();
			if (card != null)
			{
				// Once upgraded, a card no longer matches the filter, so later iterations cannot
				// pick it again.
				card.upgrade = upgradePath;
				list.Add(card.uuid);
			}
		}
		if (list.Count > 0)
		{
			return new ShowCards
			{
				messageKey = "showcards.upgraded",
				cardIds = list.ToList()
			};
		}
		return null;
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = new List<Tooltip>();
		list.Add(new TTGlossary("action.upgradeCardRandom", upgradePath));
		return list;
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_upgradeCardRandom, 1, Colors.textMain);
	}
}
