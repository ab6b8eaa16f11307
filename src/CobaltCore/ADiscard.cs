/*
 * Discards from hand through Combat.DiscardHand, passing count and ignoreRetain. A null count
 * shows the whole-hand glossary entry and an icon with no number.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ADiscard : CardAction
{
    public int? count = null;
    public bool ignoreRetain = false;
    
    public override void Begin(G g, State s, Combat c)
    {
        c.DiscardHand(s, ignoreRetain, count);
    }

    public override List<Tooltip> GetTooltips(State s)
    {
        if (count != null)
        {
            var tooltips = new List<Tooltip>();
            tooltips.Add(new TTGlossary("action.discardCard", count.Value));

            return tooltips;
        }

        return new List<Tooltip> { new TTGlossary("action.discardHand") };
    }

    public override Icon? GetIcon(State s)
    {
        if (count != null)
        {
            return new Icon(Spr.icons_discardCard, count, Colors.textMain);
        }

        return new Icon(Spr.icons_discardCard, null, Colors.textMain);
    }
}
