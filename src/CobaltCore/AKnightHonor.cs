/*
 * Stores whether the player accepted the duel on the enemy's Knight AI, if the enemy has one. The
 * tooltip shows the accept or deny text that matches acceptedADuel.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AKnightHonor : CardAction
{
	public bool acceptedADuel;

	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is Knight knight)
		{
			knight.thisBattleIsHonorable = acceptedADuel;
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		TTText item = new TTText(acceptedADuel ? Loc.T("KnightHonor_Yes", "<c=healing>ACCEPT</c>\nBoth parties agree to not attack the other's <c=parttrait>weak</c> or <c=parttrait>brittle</c> parts. <c=keyword>The enemy may behave differently if you follow or break the rules.</c>") : Loc.T("KnightHonor_No", "<c=downside>DENY</c>\nA normal fight will be fine, thanks."));
		return new List<Tooltip> { item };
	}
}
