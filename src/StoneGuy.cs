/// <summary>
/// Runs a dormant elite that starts buried under a sand overlay and wakes either when first hit or
/// on its third turn. hasBeenWokenUp makes sure the wake process is queued once. The process raises
/// max hull by 15, heals 15, and then runs the wake action. That action sets isWalking, clears the
/// sand overlay, reverses the background and writes attack intents straight onto parts 2 to 5.
/// Until isWalking is set, PickNextIntent returns an empty decision. On turn 2 of sleep it snores
/// and heals 3. While walking, the two cockpit parts draw animated stone feet.
/// </summary>
public class AStoneGuyDoTheWholeProcess : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		// Max hull is raised before healing so the heal has room. Starting at 7 of 10 hull gives 7
		// of 25 and then 22 of 25; a harder elite starting at 10 ends at 25 of 25.
		c.Queue(new AHullMax { targetPlayer = false, amount = 15 });
		c.Queue(new AHeal { targetPlayer = false, healAmount = 15 });
		c.Queue(new AStoneGuyWakesUp { dialogueSelector = ".stoneReverse" });
	}
}

public class AStoneGuyWakesUp : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is StoneGuy stoneGuy)
		{
			stoneGuy.isWalking = true;
			stoneGuy.standUpParticleCount += 30;
			c.otherShip.chassisOver = null;
			s.shake++;
			if (c.bg is BGStoneGuy bg)
				bg.direction = -1;

			// A counter of 3 means the timed wake on turn 3. The wake action is only queued, so
			// isWalking was still false that turn and PickNextIntent returned nothing; this branch
			// supplies the walking set, powerdrive included.
			if (stoneGuy.wakeUpCounter == 3)
			{
				c.otherShip.parts[2].intent = new IntentStatus{ fromX = 6, status = Status.powerdrive, amount = 1, targetSelf = true };
				c.otherShip.parts[3].intent = new IntentAttack{ fromX = 3, damage = 1 };
				c.otherShip.parts[4].intent = new IntentAttack{ fromX = 4, damage = 4 };
				c.otherShip.parts[5].intent = new IntentAttack{ fromX = 5, damage = 1 };
			}
			else
			{
				c.otherShip.parts[3].intent = new IntentAttack{ fromX = 3, damage = 1 };
				// For an earlier wake from a hit, the centre shot scales with the turns slept.
				// Waking after the first turn (counter 1) gives 2 damage.
				c.otherShip.parts[4].intent = new IntentAttack{ fromX = 4, damage = stoneGuy.wakeUpCounter + 1 };
				c.otherShip.parts[5].intent = new IntentAttack{ fromX = 5, damage = 1 };
			}
		}
	}
}

public class AStoneGuySnore : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		if (c.otherShip.ai is StoneGuy stoneGuy)
		{
			stoneGuy.standUpParticleCount += 15;
			s.shake += 0.3;
		}
	}
}

[AIMeta(homeZone = typeof(MapThree))]
public class StoneGuy : AI
{
	public int standUpParticleCount;
	/// <summary>
	/// Counts calls to PickNextIntent, including the sleeping turns; turn 2 triggers the snore and
	/// turn 3 the forced wake.
	/// </summary>
	public int wakeUpCounter;
	public bool hasBeenWokenUp;
	public bool isWalking;
	public int aiCounter;
	
	public override string Name() => "Buried(?) Relic";
	
	public override Ship BuildShipForSelf(State s)
	{
		// Hull starts below the fixed max of 10 unless harder elites are on.
		var hullAmount = s.GetHarderElites() ? 10 : 7;
		character = new Character { type = "stone" };
		return new()
		{
			x = 6, hull = hullAmount, hullMax = 10, shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_stone",
			chassisOver = "chassis_sand_covered",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_stone" },
				new() { type = PType.missiles, skin = "missiles_stone" },
				new() { type = PType.cockpit, skin = "cockpit_stone" },
				new() { type = PType.cannon, skin = "cannon_stone" },
				new() { type = PType.cannon, skin = "cannon_stone", flip = true },
				new() { type = PType.cannon, skin = "cannon_stone" },
				new() { type = PType.cockpit, skin = "cockpit_stone", flip = true },
				new() { type = PType.cannon, skin = "cannon_stone", flip = true },
				new() { type = PType.wing, skin = "wing_stone", flip = true }
			},
		};
	}
	
	public override bool DoWarpInAnimation() => false;
	
	public override FightModifier? GetModifier(State s, Combat c)
	{
		return new MStoneGuyWalls();
	}
	
	public override void AfterWasHit(State s, Combat c, Ship selfShip, int part)
	{
		if (!hasBeenWokenUp)
		{
			hasBeenWokenUp = true;
			c.Queue(new AStoneGuyDoTheWholeProcess());
		}
	}
	
	public override Song? GetSong(State s) => Song.Elite;

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		wakeUpCounter++;
		// The heal jumps ahead of the queue while the snore waits its turn behind queued actions.
		if (wakeUpCounter == 2 && !hasBeenWokenUp)
		{
			c.Queue(new AStoneGuySnore { dialogueSelector = ".stoneNervous" });
			c.QueueImmediate(new AHeal { targetPlayer = false, healAmount = 3 });
		}

		// This uses QueueImmediate, whereas a wake from a hit in AfterWasHit uses Queue.
		if (wakeUpCounter == 3 && !hasBeenWokenUp)
		{
			hasBeenWokenUp = true;
			c.QueueImmediate(new AStoneGuyDoTheWholeProcess());
		}

		if (!isWalking)
			return new EnemyDecision(); 
		
		return MoveSet(aiCounter++, () => { return new EnemyDecision()
		{
			actions = AIHelpers.MoveToAimAt( s, ownShip, s.ship, 4, ignoreCloak: false ),
			intents = new()
			{
				new IntentAttack { damage = 1, fromX = 3 },
				new IntentAttack { damage = 4, fromX = 4 },
				new IntentAttack { damage = 1, fromX = 5 },
				new IntentStatus { fromX = 6, status = Status.powerdrive, amount = 1, targetSelf = true }
			}
		}; });
	}

	private double pendingStepParticles;
	public override void DrawUnderPart(G g, Ship ship, int partIdx, Vec v)
	{
		var part = ship.parts[partIdx];
		var stepping = 0d;
		// Only the two cockpits, at indices 2 and 6, get feet. The second is offset by 0.5 in time
		// so the feet step out of phase.
		if (isWalking && (partIdx == 2 || partIdx == 6))
		{
			var delay = (partIdx == 2 ? 0d : 0.5d);
			
			stepping = -22 + Mutil.PingPong((g.state.time + delay) * 48, 48.0 / 2.0);
			// While a foot is near the top of its swing, step particles build up at 100 per second
			// of frame time.
			if (stepping > -2)
			{
				pendingStepParticles += g.dt * 100;
			}
			
			// The pulse pushes the foot 6 units down for a player ship or up for an enemy, and
			// enemy feet are drawn flipped vertically.
			Draw.Sprite(Spr.parts_foot_stone, (int)v.x - 1, (int)(v.y - 1 + ((ship.isPlayerShip ? 6 : -6) * part.pulse) + stepping), part.flip, !ship.isPlayerShip);
		}
	}
}
