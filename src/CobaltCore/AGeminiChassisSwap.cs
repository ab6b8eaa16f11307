/*
 * Toggles the player's under-chassis between chassis_gemini and chassis_geminiB; any other value
 * becomes chassis_gemini. Tridim scaffolding parts are repainted to match: pink with
 * chassis_gemini and plain otherwise. The tooltip list is empty.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AGeminiChassisSwap : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		s.ship.chassisUnder = (s.ship.chassisUnder == "chassis_gemini") ? "chassis_geminiB" : "chassis_gemini";
		foreach (Part part in s.ship.parts)
		{
			if (part.skin == "scaffolding_tridim" || part.skin == "scaffolding_tridim_pink")
			{
				part.skin = ((s.ship.chassisUnder == "chassis_gemini") ? "scaffolding_tridim_pink" : "scaffolding_tridim");
			}
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>();
	}
}
