/*
 * Draws a thin divider as a tooltip entry of fixed size 100 by 1; the drawn line overhangs that
 * box by two pixels each side.
 */
using FSPRO;
using Microsoft.Xna.Framework;
using System;

public class TTDivider : Tooltip
{
    public override Rect Render(G g, Boolean dontDraw)
    {
        var size = new Rect(0, 0, 100, 1);
        if (!dontDraw)
        {
            var box = g.Push(rect: size);
            Draw.Rect(box.rect.x - 2, box.rect.y + 4, box.rect.w + 4, 1, Colors.tooltipDivider);
            g.Pop();
        }
        return size;
    }
}
