/// <summary>
/// Midrow drone whose action is a zero-damage beam from its column with givesEnergy 1, aimed by
/// targetPlayer. Unlike the attacking drones, it reports itself friendly rather than hostile
/// exactly when aimed at the player.
/// </summary>
public class EnergyDrone : StuffBase
{
    /// <summary>
    /// Static name pool returned by PossibleDroneNames and shared by every energy drone.
    /// </summary>
    public static List<string> droneNames = new() { "sparky", "juice", "battery", "isaacjr" };
    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_energyDrone, v + this.GetOffset(g), false, this.targetPlayer);
    }

    public override bool IsFriendly()
    {
        return this.targetPlayer;
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return new List<CardAction> { new AAttack
        {
            // Damage is fixed at 0, so the beam's only stated effect is givesEnergy 1, and the
            // tooltip carries no damage number to match.
            isBeam = true,
            fromDroneX = this.x,
            targetPlayer = this.targetPlayer,
            damage = 0,
            givesEnergy = 1
        } };
    }

    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("energyDrone"))
            {
                flipIconY = this.targetPlayer
            }
        };
        if (this.bubbleShield)
        {
            result.Add(new TTGlossary("midrow.bubbleShield"));
        }

        return result;
    }

    public override Spr? GetIcon()
    {
        return Spr.icons_energyDrone;
    }

    public override string? GetDialogueTag()
    {
        return "energyDrone";
    }

    public override List<string> PossibleDroneNames()
    {
        return droneNames;
    }
}
