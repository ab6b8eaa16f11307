/// <summary>
/// Sets up a conveyor-belt enemy that starts at x 4 with twelve parts: three missile bays at each
/// end, and four cannons with two weak special parts in the middle. The fight runs under a conveyor
/// modifier walled at columns 4 and 16, and three indestructible drones already sit in its path at
/// the start. Each turn the intents follow a three-step cycle keyed on aiCounter modulo 3, which
/// changes the spawned object, the attack columns and the column the misfire card comes from.
/// </summary>
[AIMeta(homeZone = typeof(MapLawless))]
public class GrandGadabanFight : AI
{
	public int aiCounter;

	public override string Name() => "Grand Gadaban";

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "scrap" };
		return new()
		{
			x = 4, hull = 15, hullMax = 15, shieldMaxBase = 15,
			ai = this,
			chassisUnder = "chassis_conveyor",
			parts = new()
			{
				new() { type = PType.missiles, skin = "missiles_conveyor"},
				new() { type = PType.missiles, skin = "missiles_conveyor"},
				new() { type = PType.missiles, skin = "missiles_conveyor"},
				new() { type = PType.cannon, skin = "cannon_conveyor"},
				new() { type = PType.special, skin = "cockpit_conveyor", damageModifier = PDamMod.weak},
				new() { type = PType.cannon, skin = "cannon_conveyor"},
				new() { type = PType.cannon, skin = "cannon_conveyor"},
				new() { type = PType.special, skin = "cockpit_conveyor", damageModifier = PDamMod.weak},
				new() { type = PType.cannon, skin = "cannon_conveyor"},
				new() { type = PType.missiles, skin = "missiles_conveyor"},
				new() { type = PType.missiles, skin = "missiles_conveyor"},
				new() { type = PType.missiles, skin = "missiles_conveyor"}
			}
		};
	}

	public override FightModifier? GetModifier(State s, Combat c)
	{
		return new MConveyor()
			{
				locationOfLeftWall = 4,
				locationOfRightWall = 16,
				sharp = 2,
				dir = 2
			};
	}

	public override void OnCombatStart(State s, Combat c)
	{
		// Each drone is keyed by the same column as its x field, so the dictionary key and the
		// object's position agree.
		c.stuff.Add(5, new IndestructibleDrone { x = 5 });
		c.stuff.Add(8, new IndestructibleDrone { x = 8 }); 
		c.stuff.Add(11, new IndestructibleDrone { x = 11 });
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		List<Intent> intents = new();
		// Trace of the cycle: remainder 0 spawns a drone from 0, fires a missile from 2 and
		// attacks from 3; remainder 1 spawns a mine from 1 and attacks from 3 and 5; remainder 2
		// spawns a drone from 1 and attacks from 5.
		if (aiCounter % 3 is 0)
			intents.Add(new IntentSpawn { fromX = 0, thing = new IndestructibleDrone() });
		if (aiCounter % 3 is 0)
			intents.Add(new IntentMissile { missileType = MissileType.normal, fromX = 2 });
		if (aiCounter % 3 is 1)
			intents.Add(new IntentSpawn { fromX = 1, thing = new SpaceMine() });
		if (aiCounter % 3 is 2)
			intents.Add(new IntentSpawn { fromX = 1, thing = new IndestructibleDrone() });
		if (aiCounter % 3 != 2)
			intents.Add(new IntentAttack { damage = 3, fromX = 3 });
		if (aiCounter % 3 != 0)
			intents.Add(new IntentAttack { damage = 3, fromX = 5 });
		
		intents.Add(new IntentAttack { damage = 3, fromX = 6 });
		intents.Add(new IntentAttack { damage = 3, fromX = 8 });
		// The card's source column walks across with the cycle: 9, 10 and then 11.
		intents.Add(new IntentGiveCard { card = new EngineMisfireCard(), destination = CardDestination.Discard, fromX = 9 + (aiCounter % 3) });
		
		// The intent list was built from aiCounter before this increment, so the single decision
		// reflects the value this call started with.
		return MoveSet(aiCounter++, () => { return new EnemyDecision() { intents = intents }; });
	}
}
