/*
 * Opens the ship upgrades screen with Mutil.DeepCopy of actions as its queue. The tooltip joins
 * the tooltips of every listed action in order.
 */
using System.Collections.Generic;
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class AShipUpgrades : CardAction
{
	public List<CardAction> actions = [];

	public override Route? BeginWithRoute(G g, State s, Combat c) => new ShipUpgrades { actionQueue = Mutil.DeepCopy(actions) };
	
	public override List<Tooltip> GetTooltips(State s) => actions.SelectMany(a => a.GetTooltips(s)).ToList();
}
