/// <summary>
/// Armors the part at worldX on the player's or the opponent's ship. justTheActiveOverride chooses
/// between the override used while the part is active and its base modifier. With no part at that x
/// the action takes no time; otherwise it takes half its timer.
/// </summary>
public class AArmor : CardAction
{
	public int worldX;
	public bool targetPlayer;
	public bool justTheActiveOverride;

	public override void Begin(G g, State s, Combat c)
	{
		this.timer *= 0.5;
		Part? partAtWorldX = (targetPlayer ? s.ship : c.otherShip).GetPartAtWorldX(worldX);
		if (partAtWorldX != null)
		{
            if (this.justTheActiveOverride)
            {
			    partAtWorldX.damageModifierOverrideWhileActive = PDamMod.armor;
            }
            else
            {
                partAtWorldX.damageModifier = PDamMod.armor;
            }
			Audio.Play(FSPRO.Event.Status_PowerUp);
		}
		else
		{
			this.timer = 0.0;
		}
	}
}
