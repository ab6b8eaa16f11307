/*
 * Cancels an enemy part's queued intent at a world column. The intent is cleared only if it was
 * issued from that same part's local index; otherwise the action finishes with no delay.
 */
namespace CobaltCore;

public class AStunPart : CardAction
{
	public int worldX;

	public override void Begin(G g, State s, Combat c)
	{
		int num = worldX - c.otherShip.x;
		Part partAtWorldX = c.otherShip.GetPartAtWorldX(worldX);
		if (partAtWorldX?.intent != null && partAtWorldX.intent.fromX == num)
		{
			Audio.Play(Event.Status_Stun);
			partAtWorldX.intent = null;
			if (partAtWorldX.skin == "octoMouthCharging")
			{
				partAtWorldX.skin = "octoMouthChargingOff";
			}
		}
		else
		{
			timer = 0.0;
		}
	}
}
