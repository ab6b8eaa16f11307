/*
 * Shows script as a dialogue over combat through routeOverride when a dialogue route is built;
 * otherwise the action just ends.
 */
namespace CobaltCore;

public class AMidCombatDialogue : CardAction
{
	public string script;

	public override void Begin(G g, State s, Combat c)
	{
		timer = 0.0;
		Route route = Dialogue.MakeDialogueRouteOrSkip(g.state, script, OnDone.map);
		if (route is Dialogue)
		{
			c.routeOverride = route;
		}
	}
}
