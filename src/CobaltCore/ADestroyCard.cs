/*
 * Removes one given card by its uuid, wherever the state holds it. Its tooltip shows the destroy
 * glossary entry plus a preview of that card.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ADestroyCard : CardAction
{
    public Card card;

    public override void Begin(G g, State s, Combat c)
    {
        s.RemoveCardFromWhereverItIs(card.uuid);
    }

    public override List<Tooltip> GetTooltips(State s)
    {
        return new List<Tooltip>
        {
            new TTGlossary("action.destroyCard"),
            new TTCard { card = card }
        };
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_destroyCard, 1, Colors.redd);
    }
}
