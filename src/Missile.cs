/*
 * Defines the missile that travels between the two ships. A static table maps each missile type to
 * its dialogue key, exhaust colour, icon and base damage. The tooltips, icon, dialogue tag and hit
 * actions are all looked up in that table. A seeker missile aims at a column chosen by
 * GetSeekerImpact. GetOffset uses that column to slide the missile sideways as it animates, and
 * Render uses it to pick the facing and the exhaust position. When the missile is shot while
 * invincible, it is flipped instead of destroyed.
 */
using System;
using System.Collections.Generic;

public class Missile : StuffBase
{
	public static List<Spr> exhaustSprites = DB.GetSpriteListOrdered("effects_missileExhaust_missileExhaust_");

	public MissileType missileType;

	public string? skin;

	/// <summary>
	/// Every missile type used must have an entry here. The dictionary indexer throws
	/// KeyNotFoundException for a missing key.
	/// </summary>
	private static readonly Dictionary<MissileType, MissileMetadata> missileData = new Dictionary<MissileType, MissileMetadata>
	{
		{
			MissileType.normal,
			new MissileMetadata
			{
				key = "missile_normal",
				exhaustColor = new Color("fff387"),
				icon = Spr.icons_missile_normal,
				baseDamage = 2
			}
		},
		{
			MissileType.heavy,
			new MissileMetadata
			{
				key = "missile_heavy",
				exhaustColor = new Color("ff5959"),
				icon = Spr.icons_missile_heavy,
				baseDamage = 3
			}
		},
		{
			MissileType.corrode,
			new MissileMetadata
			{
				key = "missile_corrode",
				exhaustColor = new Color("75ff59"),
				icon = Spr.icons_missile_corrode,
				baseDamage = 0
			}
		},
		{
			MissileType.seeker,
			new MissileMetadata
			{
				key = "missile_seeker",
				exhaustColor = new Color("cc33ff"),
				icon = Spr.icons_missile_seeker,
				baseDamage = 2
			}
		},
		{
			MissileType.breacher,
			new MissileMetadata
			{
				key = "missile_breacher",
				exhaustColor = new Color("fff387"),
				icon = Spr.icons_missile_breacher,
				baseDamage = 1
			}
		}
	};

	public override bool IsHostile()
	{
		return targetPlayer;
	}

	public override Spr? GetIcon()
	{
		if (!(skin == "sword"))
		{
			return missileData[missileType].icon;
		}
		return Spr.icons_missile_heavy_sword;
	}

	public override string GetDialogueTag()
	{
		return missileData[missileType].key;
	}

	public override bool GetIsDoneAnimatingAsExtraStuff()
	{
		return yAnimation > 14.0;
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> list = new List<Tooltip>
		{
			new TTGlossary(MKGlossary(missileData[missileType].key), "<c=damage>" + missileData[missileType].baseDamage + "</c>")
			{
				flipIconY = targetPlayer
			}
		};
		if (missileType == MissileType.corrode)
		{
			list.Add(new TTGlossary("status.corrode", "1"));
		}
		if (missileType == MissileType.breacher)
		{
			list.Add(new TTGlossary("parttrait.weak"));
		}
		if (bubbleShield)
		{
			list.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return list;
	}

	public override void Render(G g, Vec v)
	{
		Vec vec = GetOffset(g);
		// Each axis of this wobble is a rounded sine or cosine, so it is -1, 0 or 1 pixel. Adding
		// the column x puts missiles in different columns out of phase.
		Vec offset = new Vec(Math.Sin((double)(float)x + g.state.time * 10.0), Math.Cos((double)(float)x + g.state.time * 20.0 + Math.PI / 2.0)).round();
		vec += offset;
		int num = 0;
		if (missileType == MissileType.seeker && g.state.route is Combat c)
		{
			num = GetSeekerDirection(g.state, c);
		}
		Vec vec2 = v + vec;
		bool flipX = false;
		Spr spr;
		if (missileType == MissileType.seeker && skin == null)
		{
			// time*2 % 1 < 0.5 is true while time mod 0.5 is below 0.25, so each of the two frames
			// shows for a quarter second.
			bool showLeftFrame = g.state.time * 2.0 % 1.0 < 0.5;
			flipX = num > 0;
			if (num == 0)
			{
				spr = (showLeftFrame ? Spr.drones_yehudi_left : Spr.drones_yehudi_right);
			}
			else
			{
				spr = (showLeftFrame ? Spr.drones_yehudi_windup_left : Spr.drones_yehudi_windup_right);
			}
		}
		else
		{
			spr = ((skin != null) ? DB.drones[skin] : DB.missiles[missileType]);
		}
		Vec vec3 = default(Vec);
		// The exhaust moves 6 pixels to the side the seeker is turning from. Its vertical nudge
		// depends on which ship is targeted.
		if (num < 0)
		{
			vec3 += new Vec(-6.0, targetPlayer ? 4 : (-4));
		}
		if (num > 0)
		{
			vec3 += new Vec(6.0, targetPlayer ? 4 : (-4));
		}
		if (!targetPlayer)
		{
			vec3 += new Vec(0.0, 21.0);
		}
		Vec pos = vec2 + vec3 + new Vec(7.0, 8.0);
		if (skin == null)
		{
			// The exhaust frame advances at 36 frames per second. It is offset by x*10 so that
			// missiles in different columns do not animate in step.
			Draw.Sprite(exhaustSprites.GetModulo((int)(g.state.time * 36.0 + (double)((float)x * 10f))), pos.x - 5.0, pos.y + (double)(targetPlayer ? 0 : 14), flipX, !targetPlayer, 0.0, null, new Vec(0.0, 1.0), null, null, missileData[missileType].exhaustColor);
		}
		DrawWithHilight(g, spr, vec2, flipX, targetPlayer);
		if (skin == null)
		{
			Glow.Draw(pos + new Vec(0.5, -2.5), 25.0, missileData[missileType].exhaustColor * new Color(1.0, 0.5, 0.5).gain(0.2 + 0.1 * Math.Sin(g.state.time * 30.0 + (double)(float)x) * 0.5));
		}
	}

	public override Vec GetOffset(G g, bool doRound = true)
	{
		Vec offset = base.GetOffset(g);
		if (missileType == MissileType.seeker)
		{
			// The cube of (yAnimation-1)/2.5 is 0 at yAnimation 1 and 1 at yAnimation 3.5. The
			// sideways shift then reaches (impact - x)*16 pixels, which is one full column per
			// column of distance.
			double num = Math.Pow((yAnimation - 1.0) / 2.5, 3.0);
			if (g.state.route is Combat c)
			{
				offset.x += (double)(GetSeekerImpact(g.state, c) - x) * 16.0 * num;
			}
		}
		return offset;
	}

	private int GetSeekerDirection(State s, Combat c)
	{
		int seekerImpact = GetSeekerImpact(s, c);
		// -1 means the impact column lies to the right of x, 1 means it lies to the left, and 0
		// means the missile is already lined up.
		if (x < seekerImpact)
		{
			return -1;
		}
		if (x > seekerImpact)
		{
			return 1;
		}
		return 0;
	}

	public int GetSeekerImpact(State s, Combat c)
	{
		int result = x;
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		// val ends as the lowest index of a non-empty part and val2 as the highest, starting from
		// 99 and 0.
		int val = 99;
		int val2 = 0;
		for (int i = 0; i < ship.parts.Count; i++)
		{
			if (ship.parts[i].type != PType.empty)
			{
				val2 = i;
				if (i < val)
				{
					val = i;
				}
			}
		}
		// Clamps x into the span of the ship's non-empty parts. Example: with ship.x 5 and parts
		// [empty, cannon, empty, cockpit, empty], x 4 becomes 6 and x 9 becomes 8.
		if (x < ship.x + val)
		{
			result = ship.x + val;
		}
		if (x > ship.x + val2)
		{
			result = ship.x + val2;
		}
		// An x inside the span over an empty part is moved to the nearest non-empty part. Ties go
		// to the lower index, because only a strictly smaller distance replaces the best one. In
		// the example above, x 7 (index 2) becomes 6.
		if (x == result)
		{
			Part partAtWorldX = ship.GetPartAtWorldX(result);
			if (partAtWorldX != null && partAtWorldX.type == PType.empty)
			{
				int num = result - ship.x;
				int val3 = 99;
				int num2 = 0;
				for (int j = 0; j < ship.parts.Count - 1; j++)
				{
					if (ship.parts[j].type != PType.empty && Math.Abs(num - j) < val3)
					{
						num2 = j;
						val3 = Math.Abs(num - j);
					}
				}
				result = ship.x + num2;
			}
		}
		return result;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Every hit uses x, the current column, where AMissileHit finds the missile; for a seeker,
		// AMissileHit then moves the hit to its impact column.
		return missileType switch
		{
			MissileType.normal => new List<CardAction>
			{
				new AMissileHit
				{
					worldX = x,
					outgoingDamage = missileData[missileType].baseDamage,
					targetPlayer = targetPlayer
				}
			}, 
			MissileType.heavy => new List<CardAction>
			{
				new AMissileHit
				{
					worldX = x,
					outgoingDamage = missileData[missileType].baseDamage,
					targetPlayer = targetPlayer
				}
			}, 
			MissileType.corrode => new List<CardAction>
			{
				new AMissileHit
				{
					worldX = x,
					outgoingDamage = missileData[missileType].baseDamage,
					targetPlayer = targetPlayer,
					status = Status.corrode,
					statusAmount = 1
				}
			}, 
			MissileType.seeker => new List<CardAction>
			{
				new AMissileHit
				{
					worldX = x,
					outgoingDamage = missileData[missileType].baseDamage,
					targetPlayer = targetPlayer
				}
			}, 
			MissileType.breacher => new List<CardAction>
			{
				new AMissileHit
				{
					worldX = x,
					outgoingDamage = missileData[missileType].baseDamage,
					targetPlayer = targetPlayer,
					weaken = true
				}
			}, 
			_ => new List<CardAction>
			{
				new AMissileHit
				{
					worldX = x,
					outgoingDamage = missileData[missileType].baseDamage,
					targetPlayer = targetPlayer
				}
			}, 
		};
	}

	public override List<CardAction> GetActionsOnShotWhileInvincible(State s, Combat c, bool wasPlayer, int damage)
	{
		// An invincible missile is not destroyed when shot. It is flipped to face the other way.
		return new List<CardAction>
		{
			new ADroneFlipSingle
			{
				thing = this,
				dialogueSelector = ".flippedMissile"
			}
		};
	}

	private class MissileMetadata
	{
		public string key;

		public Color exhaustColor;

		public Spr icon;

		public int baseDamage;
	}
}
