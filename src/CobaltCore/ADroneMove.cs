/*
 * Shifts every midrow object by dir cells in one step, sometimes reversing the direction at
 * random, then destroys any object that now lies past a wall. The tooltip and the icon show the
 * step size and the direction. Begin rebuilds c.stuff keyed by the new positions, so the wall
 * check reads the shifted keys.
 */
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace CobaltCore;

public class ADroneMove : CardAction
{
	/// <summary>
	/// Signed step: negative moves left and positive moves right; zero is shown as a left move.
	/// </summary>
	public int dir;

	public bool isRandom;


	public bool playerDidIt = true;

	public override void Begin(G g, State s, Combat c)
	{
		timer *= 0.5;
		// The direction is reversed only when the action rng value falls below 0.5, so dir can
		// change sign for each use.
		if (isRandom && s.rngActions.Next() < 0.5)
		{
			dir *= -1;
		}
		// Every object moves by the same amount, so positions that were distinct stay distinct and
		// Add meets no duplicate key.
		Dictionary<int, StuffBase> dictionary = new Dictionary<int, StuffBase>();
		foreach (KeyValuePair<int, StuffBase> item in c.stuff)
		{
			item.Value.x += dir;
			dictionary.Add(item.Value.x, item.Value);
		}
		c.stuff = dictionary;
		if (c.leftWall.HasValue || c.rightWall.HasValue)
		{
			foreach (KeyValuePair<int, StuffBase> item2 in c.stuff)
			{
				// The left wall bound is exclusive and the right one inclusive: with rightWall 5,
				// an object at 4 moved by +1 lands on 5 and is destroyed.
				if (c.leftWall.HasValue && item2.Key < c.leftWall.Value)
				{
					c.DestroyDroneAt(s, item2.Value.x, playerDidIt);
				}
				if (c.rightWall.HasValue && item2.Key >= c.rightWall.Value)
				{
					c.DestroyDroneAt(s, item2.Value.x, playerDidIt);
				}
			}
		}
		Audio.Play(FSPRO.Event.Move);
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		if (s.route is Combat combat)
		{
			foreach (StuffBase value in combat.stuff.Values)
			{
				// Marks every object for highlighting while this tooltip is shown.
				value.hilight = 2;
			}
		}
		int arg = System.Math.Abs(dir);
		if (this.isRandom)
		{
			return new List<Tooltip>
			{
				new TTGlossary("action.droneMoveRandom", arg)
			};
		}
		List<Tooltip>? obj = new List<Tooltip>();
		string key;
		if (dir <= 0)
		{
			key = "action.droneMoveLeft";
		}
		else
		{
			key = "action.droneMoveRight";
		}
		obj.Add(new TTGlossary(key, arg));
		return obj;
	}

	public override Icon? GetIcon(State s)
	{
		int value = System.Math.Abs(dir);
		Spr s2 = isRandom ? Spr.icons_droneMoveRandom : ((dir <= 0) ? Spr.icons_droneMoveLeft : Spr.icons_droneMoveRight);
		return new Icon(s2, value, Colors.drone);
	}
}
