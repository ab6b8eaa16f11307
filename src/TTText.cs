/*
 * Draws a plain text tooltip entry wrapped at 100 pixels and returns its measured size; when color
 * is null the main text color is used.
 */
using FSPRO;
using Microsoft.Xna.Framework;
using System;

public class TTText : Tooltip
{
    public TTText() { }
    public TTText(string text) { this.text = text; }
    public override Rect Render(G g, Boolean dontDraw)
    {
        var size = Draw.Text(text, 0, 4, color: null, maxWidth: 100, dontDraw: true);
        if (!dontDraw)
        {
            var box = g.Push(rect: size);
            Draw.Text(text, box.rect.x, box.rect.y + 4, color: color ?? Colors.textMain, maxWidth: 100);
            g.Pop();
        }
        return size;
    }

    public string text;
    public Color? color;
}
