/*
 * Marks the part at a world column as weak, either permanently or as an override that applies
 * while it is active. With no part there, the action ends with no delay.
 */
namespace CobaltCore;

public class AWeaken : CardAction
{
	public int worldX;

	public bool targetPlayer;

	public bool justTheActiveOverride;

	public override void Begin(G g, State s, Combat c)
	{
		// A hit halves the action's delay.
		timer *= 0.5;
		Part partAtWorldX = (targetPlayer ? s.ship : c.otherShip).GetPartAtWorldX(worldX);
		if (partAtWorldX != null)
		{
			if (justTheActiveOverride)
			{
				partAtWorldX.damageModifierOverrideWhileActive = PDamMod.weak;
			}
			else
			{
				partAtWorldX.damageModifier = PDamMod.weak;
			}
			Audio.Play(Event.Status_PowerDown);
		}
		else
		{
			timer = 0.0;
		}
	}
}
