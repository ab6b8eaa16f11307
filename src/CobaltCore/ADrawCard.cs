/*
 * Draws count cards through Combat.DrawCards and halves the timer; the tooltip and icon both show
 * count.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ADrawCard : CardAction
{
    public int count;

    public override void Begin(G g, State s, Combat c)
    {
        timer *= 0.5;
        c.DrawCards(s, count);
    }
    
    public override List<Tooltip> GetTooltips(State s)
    {
        var tooltips = new List<Tooltip>();
        tooltips.Add(new TTGlossary("action.drawCard", count));

        return tooltips;
    }
    
    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_drawCard, count, Colors.textMain);
    }
}
