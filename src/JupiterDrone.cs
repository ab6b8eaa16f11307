/// <summary>
/// Midrow drone shown under the cannon drone's glossary key, icon and dialogue tag. targetPlayer
/// marks it hostile and flips both its sprite and its tooltip icon vertically.
/// </summary>
public class JupiterDrone : StuffBase
{
    /// <summary>
    /// Static name pool returned by PossibleDroneNames and shared by all instances, so editing it
    /// changes names for every such drone.
    /// </summary>
    public static List<string> droneNames = new() { "io", "ganymede", "callisto", "europa", "jupejr", "isaacjr" };

    public override bool IsHostile()
    {
        return this.targetPlayer;
    }

    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_jupiterDrone, v + this.GetOffset(g), false, this.targetPlayer);
    }

    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("cannonDrone"))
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
        return Spr.icons_cannonDrone;
    }

    public override string? GetDialogueTag()
    {
        return "cannonDrone";
    }

    public override List<string> PossibleDroneNames()
    {
        return droneNames;
    }
}
