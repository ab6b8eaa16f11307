/// <summary>
/// Defines a six-part interceptor at x 6 with armored missile bays beside its two cannons. It plays
/// its own combat music while its hull is above zero. With the weird-with-it option on, it may
/// fight under a solar flare. Each turn it passes two decisions to MoveSet, and both aim with
/// offset 2: one attacks, the other fills the player's discard pile with junk cards.
/// </summary>
[AIMeta(homeZone = typeof(MapThree))]
public class MediumFighterZone3 : AI
{
	public int aiCounter = 0;
	
	public override string Name() => "SCR-02 \"SCARAB\" Interceptor";
	
	/// <summary>
	/// The pattern match falls through to null both outside combat and once this ship's hull
	/// reaches 0.
	/// </summary>
	public override MusicState? GetMusicState(State s) => s.route is Combat { otherShip: { hull: > 0 } }
		? new MusicState { scene = Song.Defiance, combat = 0 }
		: null;

	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "gemma" };
		return new()
		{
			x = 6, hull = 20, hullMax = 20, shieldMaxBase = 5,
			ai = this,
			parts = new()
			{
				new() { type = PType.wing, skin = "wing_ancient"},
				new() { type = PType.missiles, skin = "missiles_ancient", damageModifier = PDamMod.armor },
				new() { type = PType.cannon, skin = "cannon_ancient"},
				new() { type = PType.cannon, skin = "cannon_ancient"},
				new() { type = PType.missiles, skin = "missiles_ancient", damageModifier = PDamMod.armor },
				new() { type = PType.wing, skin = "wing_ancient", flip = true }
			}
		};
	}
	
	public override FightModifier? GetModifier(State s, Combat c)
	{
		if(s.GetWeirdWithIt())
		{
			// With weights 0.8 and 0.2, most rolls give no modifier and the rest add a solar
			// flare.
			return s.rngAi.Next().Roll<FightModifier>(
				(0.8, null),
				(0.2, new MSolarFlare())
			);
		}
		return null;
	}

	public override void OnCombatStart(State s, Combat c)
	{
		c.bg = new BGCloudCity();
	}

	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
	{
		return MoveSet(aiCounter++, () => { return new EnemyDecision()
		{
			actions = AIHelpers.MoveToAimAt( s, ownShip, s.ship, 2 ),
			intents = new()
			{
				new IntentAttack { damage = 3, fromX = 2 },
				new IntentAttack { damage = 3, fromX = 3 },
				new IntentStatus { status = Status.tempShield, amount = 1, targetSelf = true, fromX = 1 }
			}
		}; }, () => { return new EnemyDecision()
		{
			actions = AIHelpers.MoveToAimAt( s, ownShip, s.ship, 2 ),
			intents = new()
			{
				new IntentGiveCard { card = new TrashUnplayable(), destination = CardDestination.Discard, fromX = ownShip.GetStatusOrigin() + 1 },
				new IntentGiveCard { card = new TrashUnplayable(), destination = CardDestination.Discard, fromX = ownShip.GetStatusOrigin() + 2 },
				new IntentStatus { status = Status.tempShield, amount = 1, targetSelf = true, fromX = 4 }
			}
		}; });
	}
}
