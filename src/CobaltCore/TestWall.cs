/*
 * A test opponent for walled combat. OnCombatStart places walls at columns 5 and 15 and a
 * space-station backdrop without nebula or planets. PickNextIntent hands AI.MoveSet two decision
 * builders, a move-and-shoot turn and a self-buff turn, selected by the aiCounter value.
 */
namespace CobaltCore;

[AIMeta(
    omitFromScreenshots = true
)]
public class TestWall : AI
{
    public int aiCounter;
    
	public override string Name() => "Wall Test";
	
	public override Ship BuildShipForSelf(State s)
	{
		character = new Character { type = "scrap" };
		return new Ship()
		{
			x = 7,
			hull = 8,
			hullMax = 8,
			shieldMaxBase = 4,
			ai = this,
			parts = new()
			{
				new Part { type = PType.wing, skin = "wing_drone" },
				new Part { type = PType.cockpit, skin = "cockpit_drone" },
				new Part { type = PType.cannon, skin = "cannon_drone" },
				new Part { type = PType.missiles },
				new Part { type = PType.wing, skin = "wing_drone", flip = true },
			}
		};
	}
	
	public override void OnCombatStart(State s, Combat c)
	{
		c.leftWall = 5;
		c.rightWall = 15;
		c.bg = new BGVanilla
		{
			midgroundArt = MidgroundArt.SpaceStation,
			renderNebula = false,
			showPlanets = false
		};
	}
	
	/// <summary>
	/// aiCounter is post-incremented, so the first call passes 0 and each later call passes one
	/// more. The builders are lambdas, so ownShip's status origin is read only when one of them
	/// runs.
	/// </summary>
	public override EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip) => AI.MoveSet(
		aiCounter++,
		() => new EnemyDecision
		{
			actions = AIHelpers.MoveToAimAt(s, ownShip, s.ship, 2, 99, aimCannonFirst: true),
			intents = new()
			{
				new IntentAttack { damage = 1, fromX = 2 },
			}
		},
		() => new EnemyDecision
		{
			intents = new()
			{
				new IntentStatus { status = Status.powerdrive, amount = 1, targetSelf = true, fromX = ownShip.GetStatusOrigin() - 2 },
				new IntentStatus { status = Status.shield, amount = 2, targetSelf = true, fromX = ownShip.GetStatusOrigin() }
			}
		}
	);
}
