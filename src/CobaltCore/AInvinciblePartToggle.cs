/*
 * Sets the invincible flag on the chosen ship's part at worldX, with a matching sound. When no
 * part is there, the action ends at once.
 */
namespace CobaltCore;


public class AInvinciblePartToggle : CardAction
{
	public int worldX;

	public bool targetPlayer;

	public bool invincible = true;

	public override void Begin(G g, State s, Combat c)
	{
		timer *= 0.5;
		Part partAtWorldX = (targetPlayer ? s.ship : c.otherShip).GetPartAtWorldX(worldX);
		if (partAtWorldX != null)
		{
			partAtWorldX.invincible = invincible;
			Audio.Play(invincible ? FSPRO.Event.Status_PowerUp : FSPRO.Event.Status_PowerDown);
		}
		else
		{
			timer = 0.0;
		}
	}
}
