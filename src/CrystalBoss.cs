/*
 * Builds and drives a boss whose ship has twelve cannon parts; on harder bosses three of the inner
 * ones become empty slots. Each turn it spreads a growing number of one-damage hits at random
 * across the cannons that remain. PickNextIntent decides movement by comparing the player's ship
 * span with its own through GetOverhang. It moves only when the player sticks out past the
 * threshold set in OnCombatStart. Every fifth turn raises moveBoost, the extra distance added to
 * any such move, up to a cap of 12.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[AIMeta(homeZone = typeof(MapFirst))]
public class CrystalBoss : AI
{
	/// <summary>
	/// Counts turns toward the next moveBoost increment and resets to zero on reaching 5.
	/// </summary>
	public int moveCounter;
	public int moveBoost;
	/// <summary>
	/// Starts at 3 and is incremented right after being passed to MoveSet, so the number of hits
	/// handed out in the lambda grows by one per turn.
	/// </summary>
	public int aiCounter = 3;
	public int maxOverhangBeforeCrystalGivesChase = 2;

	public override string Name()
	{
		return "Crystalline Entity";
	}

	public override Song? GetSong(State s)
	{
		return Song.Boss;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// A lower threshold on harder bosses makes the entity follow the player sooner.
		maxOverhangBeforeCrystalGivesChase = s.GetHarderBosses() ? 2 : 3;
		c.bg = new BGCrystalNebula();
	}

	public override Ship BuildShipForSelf(State s)
	{
		var hullBase = s.GetHarderBosses() ? 34 : 30;
		this.character = new Character { type = "crystal" };
		Ship result = new Ship
		{
			x = 4,
			hull = hullBase,
			hullMax = hullBase,
			shieldMaxBase = 0,
			chassisUnder = "chassis_crystal",
			ai = this,
			parts = Enumerable.Range(0, 12).Select(i => new Part
			{
				type = PType.cannon,
				skin = "crystal_" + Mutil.NextRandInt() % 4,
				flip = Mutil.NextRand() < 0.5,
				offset = new Vec(0.0, Mutil.NextRandInt() % 5)
			}).ToList()
		};
		if (s.GetHarderBosses())
		{
			// Only indices 1 to 10 are shuffled, so the first and last parts always stay cannons;
			// three of the shuffled indices become empty.
			foreach (int i in Extensions.Shuffle(new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }).Take(3).ToList())
			{
				result.parts[i] = new Part
				{
					type = PType.empty,
					skin = "empty_crystal_" + (Mutil.NextRandInt() % 5 + 1),
					flip = Mutil.NextRand() < 0.5
				};
			}
		}
		return result;
	}

	public int GetOverhang(State s, Combat c, Ship ownShip)
	{
		// Negative when the player's left edge is left of this ship's; for example, player x 2 and
		// own x 4 give -2.
		var extendInFront = Math.Min(s.ship.x - ownShip.x, 0);
		var extendBehind = Math.Max(s.ship.x + s.ship.parts.Count() - (ownShip.x + ownShip.parts.Count()), 0);

		// An overhang counts only if the player extends past exactly one side; extending past both
		// sides or neither gives 0.
		if (extendInFront < 0 && extendBehind == 0)
		{
			return extendInFront;
		}
		if (extendInFront == 0 && extendBehind > 0)
		{
			return extendBehind;
		}

		return 0;
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		moveCounter++;
		if (moveCounter == 5)
		{
			moveCounter = 0;
			if (moveBoost < 12)
			{
				moveBoost++;
			}
		}
		return MoveSet(
			aiCounter++,
			() =>
			{
				var attackCount = new List<int>();
				var originPointAttack = new List<int>();
				for (int i = 0; i < ownShip.parts.Count; i++)
				{
					if (ownShip.parts[i].type == PType.cannon)
					{
						attackCount.Add(0);
						originPointAttack.Add(i);
					}
				}

				// aiCounter is already one higher here than the value passed to MoveSet; each pass
				// adds one damage to a randomly chosen cannon.
				for (int i = 0; i < aiCounter; i++)
				{
					var rand = new Random();
					attackCount[rand.Next(0, attackCount.Count)] += 1;
				}

				var intentsToPass = new List<Intent>();
				for (int i = 0; i < originPointAttack.Count; i++)
				{
					if(attackCount[i] == 0)
					{
						continue;
					}
					intentsToPass.Add(new IntentAttack
					{
						damage = attackCount[i],
						fromX = originPointAttack[i],
						fast = true
					});
				}

				int dir = 0;
				// Example: threshold 2, moveBoost 3, overhang -3 gives dir = -1 - 3 = -4.
				if (GetOverhang(s, c, ownShip) < maxOverhangBeforeCrystalGivesChase * -1)
				{
					dir = -1;
					dir -= moveBoost;
				}

				if (GetOverhang(s, c, ownShip) > maxOverhangBeforeCrystalGivesChase)
				{ dir = 1;
					dir += moveBoost;
				}
				return new()
				{
					actions = AIHelpers.Move(dir),
					intents = intentsToPass
				};
			}
		);
	}
}
