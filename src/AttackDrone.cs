/// <summary>
/// Midrow drone whose action is one AAttack fired from its own column, dealing 1 damage, or 2 when
/// upgraded. The upgraded flag switches sprite, icon, glossary key and dialogue tag together.
/// targetPlayer both aims the shot and makes IsHostile true.
/// </summary>
public class AttackDrone : StuffBase
{
    /// <summary>
    /// Static name pool returned by PossibleDroneNames and shared by every attack drone, so editing
    /// it changes names for all of them.
    /// </summary>
    public static List<string> droneNames = new() { "jeff", "gary", "isaacjr", "morton", "iggy", "lemmy", "larry", "ludwig", "wendy", "roy", "lumpy", "itchy", "stinky", "cheebo", "king", "scoobert", "chosenone", "namelessone", "numberone" };
    public bool upgraded = false;

    public override bool IsHostile()
    {
        return this.targetPlayer;
    }

    public override void Render(G g, Vec v)
    {
        // The vertical flip follows targetPlayer, so a drone aimed at the player is drawn flipped.
        this.DrawWithHilight(g, ((!this.upgraded) ? Spr.drones_attackDrone : Spr.drones_attackDroneMk2), v + this.GetOffset(g), false, this.targetPlayer);
    }

    private int AttackDamage()
    {
        if (!this.upgraded)
        {
            return 1;
        }

        return 2;
    }

    public override List<CardAction> GetActions(State s, Combat c)
    {
        return new List<CardAction> { new AAttack
        {
            fromDroneX = this.x,
            targetPlayer = this.targetPlayer,
            damage = this.AttackDamage()
        } };
    }

    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new ();
        // Both branches put the live AttackDamage value into the glossary text inside a damage
        // colour tag, for example 2 for an upgraded drone. They also flip the icon when the drone
        // is aimed at the player.
        if (this.upgraded)
        {
            result.Add(new TTGlossary(MKGlossary("attackDroneMk2"), "<c=damage>" + this.AttackDamage().ToString() + "</c>")
            {
                flipIconY = this.targetPlayer
            });
        }
        else
        {
            result.Add(new TTGlossary(MKGlossary("drone"), "<c=damage>" + this.AttackDamage().ToString() + "</c>")
            {
                flipIconY = this.targetPlayer
            });
        }
        if (this.bubbleShield)
        {
            result.Add(new TTGlossary("midrow.bubbleShield"));
        }

        return result;
    }

    public override Spr? GetIcon()
    {
        return (!this.upgraded) ? Spr.icons_attackDrone : Spr.icons_attackDroneMk2;
    }

    public override string? GetDialogueTag()
    {
        if (!this.upgraded)
        {
            return "attackDrone";
        }
        return "attackDroneMk2";
    }

    public override List<string> PossibleDroneNames()
    {
        return droneNames;
    }
}
