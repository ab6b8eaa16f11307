/*
 * Sets the after-combat script and plays the escape of the chosen ship by adding each frame's dt
 * to its escapeTimer. The action ends once that timer passes ESCAPE_DURATION.
 */
namespace CobaltCore;

public class AEscape : CardAction
{
	public const double ESCAPE_DURATION = 1.0;

	public bool targetPlayer;

	public string script;

	/// <summary>
	/// Returning false keeps the escape running to its end even when it is the last event.
	/// </summary>
	public override bool CanSkipTimerIfLastEvent()
	{
		return false;
	}

	public override void Update(G g, State s, Combat c)
	{
		s.storyVars.afterCombat = script;
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (!ship.escapeTimer.HasValue)
		{
			ship.escapeTimer = 0.0;
		}
		ship.escapeTimer = ship.escapeTimer + g.dt;
		if (ship.escapeTimer > ESCAPE_DURATION)
		{
			timer = 0.0;
		}
	}
}
