/*
 * Resolves a missile strike over several frames. While a Missile sits at worldX, it raycasts at
 * the target ship and plays the incoming or miss sound once. When yAnimation reaches 3.5, a hit
 * applies artifact-adjusted damage and queues stun, status, weaken and payback actions at the
 * front. The missile is then removed, and it goes to the outro list only when it hit neither a
 * drone nor the ship.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AMissileHit : CardAction
{
	public bool targetPlayer;

	public int outgoingDamage;

	public int worldX;

	public Status? status;

	public int statusAmount = 1;

	public bool weaken;

	public override bool CanSkipTimerIfLastEvent()
	{
		return false;
	}

	public override void Update(G g, State s, Combat c)
	{
		// Without a Missile at worldX, the timer counts down until the action ends.
		c.stuff.TryGetValue(worldX, out var value);
		if (value is not Missile missile)
		{
			timer -= g.dt;
			return;
		}
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship == null)
		{
			return;
		}
		RaycastResult raycastResult = CombatUtils.RaycastGlobal(c, ship, fromDrone: true, worldX);
		bool flag = false;
		// A ray counts as a hit only on a non-empty ship part; a seeker always counts as a hit, at
		// its own impact position.
		if (raycastResult.hitShip && ship.GetPartAtWorldX(raycastResult.worldX)?.type != PType.empty)
		{
			flag = true;
		}
		if (missile.missileType == MissileType.seeker)
		{
			flag = true;
			raycastResult.worldX = missile.GetSeekerImpact(s, c);
		}
		if (!missile.isHitting)
		{
			Audio.Play(flag ? FSPRO.Event.Drones_MissileIncoming : FSPRO.Event.Drones_MissileMiss);
			missile.isHitting = true;
		}
		if (missile.yAnimation >= 3.5)
		{
			if (flag)
			{
				int num = outgoingDamage;
				foreach (Artifact item in s.EnumerateAllArtifacts())
				{
					num += item.ModifyBaseMissileDamage(s, s.route as Combat, targetPlayer);
				}
				// Damage is clamped to zero: a base of 2 with artifact changes totalling -3 deals
				// 0.
				if (num < 0)
				{
					num = 0;
				}
				DamageDone damageDone = ship.NormalDamage(s, c, num, raycastResult.worldX);
				EffectSpawner.NonCannonHit(g, targetPlayer, raycastResult, damageDone);
				if (ship.GetPartAtWorldX(raycastResult.worldX)?.stunnable ?? false)
				{
					c.QueueImmediate(new AStunPart
					{
						worldX = raycastResult.worldX
					});
				}
				if (status.HasValue && flag)
				{
					c.QueueImmediate(new AStatus
					{
						status = status.Value,
						statusAmount = statusAmount,
						targetPlayer = targetPlayer
					});
				}
				if (weaken && flag)
				{
					c.QueueImmediate(new AWeaken
					{
						worldX = worldX,
						targetPlayer = targetPlayer
					});
				}
				// Payback fires back at the other side, dealing the sum of payback and
				// tempPayback.
				if (ship.Get(Status.payback) > 0 || ship.Get(Status.tempPayback) > 0)
				{
					c.QueueImmediate(new AAttack
					{
						damage = Card.GetActualDamage(s, ship.Get(Status.payback) + ship.Get(Status.tempPayback), !targetPlayer),
						targetPlayer = !targetPlayer,
						fast = true
					});
				}
			}
			// The missile leaves the midrow whether or not it hit.
			c.stuff.Remove(worldX);
			if (!raycastResult.hitDrone && !flag)
			{
				c.stuffOutro.Add(missile);
			}
		}
	}
}
