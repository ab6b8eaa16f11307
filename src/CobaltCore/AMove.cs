/*
 * Moves a ship sideways by dir columns. Hermes adds extra distance, and a random move picks its
 * direction. An anchor card in hand, lockdown or engine stall can cancel the move. A move that
 * goes ahead first fires strafe, then clamps the ship between the combat walls, deals wall damage
 * to the part that hit a wall, and records whether the two ships overlap. GetTooltips and GetIcon
 * work out the hermes-adjusted distance from the player ship's hermes, whichever ship is the
 * target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FSPRO;

namespace CobaltCore;

public class AMove : CardAction
{
	public int dir;
	public bool targetPlayer;
	public bool isRandom;
	public bool ignoreHermes;
	public bool isTeleport;
	public bool ignoreFlipped;
	public bool fromEvade;
	public bool preferRightWhenZero = false;

	/// <summary>
	/// Only player moves can be forced left; one artifact returning true from
	/// OverrideRandomMoveLeft is enough.
	/// </summary>
	private bool RandomMeansLeft(State s) => targetPlayer && s.EnumerateAllArtifacts().Any((Artifact a) => a.OverrideRandomMoveLeft(s) is true);
	
	public override void Begin(G g, State s, Combat c)
	{
		// In debug builds, holding shift skips hermes and all three blocking checks below.
		var dodge = FeatureFlags.Debug && Input.shift;
		Ship ship = targetPlayer ? s.ship : c.otherShip;
		// Hermes pushes the move further in its own direction: dir 2 with hermes 1 becomes 3, and
		// dir -2 becomes -3. A zero dir goes left by the hermes amount unless preferRightWhenZero
		// is set.
		if (!dodge && ship.Get(Status.hermes) > 0 && !ignoreHermes)
		{
			if (dir == 0 && preferRightWhenZero)
				dir += ship.Get(Status.hermes);
			else
				dir += dir > 0 ? ship.Get(Status.hermes) : (ship.Get(Status.hermes) * -1);
		}
		// A move of zero takes no time and changes nothing.
		if (dir == 0)
		{
			timer = 0.0;
			return;
		}
		timer *= 0.5;
		if (isRandom)
		{
			// A forced-left move also gets one extra step: dir 2 becomes -2, then -3.
			if (RandomMeansLeft(s)) 
			{
				dir = Math.Abs(dir);
				dir *= -1;
				dir--;
			}
			else if (s.rngActions.Next() < 0.5)
				dir *= -1;
		}
		// The blocks are checked in order, and only the first one that applies runs. Only engine
		// stall is used up, one stack for each blocked move.
		if (!dodge && ship == s.ship && c.hand.OfType<TrashAnchor>().Any())
		{
			Audio.Play(Event.Status_PowerDown);
			ship.shake++;
		}
		else if (!dodge && ship.Get(Status.lockdown) > 0)
		{
			Audio.Play(Event.Status_PowerDown);
			ship.shake++;
		}
		else if (!dodge && ship.Get(Status.engineStall) > 0)
		{
			Audio.Play(Event.Status_PowerDown);
			ship.shake++;
			ship.Add(Status.engineStall, -1);
		}
		else
		{
			// Strafe fires at the other ship before moving, with damage scaled from the strafe
			// stack and the moving ship's own damage modifiers.
			if (ship.Get(Status.strafe) > 0)
				c.QueueImmediate(new AAttack
				{
					damage = Card.GetActualDamage(s, ship.Get(Status.strafe), !targetPlayer),
					targetPlayer = !targetPlayer,
					fast = true,
					storyFromStrafe = true
				});
			
			if (isTeleport)
				for (int i = 0; i < ship.parts.Count * 5; i++)
					PFX.combatAdd.Add(new Particle
					{
						pos = ship.GetWorldPos(g.state, c) + new Vec(Mutil.NextRand() * ship.parts.Count * 16, (ship.isPlayerShip ? 1 : -1) * (-10.0 + Mutil.NextRand() * 20.0)),
						vel = Mutil.RandVel() * 30 + new Vec(dir*20,0),
						color = new Color(1.0, 0.3, 1.0).gain(0.5),
						size = 1 + Mutil.NextRand(),
						dragCoef = 4 + Mutil.NextRand(),
						lifetime = 0.2 + Mutil.NextRand()*1
					});
			// The ship moves first and is then pulled back inside the walls. pos is the allowed
			// column for the leftmost part: with rightWall 10 and 3 parts, x can be at most 7.
			ship.x += dir;
			int pos = ship.x;
			if (c.leftWall.HasValue)
				pos = Math.Max(c.leftWall.Value, pos);
			if (c.rightWall.HasValue)
				pos = Math.Min(c.rightWall.Value - ship.parts.Count, pos);
			// wallHitX records the world column of the part that struck the wall, and num its
			// side: -1 for the left wall, 1 for the right.
			int? wallHitX = null;
			int num = 0;
			if (ship.x < pos)
			{
				// xLerped starts a quarter column past the clamped x, on the side of the wall.
				ship.xLerped = pos - 0.25;
				ship.x = pos;
				num = -1;
				wallHitX = ship.x;
			}
			if (ship.x > pos)
			{
				ship.xLerped = pos + 0.25;
				ship.x = pos;
				num = 1;
				// On the right side the part that hit the wall is the rightmost one, at x plus the
				// part count minus 1.
				wallHitX = ship.x + ship.parts.Count - 1;
			}
			int? wallDamage = c.wallDamage;
			bool flag = wallDamage.HasValue;
			// Damage applies only when the combat has a positive wallDamage and the ship was
			// actually clamped.
			if (flag && wallHitX.HasValue)
			{
				int valueOrDefault = wallHitX.GetValueOrDefault();
				int w = wallDamage.GetValueOrDefault();
				if (flag && w > 0)
				{
					DamageDone damageDone = ship.NormalDamage(s, c, w, valueOrDefault, piercing: false);
					FMOD.GUID sound = Event.Hits_HitHurt;
					// Later checks win, so a hull hit outranks a shield pop, and a shield pop
					// outranks a shield hit.
					if (damageDone.hitShield)
						sound = Event.Hits_ShieldHit;
					if (damageDone.poppedShield)
						sound = Event.Hits_ShieldPop;
					if (damageDone.hitHull)
						sound = Event.Hits_HitHurt;
					Audio.Play(sound);
					// The burst is offset 8 units toward the wall and faces away from it. The
					// shield variant is used only when shields took the hit and no hull damage was
					// dealt.
					ParticleBursts.WallImpact(g, FxPositions.WallImpact(valueOrDefault, targetPlayer) + new Vec(num * 8, 0.0), (damageDone.hitShield || damageDone.poppedShield) && damageDone.hullAmt == 0, -num);
				}
			}
			// A teleport snaps the displayed position straight to x.
			if (isTeleport)
				ship.xLerped = ship.x;
			Audio.Play(Event.Move);
			// The ships count as apart when one lies wholly to one side of the other: player x 0
			// with 3 parts and enemy x 3 gives 0 + 3 <= 3, which is true.
			if (s.ship.x >= c.otherShip!.x + c.otherShip.parts.Count || s.ship.x + s.ship.parts.Count <= c.otherShip.x)
				s.storyVars.shipsDontOverlapAtAll = true;
			else
				s.storyVars.shipsDontOverlapAtAll = false;
		}
	}
	
	public override List<Tooltip> GetTooltips(State s)
	{
		// A zero result picks the moveZero entry, and the tooltips show only the size of the move,
		// not its sign.
		int num = ignoreHermes ? dir : (dir + ((dir > 0) ? s.ship.Get(Status.hermes) : (s.ship.Get(Status.hermes) * -1)));
		int num2 = Math.Abs(num);
		if (isRandom)
		{
			return [new TTGlossary("action.moveRandom", num2)];
		}
		return [(num == 0) ? new TTGlossary("action.moveZero", num2) : ((num > 0) ? new TTGlossary("action.moveRight", num2) : new TTGlossary("action.moveLeft", num2))];
	}

	public override Icon? GetIcon(State s)
	{
		// Random moves use the player's left or right random sprites whichever ship is the target.
		var raw = ignoreHermes ? dir : (dir + ((dir > 0) ? s.ship.Get(Status.hermes) : (s.ship.Get(Status.hermes) * -1)));
		if (!targetPlayer)
			return new Icon(isRandom
				? RandomMeansLeft(s)
					? Spr.icons_random_player_left
					: Spr.icons_random_player_right
				: (raw == 0 && preferRightWhenZero) ? Spr.icons_move_enemy_right : (raw > 0 ? Spr.icons_move_enemy_right : Spr.icons_move_enemy_left), Math.Abs(raw), Colors.textMain);
		return new Icon(isRandom
			? RandomMeansLeft(s)
				? Spr.icons_random_player_left
				: Spr.icons_random_player_right
			: (raw == 0 && preferRightWhenZero) ? Spr.icons_move_player_right : (raw > 0 ? Spr.icons_move_player_right : Spr.icons_move_player_left), Math.Abs(raw), Colors.textMain);
	}
}
