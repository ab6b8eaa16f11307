/// <summary>
/// Midrow drone that attacks from its column for a fixed 1 damage toward the side chosen by
/// targetPlayer, and counts as hostile only when aimed at the player.
/// </summary>
public class CrystalDrone : StuffBase
{
    public override bool IsHostile()
    {
        return this.targetPlayer;
    }

    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_crystalDrone, v + this.GetOffset(g), false, this.targetPlayer);
    }

    private int AttackDamage()
    {
        return 1;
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
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("crystalDrone"), 1)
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
        return Spr.icons_crystalDrone;
    }

    public override string? GetDialogueTag()
    {
        return "crystalDrone";
    }
}
