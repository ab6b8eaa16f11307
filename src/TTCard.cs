/*
 * Shows a card as a tooltip entry by pinning it at offset (0, 2), drawing it unless only
 * measuring, and returning its screen rect as the size.
 */
using FSPRO;
using Microsoft.Xna.Framework;
using System;

public class TTCard : Tooltip
{
    public override Rect Render(G g, Boolean dontDraw)
    {
        card.pos = card.targetPos = new Vec(0, 2);
        if (!dontDraw)
        {
            card.Render(g, null, DB.fakeState, true, true, false, false, false, false, null, null, null, null, null, null, null, null, null, null, null, false);
        }
        return card.GetScreenRect();
    }

    public Card card;
    public bool showCardTraitTooltips;
}
