/*
 * Clears every queued intent on the targeted ship's parts and swaps charging mouth skins to their
 * off state. The stun sound plays only if at least one intent was actually cleared.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AStunShip : CardAction
{
	public bool targetPlayer;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship == null)
		{
			return;
		}
		bool flag = false;
		foreach (Part part in ship.parts)
		{
			if (part.intent != null)
			{
				flag = true;
				part.intent = null;
				if (part.skin == "octoMouthCharging")
				{
					part.skin = "octoMouthChargingOff";
				}
			}
		}
		if (flag)
		{
			Audio.Play(Event.Status_Stun);
		}
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_stunShip, null, Colors.textMain);
	}

	public override List<Tooltip>? GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary("action.stunShip")
		};
	}
}
