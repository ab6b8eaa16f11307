/// <summary>
/// Midrow asteroid that wiggles at unit amount and rate and adds a bubble-shield entry to its
/// tooltips only while shielded. When destroyed it calls OnAsteroidIsDestroyed on every artifact
/// and returns no actions of its own.
/// </summary>
public class Asteroid : StuffBase
{
    public override Spr? GetIcon()
    {
        return Spr.icons_asteroid;
    }

    public override string? GetDialogueTag()
    {
        return "asteroid";
    }

    public override double GetWiggleAmount() { return 1.0; }
    public override double GetWiggleRate() { return 1.0; }

    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("asteroid"))
        };
        if (bubbleShield)
        {
            result.Add(new TTGlossary("midrow.bubbleShield"));
        }

        return result;
    }

    public override void Render(G g, Vec v)
    {
        // Both flip flags come from Mutil.Rand of the column x, offset by 0.1 and 0.2 and compared
        // against 0.5, so which way the sprite is flipped depends on the asteroid's column.
        this.DrawWithHilight(g, Spr.drones_asteroid, v + this.GetOffset(g), Mutil.Rand(x + 0.1) > 0.5, Mutil.Rand(x + 0.2) > 0.5);
    }

    public override List<CardAction>? GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
    {
        var artifacts = s.EnumerateAllArtifacts();

        foreach (var item in artifacts)
        {
            item.OnAsteroidIsDestroyed(s, c, wasPlayer, worldX);
        }
        return null;
    }
}
