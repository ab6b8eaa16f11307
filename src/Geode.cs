/// <summary>
/// Midrow shard that wiggles like an asteroid and takes its flips from Mutil.Rand of its column.
/// When destroyed it calls OnAsteroidIsDestroyed on every artifact, the same hook asteroids use. It
/// then returns an action granting one shard status.
/// </summary>
public class Geode : StuffBase
{
    public override Spr? GetIcon()
    {
        return Spr.icons_asteroidShard;
    }

    public override string? GetDialogueTag()
    {
        return "asteroidShard";
    }

    public override double GetWiggleAmount() { return 1.0; }
    public override double GetWiggleRate() { return 1.0; }

    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("asteroidShard"))
        };
        if (bubbleShield)
        {
            result.Add(new TTGlossary("midrow.bubbleShield"));
        }

        return result;
    }

    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_asteroidShard, v + this.GetOffset(g), Mutil.Rand(x + 0.1) > 0.5, Mutil.Rand(x + 0.2) > 0.5);
    }

    public override List<CardAction>? GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
    {
        foreach (var item in s.EnumerateAllArtifacts())
        {
            item.OnAsteroidIsDestroyed(s, c, wasPlayer, worldX);
        }
        return new List<CardAction>()
        {
            new AStatus
            {
                // targetPlayer is fixed to true, so the shard goes to the player whatever
                // wasPlayer says.
                targetPlayer = true,
                status = Status.shard,
                statusAmount = 1
            }
        };
    }
}
