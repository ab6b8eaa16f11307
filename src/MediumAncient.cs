/// <summary>
/// Models an ancient ship that switches between a seven-part wide form and a five-part narrow form.
/// The intent queues the shift action only when the ship sending it is run by MediumAncient. The
/// action inserts or removes the two scaffolding parts at indices 2 and 4, moves x by one to keep
/// the hull centred, and sets the AI's wideMode flag. PickNextIntent reads wideMode, but only when
/// harder enemies are on: then wide mode can shrink and narrow mode always grows back. Without that
/// setting the ship never changes size.
/// </summary>
public class IntentAncientShiftSize : Intent
{
	public bool becomingLarger;
	
	public override void Apply(State s, Combat c, Ship fromShip)
	{
		if (fromShip.ai is MediumAncient)
			c.Queue(new AAncientShiftsSize { becomingLarger = becomingLarger });
	}

	public override string GetSingleTooltip(State s, Combat c, Ship fromShip)
	{
		return "intent.completeMystery";
	}
}

public class AAncientShiftsSize : CardAction
{
	public bool becomingLarger;

	public override void Begin(G g, State s, Combat c)
	{
		if (becomingLarger)
		{
			// Growing adds two parts but moves x left by only one, so the ship widens by one
			// column on each side.
			c.otherShip.x--;
			c.otherShip.xLerped--;
			Audio.Play(Event.TogglePart);
			
			// These indices refer to the five-part narrow list (wing, cannon, cockpit, cannon,
			// wing). The left pair slides by +1 and the right pair by -1, and the cockpit is left
			// alone.
			c.otherShip.parts[0].xSwoose = 1;
			c.otherShip.parts[1].xSwoose = 1;
			c.otherShip.parts[3].xSwoose = -1;
			c.otherShip.parts[4].xSwoose = -1;
			// Inserting at 2 and then at 4 rebuilds the original layout: wing, cannon, scaffold,
			// cockpit, scaffold, cannon, wing.
			c.otherShip.parts.Insert(2, new Part { type = PType.empty, skin = "scaffolding_ancient"});
			c.otherShip.parts.Insert(4, new Part { type = PType.empty, skin = "scaffolding_ancient"});
			
			if (c.otherShip.ai is MediumAncient mediumAncient)
				mediumAncient.wideMode = true;
		}
		else
		{
			// Removing index 4 before index 2 keeps the second index valid, because deleting 2
			// first would shift the other scaffold down to 3.
			c.otherShip.parts.RemoveAt(4);
			c.otherShip.parts.RemoveAt(2);
			c.otherShip.parts[0].xSwoose = -1;
			c.otherShip.parts[1].xSwoose = -1;
			c.otherShip.parts[3].xSwoose = 1;
			c.otherShip.parts[4].xSwoose = 1;
			c.otherShip.x++;
			c.otherShip.xLerped++;
			Audio.Play(Event.TogglePart);
			
			if (c.otherShip.ai is MediumAncient mediumAncient2)
				mediumAncient2.wideMode = false;
		}
	}
}

[AIMeta(homeZone = typeof(MapThree))]
public class MediumAncient : AI
{
	/// <summary>
	/// Starts true because BuildShipForSelf creates the seven-part wide layout.
	/// </summary>
	public bool wideMode = true;
	/// <summary>
	/// Grows by one each time a narrow-mode decision is built, so later narrow turns hit more
	/// often.
	/// </summary>
	public int multiHit = 2;
	public int aiCounter = 0;

	public override string Name() => "Ion Ranger";

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGPlanetCity();
	}

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "lizard" };
		return new()
		{
			x = 6, hull = 20, hullMax = 20, shieldMaxBase = 3,
			ai = this,
			chassisUnder = "chassis_ion",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_ancient"},
				new() { type = PType.cannon, skin = "cannon_ancient"},
				new() { type = PType.empty, skin = "scaffolding_ancient"},
				new() { type = PType.cockpit, skin = "cockpit_ancient"},
				new() { type = PType.empty, skin = "scaffolding_ancient" },
				new() { type = PType.cannon, skin = "cannon_ancient"},
				new() { type = PType.wing, skin = "wing_ancient", flip = true }
			}
		};
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		if (!s.GetHarderEnemies())
		{
			return MoveSet(aiCounter++, () => { return new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
				intents = new()
				{
					new IntentAttack { damage = aiCounter > 2 ? 5 : 4, fromX = 1 },
					new IntentAttack { damage = aiCounter > 2 ? 5 : 4, fromX = 5 },
					new IntentStatus { amount = 1, fromX = 3, targetSelf = true, status = Status.shield }
				}
			}; }, () => { return new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
				intents = new()
				{
					new IntentAttack { damage = 2, fromX = 1, status = Status.heat },
					new IntentAttack { damage = 2, fromX = 5, status = Status.heat },
					new IntentStatus { amount = 1, fromX = 3, targetSelf = true, status = Status.shield }
				}
			}; });
		}
		
		// Only the second wide-mode decision adds a shrink intent, sent from column 6, the right
		// wing in the wide layout.
		if (wideMode)
		{
			return MoveSet(aiCounter++, () => { return new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
				intents = new()
				{
					new IntentAttack { damage = aiCounter > 2 ? 5 : 4, fromX = 1 },
					new IntentAttack { damage = aiCounter > 2 ? 5 : 4, fromX = 5 },
					new IntentStatus { amount = 1, fromX = 3, targetSelf = true, status = Status.shield }
				}
			}; }, () => { return new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
				intents = new()
				{
					new IntentAttack { damage = 2, fromX = 1, status = Status.heat },
					new IntentAttack { damage = 2, fromX = 5, status = Status.heat },
					new IntentStatus { amount = 1, fromX = 3, targetSelf = true, status = Status.shield },
					new IntentAncientShiftSize { fromX = 6, becomingLarger = false }
				}
			}; });
		}

		// In narrow mode there is one decision, and it always grows the ship back from column 4,
		// the right wing of the five-part layout.
		return MoveSet(aiCounter++, () => { return new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 3),
			intents = new()
			{
				new IntentAttack { damage = 1, fromX = 1, status = Status.heat, multiHit = multiHit },
				new IntentAttack { damage = 1, fromX = 3, status = Status.heat, multiHit = multiHit++ },
				new IntentStatus { amount = 1, fromX = 2, targetSelf = true, status = Status.shield },
				new IntentAncientShiftSize { fromX = 4, becomingLarger = true },
			}
		}; });
	}
}
