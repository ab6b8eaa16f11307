/// <summary>
/// Defines a missile ship at x 8 that tries to escape once it is nearly destroyed. Its parts
/// include three empty scaffolds and a weak, stunnable missile bay at index 7. Both decision
/// branches call MoveSet with the AI random source rather than a counter, and each branch offers
/// only one decision. With the weird-with-it option on, it may bring solar wind pushing in either
/// of two strengths.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class MissileCowardZ3 : AI
{
	public override string Name() => "DX-5 \"Missiler\"";
	
	public override MusicState? GetMusicState(State s) => s.route is Combat { otherShip: { hull: > 0 } }
		? new MusicState { scene = Song.Defiance, combat = 0 }
		: null;

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "batboy" };
		return new()
		{
			x = 8, hull = 16, hullMax = 16, shieldMaxBase = 6,
			ai = this,
			chassisUnder = "chassis_coward",
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_cicada3" },
				new() { type = PType.missiles, skin = "cannon_cicada" },
				new() { type = PType.cockpit, skin = "cockpit_lawless" },
				new() { type = PType.missiles, skin = "cannon_rust" },
				new() { type = PType.empty, skin = "scaffolding_x" },
				new() { type = PType.empty, skin = "scaffolding_x" },
				new() { type = PType.empty, skin = "scaffolding_x" },
				new() { type = PType.missiles, skin = "missiles_stag", damageModifier = PDamMod.weak, stunnable = true },
				new() { type = PType.wing, skin = "wing_stag", flip = true }
			}
		};
	}
	
	public override FightModifier? GetModifier(State s, Combat c)
	{
		if(s.GetWeirdWithIt())
		{
			// The weights are 0.3 for no modifier, 0.3 for wind of -1 and 0.4 for wind of -2.
			return s.rngAi.Next().Roll<FightModifier>(
				(0.3, null),
				(0.3, new MSolarWind { dir = -1 }),
				(0.4, new MSolarWind { dir = -2 })
			);
		}
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGVanilla{ showPlanets = false, midgroundArt = MidgroundArt.ScrapField };
	}
	
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		// otherShip is this AI's own ship here, so below 4 hull it aims directly with offset 0,
		// fires two 3-damage shots and shows escape intents from columns 7 and 8.
		if (c.otherShip.hull < 4)
			return MoveSet(s.rngAi, () => { return new EnemyDecision
			{
				actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 0),
				intents = new()
				{
					new IntentAttack { fromX = 1, damage = 3 },
					new IntentAttack { fromX = 3, damage = 3 },
					new IntentEscape { fromX = 7, dialogueTag = "batboyIsACoward" },
					new IntentEscape { fromX = 8, dialogueTag = "batboyIsACoward" }
				}
			}; });
		
		// In the normal branch a seeker missile launches from column 7, the weak stunnable bay, so
		// disabling that part interferes with it.
		return MoveSet(s.rngAi, () => { return new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2),
			intents = new()
			{
				new IntentAttack { fromX = 1, damage = 2 },
				new IntentGiveCard { card = new TrashFumes(), destination = CardDestination.Discard, fromX = 2 },
				new IntentAttack { fromX = 3, damage = 1 },
				
				new IntentMissile { fromX = 7, missileType = MissileType.seeker },
			}
		}; });
	}
}
