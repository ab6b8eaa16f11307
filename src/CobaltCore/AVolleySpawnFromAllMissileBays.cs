/*
 * Spawns the given object once from every missile bay part, in part order. All copies are queued
 * to run next.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AVolleySpawnFromAllMissileBays : CardAction
{
	public ASpawn spawn;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		// Setting multiBayVolley keeps each ASpawn copy from starting another volley.
		spawn.multiBayVolley = true;
		List<ASpawn> list = new List<ASpawn>();
		int num = 0;
		foreach (Part part in s.ship.parts)
		{
			if (part.type == PType.missiles)
			{
				spawn.fromX = num;
				spawn.thing.x = num;
				list.Add(Mutil.DeepCopy(spawn));
			}
			num++;
		}
		c.QueueImmediate(list);
	}
}
