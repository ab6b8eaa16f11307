/// <summary>
/// Defines a light fighter at x 7 with five parts: two wings, two cannons and a cockpit. It starts
/// combat carrying initialPowerdrive stacks of powerdrive, which is 1 by default. Each turn it
/// offers two decisions through MoveSet, and both move it to aim with offset 2 and fire 1-damage
/// shots from columns 1 and 3.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class LightFighterZone3 : AI
{
	/// <summary>
	/// Public so it can be set per instance before combat; OnCombatStart applies it once to this
	/// AI's own ship.
	/// </summary>
	public int initialPowerdrive = 1;
	public int aiCounter = 0;
	
	public override string Name() => "CCD-62 \"CICADA\" Drone Mk3";
	
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "wasp" };
		return new()
		{
			x = 7, hull = 20, hullMax = 20, shieldMaxBase = 5,
			ai = this,
			chassisUnder = "chassis_cicada3",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_cicada3"},
				new() { type = PType.cannon, skin = "cannon_cicada3"},
				new() { type = PType.cockpit, skin = "cockpit_cicada3"},
				new() { type = PType.cannon, skin = "cannon_cicada3"},
				new() { type = PType.wing, skin = "wing_cicada3", flip = true}
			}
		};
	}
	
	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla { showPlanets = false, midgroundArt = MidgroundArt.JaggedRocks  };
		c.otherShip.Add(Status.powerdrive, initialPowerdrive);
	}
	
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// The first decision gives itself 3 temporary shield from column 0. The second adds 1 more
		// powerdrive from column 4 instead, which stacks on the starting amount.
		return MoveSet(aiCounter++, () => { return new EnemyDecision(){ 
			actions = AIHelpers.MoveToAimAt( s, ownShip, s.ship, 2 ),
			intents = new(){
				new IntentStatus() { status = Status.tempShield, amount = 3, targetSelf = true, fromX = 0 },
				new IntentAttack { damage = 1, fromX = 1 },
				new IntentAttack { damage = 1, fromX = 3 }
			}
		}; }, () => { return new EnemyDecision(){ 
			actions = AIHelpers.MoveToAimAt( s, ownShip, s.ship, 2 ),
			intents = new(){
				new IntentStatus() { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = 4 },
				new IntentAttack { damage = 1, fromX = 1 },
				new IntentAttack { damage = 1, fromX = 3 }
			}
		}; });
	}
}
