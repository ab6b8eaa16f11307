/// <summary>
/// Invincible midrow drone whose overrides here cover only its icon, dialogue tag, tooltips and
/// sprite.
/// </summary>
public class IndestructibleDrone : StuffBase
{
    public override bool Invincible()
    {
        return true;
    }

    public override Spr? GetIcon()
    {
        return Spr.icons_indestructibleDrone;
    }

    public override string? GetDialogueTag()
    {
        return "indestructibleDrone";
    }

    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("indestructibleDrone"))
            {
                // The tooltip icon flips with targetPlayer, but Render passes false for both
                // flips, so the drawn sprite is never flipped.
                flipIconY = this.targetPlayer
            }
        };
        if (bubbleShield)
        {
            result.Add(new TTGlossary("midrow.bubbleShield"));
        }

        return result;
    }

    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_indestructibleDrone, v + this.GetOffset(g), false, false);
    }
}
