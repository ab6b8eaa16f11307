/*
 * Provides the base enemy behaviour and the helpers enemies use to move. AI gives each hook a
 * default that does nothing or returns an empty or null result, so a subclass overrides only the
 * hooks it needs. PickNextIntent returns an EnemyDecision holding the actions to run and the
 * intents to show. AIHelpers reads the target ship's layout and turns it into AMove actions that
 * line one of the moving ship's parts up with a chosen target part.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#nullable enable
namespace CobaltCore;

public class AI
{
    public Character character = new Character
    {
        type = "enemy"
    };

    public virtual bool DontLoc() => false;

    public virtual BG MakeBG()
        => new BGVanilla
        {
            showPlanets = true
        };

    public virtual string Name()
        => "Enemy";

    public virtual string Key()
        => GetType().Name;

    public virtual Ship BuildShipForSelf(State s)
        => new();

    public virtual void OnCombatStart(State s, Combat c)
    {
    }


    public virtual EnemyDecision PickNextIntent(State s, Combat c, Ship ownShip)
        => new();

    public virtual void Update(G g, State s, Combat c, Ship ownShip)
    {
    }

    public virtual void OnHitByAttack(State s, Combat c, int worldX, AAttack attack)
    {
    }


    public virtual Song? GetSong(State s)
        => null;

    public virtual MusicState? GetMusicState(State s)
        => null;

    public virtual FightModifier? GetModifier(State s, Combat c)
        => null;

    public virtual void AfterWasHit(State s, Combat c, Ship selfShip, int part)
    {
    }

    public virtual void DrawUnderPart(G g, Ship ship, int partIdx, Vec v)
    {
    }

    public virtual bool HasCoolerExplosion()
        => false;

    public virtual bool DoWarpInAnimation()
        => true;

    /// <summary>
    /// Key defaults to the runtime class name, so a subclass named Foo looks up enemy.Foo.name.
    /// </summary>
    public virtual string GetLocName()
        => Loc.GetLocString("enemy.{0}.name".FF(Key()));

    /// <summary>
    /// Only the chosen generator is invoked, so the others never build their decisions; GetModulo
    /// picks it by the counter.
    /// </summary>
    protected static EnemyDecision MoveSet(int counter, params Func<EnemyDecision>[] generators)
        => generators.GetModulo(counter)();
    
    /// <summary>
    /// Works like the counter form but takes the index from a single NextInt call on the given
    /// Rand.
    /// </summary>
    protected static EnemyDecision MoveSet(Rand rngSource, params Func<EnemyDecision>[] generators)
        => generators.GetModulo(rngSource.NextInt())();

    public virtual void OnSurvived(State s, Combat c)
    {
    }
}

public class EnemyDecision
{
    public List<CardAction>? actions;
    public List<Intent>? intents;
}

public static class AIHelpers
{
	/// <summary>
	/// Returns a move list for aligning the part of movingShip at local x alignPartLocalX with a
	/// chosen part of targetShip. Returns nothing outside combat, or if the engine is stalled, in
	/// which case one stall stack is used up instead. aimCannonFirst, ignoreCloak and onlyReachable
	/// are accepted from callers but change nothing here.
	/// </summary>
	public static List<CardAction> MoveToAimAt(State s, Ship movingShip, Ship targetShip, int alignPartLocalX, int maxMove = 99, bool movesFast = false, bool? attackWeakPoints = null, bool avoidAsteroids = false, bool avoidMines = true, bool aimCannonFirst = false, bool ignoreCloak = false, bool onlyReachable = false)
	{
		if (s.route is not Combat combat)
			return new();
		if (movingShip.Get(Status.engineStall) > 0)
		{
			Audio.Play(FSPRO.Event.Status_PowerDown);
			movingShip.Add(Status.engineStall, -1);
			movingShip.shake++;
			return new();
		}

		// Pairs each target part with its local index and whatever stuff sits at its world column,
		// found by adding the ship's x; empty parts are dropped.
		List<(Part part, int x, StuffBase? drone)> pairs = targetShip.parts
			.Select((part, x) => (
				part,
				x,
				drone: combat.stuff.TryGetValue(x + targetShip.x, out var thing) ? thing : null
			))
			.Where(pair => pair.part.type != PType.empty)
			.ToList();

		// Drops parts behind a shield drone not aimed at the player or an attack drone aimed at
		// the player, and parts behind asteroids or mines when those are avoided; if nothing is
		// left, the full list is kept.
		var attackableParts = (from pair in pairs
							  where pair.drone == null
								|| !((pair.drone is ShieldDrone && !pair.drone.targetPlayer)
									|| (pair.drone is AttackDrone && pair.drone.targetPlayer)
									|| (pair.drone is Asteroid && avoidAsteroids)
									|| (pair.drone is SpaceMine && avoidMines))
							  select pair).ToList();
		if (attackableParts.Count > 0)
		{
			pairs = attackableParts;
		}

		// true keeps only weak or brittle parts, false keeps only the others, and null leaves the
		// list alone; either filter keeps the previous list if it would empty it.
		if (attackWeakPoints == true)
		{
			var weakOnly = (from pair in pairs 
						where (pair.part.GetDamageModifier() == PDamMod.weak || pair.part.GetDamageModifier() == PDamMod.brittle) 
						select pair).ToList();
			if (weakOnly.Count > 0)
			{
				pairs = weakOnly;
			}
		}
		else if (attackWeakPoints == false)
		{
			var notWeakOnly = (from pair in pairs
							where (pair.part.GetDamageModifier() != PDamMod.weak && pair.part.GetDamageModifier() != PDamMod.brittle)
								select pair).ToList();
			if (notWeakOnly.Count > 0)
			{
				pairs = notWeakOnly;
			}
		}

		var target = pairs.Random(s.rngAi);

		// This is the signed gap in world columns. Example: target ship x 3 with part 2, and
		// moving ship x 1 with alignPartLocalX 1, gives 5 - 2 = 3; maxMove 2 then clamps it to 2.
		int movementDirection = targetShip.x + target.x - (movingShip.x + alignPartLocalX);

		if (Math.Abs(movementDirection) > maxMove)
			movementDirection = maxMove * Math.Sign(movementDirection);

		// Fast movers get one AMove for the whole distance; otherwise Move splits it into
		// single-column steps.
		if (movesFast)
			return
			[
				new AMove
				{
					dir = movementDirection,
					targetPlayer = false,
				}
			];
		return Move(movementDirection);
	}

	/// <summary>
	/// Returns abs(dir) moves of one column each in dir's direction, so -3 gives three moves of -1
	/// and 0 gives an empty list.
	/// </summary>
	public static List<CardAction> Move(int dir)
		=> (from _ in Enumerable.Range(0, Math.Abs(dir))
			select (CardAction)new AMove
			{
				dir = Math.Sign(dir),
				targetPlayer = false,
			}).ToList();
}
