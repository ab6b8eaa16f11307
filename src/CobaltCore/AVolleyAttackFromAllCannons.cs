/*
 * Fires the given attack once from every cannon part, in part order. All copies are queued to run
 * next.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AVolleyAttackFromAllCannons : CardAction
{
	public AAttack attack;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		attack.multiCannonVolley = true;
		attack.fast = true;
		List<AAttack> list = new List<AAttack>();
		int num = 0;
		foreach (Part part in s.ship.parts)
		{
			if (part.type == PType.cannon)
			{
				attack.fromX = num;
				// The template is changed every iteration, so each queued attack must be its own
				// deep copy.
				list.Add(Mutil.DeepCopy(attack));
			}
			num++;
		}
		c.QueueImmediate(list);
	}
}
