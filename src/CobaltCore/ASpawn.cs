/*
 * Launches a drone or other object from a missile bay into the combat's stuff map, keyed by world
 * x. When the player has more than one missile bay, Begin hands off to
 * AVolleySpawnFromAllMissileBays, which queues one copy per bay with multiBayVolley set. Otherwise
 * artifacts may react to or replace the object. Backwards missiles and bubble juice then modify
 * it. It either takes an empty slot or collides with whatever already occupies that slot.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class ASpawn : CardAction
{
	public StuffBase thing;

	public bool fromPlayer = true;

	public int? fromX;

	public int offset;

	public bool isaacNamesIt;

	public bool multiBayVolley;

	/// <summary>
	/// With fromX set, returns fromX plus ship.x. Otherwise it returns the index of the first
	/// active missile bay plus ship.x. Example: ship.x 5 and the active bay at index 2 give 7.
	/// Begin returns early when neither exists, so the -1 FindIndex case is not reached from there.
	/// </summary>
	public int GetWorldX(State s, Combat c)
	{
		Ship ship = (fromPlayer ? s.ship : c.otherShip);
		return fromX + ship.x ?? ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) + ship.x;
	}

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (fromPlayer ? s.ship : c.otherShip);
		if (!fromX.HasValue && ship.parts.FindIndex((Part p) => p.type == PType.missiles && p.active) == -1)
		{
			return;
		}
		// Each queued copy has multiBayVolley set, so those copies skip this branch instead of
		// re-queueing the volley. A zero timer means the hand-off adds no delay.
		if (fromPlayer && g.state.ship.GetPartTypeCount(PType.missiles) > 1 && !multiBayVolley)
		{
			c.QueueImmediate(new AVolleySpawnFromAllMissileBays
			{
				spawn = Mutil.DeepCopy(this)
			});
			timer = 0.0;
			return;
		}
		if (isaacNamesIt)
		{
			List<string> list = thing.PossibleDroneNames().Where((string name) => !s.storyVars.namedDronesSpawned.Contains(name)).ToList();
			// A name is given only 20% of the time, and only while unused names remain. It is
			// recorded so the same name is not picked again.
			if (list.Count != 0 && Mutil.NextRand() < 0.2)
			{
				thing.droneNameAccordingToIsaac = list[Mutil.NextRandInt() % list.Count];
				s.storyVars.namedDronesSpawned.Add(thing.droneNameAccordingToIsaac);
			}
		}
		thing.fromPlayer = fromPlayer;
		if (fromPlayer)
		{
			foreach (Artifact item in s.EnumerateAllArtifacts())
			{
				item.OnPlayerSpawnSomething(s, c);
			}
		}
		// Replacements chain: each artifact receives the object returned by the previous one.
		foreach (Artifact item2 in s.EnumerateAllArtifacts())
		{
			thing = item2.ReplaceSpawnedThing(s, c, thing, fromPlayer);
		}
		int worldX2;
		// num stays the bay's column for the launch pulse, while worldX2 adds offset for the
		// landing slot. Example: bay at 7 with offset -1 pulses 7 and lands at 6.
		int num = (worldX2 = GetWorldX(s, c));
		worldX2 += offset;
		Part? launchPart = ship.GetPartAtWorldX(num);
		if (launchPart != null)
		{
			launchPart.pulse = 1.0;
		}
		ParticleBursts.DroneSpawn(worldX2, fromPlayer);
		if (ship.Get(Status.backwardsMissiles) > 0)
		{
			thing.targetPlayer = !thing.targetPlayer;
		}
		if (!thing.bubbleShield && ship.Get(Status.bubbleJuice) > 0)
		{
			thing.bubbleShield = true;
			ship.Set(Status.bubbleJuice, ship.Get(Status.bubbleJuice) - 1);
		}
		// In a collision the new object is never placed. The occupant's destroy actions run only
		// if it is neither invincible nor shielded. The new object's destroy actions always run. A
		// shielded occupant loses only its shield, and an invincible one stays.
		if (c.stuff.TryGetValue(worldX2, out var value))
		{
			bool isInvincible = value.Invincible();
			bool bubbleShield = value.bubbleShield;
			Audio.Play(Event.Hits_DroneCollision);
			value.DoDestroyedEffect(s, c);
			if (fromPlayer)
			{
				if (!isInvincible && !bubbleShield)
				{
					foreach (Artifact item3 in s.EnumerateAllArtifacts())
					{
						item3.OnPlayerDestroyDrone(s, c);
					}
				}
				foreach (Artifact item4 in s.EnumerateAllArtifacts())
				{
					item4.OnPlayerDestroyDrone(s, c);
				}
			}
			if (!isInvincible && !bubbleShield)
			{
				c.QueueImmediate(value.GetActionsOnDestroyed(s, c, fromPlayer, worldX2));
			}
			c.QueueImmediate(thing.GetActionsOnDestroyed(s, c, fromPlayer, worldX2));
			if (bubbleShield)
			{
				value.bubbleShield = false;
			}
			else if (!isInvincible)
			{
				c.stuff.Remove(worldX2);
			}
		}
		else
		{
			Audio.Play(Event.Drones_MissileLaunch);
			thing.xLerped = (thing.x = worldX2);
			thing.yAnimation = 0.0;
			c.stuff.Add(worldX2, thing);
			if (thing.droneNameAccordingToIsaac != null)
			{
				s.storyVars.lastNamedDroneSpawned = thing.droneNameAccordingToIsaac;
			}
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = new List<Tooltip>();
		int key = s.ship.x;
		// key tracks world x as it walks the parts from ship.x, so each active missile bay
		// highlights the object directly in front of it.
		foreach (Part part in s.ship.parts)
		{
			if (part.type == PType.missiles && part.active)
			{
				if (s.route is Combat combat && combat.stuff.ContainsKey(key))
				{
					combat.stuff[key].hilight = 2;
				}
				part.hilight = true;
			}
			key++;
		}
		if (offset == 0)
		{
			list.Add(new TTGlossary("action.spawn"));
		}
		else
		{
			list.Add(new TTGlossary((offset < 0) ? "action.spawnOffsetLeft" : "action.spawnOffsetRight", Math.Abs(offset)));
		}
		list.AddRange(thing.GetTooltips());
		return list;
	}

	public override Icon? GetIcon(State s)
	{
		Spr? spr = thing.GetIcon();
		if (!spr.HasValue)
		{
			return null;
		}
		Spr valueOrDefault = spr.GetValueOrDefault();
		// Player-launched objects appear reversed while backwards missiles is active, matching the
		// flip Begin applies.
		bool turned = thing.targetPlayer;
		if (fromPlayer && s.ship.Get(Status.backwardsMissiles) > 0)
		{
			turned = !turned;
		}
		return new Icon(valueOrDefault, null, Colors.textMain, turned);
	}
}
