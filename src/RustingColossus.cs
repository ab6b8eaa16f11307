/// <summary>
/// Defines an elite rust ship that grows stronger by corroding itself. It starts at 52 of 60 hull
/// with no shields and begins combat with 1 corrode, or 2 on harder elites. Each turn it splits its
/// corrode stacks between the left and right gun buffs to set attack damage, and it also queues 1
/// more corrode on itself, so its shots climb over the fight.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class RustingColossus : AI
{
	public int aiCounter = 0;
	/// <summary>
	/// Both buffs are recomputed at the start of every PickNextIntent call and only feed that
	/// turn's damage values.
	/// </summary>
	public int leftGunBuff = 0;
	public int rightGunBuff = 0;
	
	public override string Name() => "Rusting Colossus";
	
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "chunk" };
		return new()
		{
			x = 8, hull = 52, hullMax = 60, shieldMaxBase = 0,
			ai = this,
			chassisUnder = "chassis_rust",
			parts = new()
			{
				new () { type = PType.missiles, skin = "missiles_rust" },
				new () { type = PType.missiles, skin = "missiles_rust" },
				new () { type = PType.empty, skin = "scaffolding" },
				new () { type = PType.cannon, skin = "cannon_rust", damageModifier = PDamMod.armor },
				new () { type = PType.cannon, skin = "cannon_rust" },
				new () { type = PType.cockpit, skin = "cockpit_rust", damageModifier = PDamMod.weak },
				new () { type = PType.cannon, skin = "cannon_rust", damageModifier = PDamMod.armor },
				new () { type = PType.wing, skin = "wing_rust", flip = true }
			}
		};
	}

	public override Song? GetSong(State s) => Song.Elite;
	
	public override void OnCombatStart(State s, Combat c)
	{
		var corrodeAmounts = s.GetHarderElites() ? 2 : 1;
		
		c.bg = new BGVanilla { showPlanets = false, midgroundArt = MidgroundArt.SpaceStation, renderNebula = false};
		c.otherShip.Add(Status.corrode, corrodeAmounts);
	}
	
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		var corrodeStacks = c.otherShip.Get(Status.corrode);
		// Harder elites count one extra virtual stack, on top of the extra starting stack.
		if (s.GetHarderElites())
			corrodeStacks++;
		
		// Integer division hands any odd stack to the right gun. For example, 3 stacks give a left
		// buff of 1 and a right buff of 2, so the left guns hit for 2 and the right gun for 4.
		leftGunBuff = corrodeStacks / 2;
		rightGunBuff = (corrodeStacks + 1) / 2;
		
		return MoveSet(aiCounter++, () => { return new EnemyDecision{ 
			actions = AIHelpers.MoveToAimAt( s, ownShip, s.ship, 4, ignoreCloak: false ),
			intents = new()
			{
				new IntentAttack { damage = 1 + leftGunBuff, fromX = 3 },
				new IntentAttack { damage = 1 + leftGunBuff, fromX = 4 },
				new IntentAttack { damage = 2 + rightGunBuff, fromX = 6 },
				new IntentStatus { fromX = 0, status = Status.corrode, amount = 1, targetSelf = true }
			}
		}; });
	}
}
