/// <summary>
/// Invincible midrow goal marker that reuses the football icon. isPlayerGoal picks which end it is,
/// and the sprite is flipped horizontally only for the non-player goal, so the two ends face
/// opposite ways.
/// </summary>
public class FootballGoal : StuffBase
{
    public bool isPlayerGoal = false;

    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("footballGoal"))
        };
        if (bubbleShield)
        {
            result.Add(new TTGlossary("midrow.bubbleShield"));
        }

        return result;
    }

    public override bool Invincible()
    {
        return true;
    }

    public override Spr? GetIcon()
    {
        return Spr.icons_football;
    }

    public override string? GetDialogueTag()
    {
        return "footballGoal";
    }

    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_footballGoal, v, !isPlayerGoal, false);
    }
}
