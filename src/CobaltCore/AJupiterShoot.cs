/*
 * Copies attackCopy into a fast, free attack for each JupiterDrone, fired from the drone's
 * position at its target side and raised by artifact damage modifiers. All the attacks are queued
 * at the front of the queue in ascending drone position.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AJupiterShoot : CardAction
{
	public AAttack? attackCopy;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		SortedList<int, CardAction> sortedList = new SortedList<int, CardAction>();
		foreach (var (_, stuffBase2) in c.stuff)
		{
			if (stuffBase2 is not JupiterDrone jupiterDrone)
			{
				continue;
			}
			AAttack aAttack = Mutil.DeepCopy(attackCopy);
			aAttack.fast = true;
			aAttack.fromX = null;
			aAttack.fromDroneX = jupiterDrone.x;
			aAttack.targetPlayer = jupiterDrone.targetPlayer;
			aAttack.shardcost = 0;
			int num = aAttack.damage;
			// artifactPulse ends on the last artifact that pushed damage above the highest value
			// reached so far.
			foreach (Artifact item in s.EnumerateAllArtifacts())
			{
				aAttack.damage += item.ModifyBaseJupiterDroneDamage(s, c, jupiterDrone);
				if (aAttack.damage > num)
				{
					aAttack.artifactPulse = item.Key();
					num = aAttack.damage;
				}
			}
			// Keys come from the drone positions, which are unique in c.stuff, so the sorted list
			// orders the attacks left to right.
			sortedList.Add(jupiterDrone.x, aAttack);
		}
		c.QueueImmediate(sortedList.Values);
	}
}
