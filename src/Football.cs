/// <summary>
/// Invincible midrow ball that, instead of being destroyed, reacts to shots in
/// GetActionsOnShotWhileInvincible. It turns the damage into a signed push, positive for player
/// shots and negative otherwise. During a FootballFoe fight it checks goal columns before queuing
/// an AKickMiette with its column and that push.
/// </summary>
public class Football : StuffBase
{
    public override List<Tooltip> GetTooltips()
    {
        List<Tooltip> result = new()
        {
            new TTGlossary(MKGlossary("football"))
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
        return "football";
    }

    public override void Render(G g, Vec v)
    {
        this.DrawWithHilight(g, Spr.drones_football, v, false, this.targetPlayer);
    }

    public override List<CardAction>? GetActionsOnShotWhileInvincible(State s, Combat c, bool wasPlayer, int damage)
    {
        s.storyVars.playerJustShotASoccerBall = true;
        // Example: at x 3, a player shot of damage 2 gives dir 2, so column 5 is tested. The two
        // goal tests are independent, and reaching enemyGoal calls SomeoneGotAGoal with false.
        int dir = damage * (wasPlayer ? 1 : -1);
        if (c.otherShip.ai is FootballFoe ffoe)
        {
            if (this.x + dir <= ffoe.playerGoal)
            {
                ffoe.SomeoneGotAGoal(c, true);
            }
            if (this.x + dir >= ffoe.enemyGoal)
            {
                ffoe.SomeoneGotAGoal(c, false);
            }
        }

        return new List<CardAction>()
        {
            new AKickMiette
            {
                x = this.x,
                dir = dir
            }
        };
    }

    public override List<CardAction>? GetActionsOnDestroyed(State s, Combat c, bool wasPlayer, int worldX)
    {
        return null;
    }
}
