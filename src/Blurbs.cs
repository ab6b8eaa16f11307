/// <summary>
/// Draws a text bubble beside an anchor point. The text is measured, padded, placed on the chosen
/// side of the anchor, framed and drawn, with an optional stem sprite pointing back at the anchor.
/// Returns the box rectangle.
/// </summary>
public static class Blurbs
{
	// isMonospace is accepted from callers; the text font has no monospace form, so it changes nothing.
	public static Rect Render(G g, string str, double x, double y, BlurbDir dir, double align = 0.0, double? progress = null, Color? textColor = null, Color? borderColor = null, double? maxWidth = null, bool showStem = true, bool isMonospace = false)
	{
		// While progress is below 3, the bubble sits lower by 3 − progress pixels, truncated;
		// progress 1 shifts it down 2. Null, or 3 and above, shifts nothing.
		double bottomPad = (progress.HasValue ? System.Math.Max(0.0, 3.0 - progress.Value) : 0.0);
		y += (int)bottomPad;
		Rect rect = Draw.Text(str, x, y + 4.0, null, null, null, null, maxWidth, torberel.text.TAlign.Left, true).round();
		rect += new Vec(x, y);
		Vec vec = new Vec(5.0, 3.0);
		rect.w += vec.x * 2.0;
		rect.h += vec.y * 2.0 + 4.0;
		Color color = borderColor ?? new Color(1.0, 1.0, 1.0, 1.0);
		Color color2 = new Color(0.0, 0.0, 0.0, 1.0);
		Color color3 = textColor ?? new Color(1.0, 1.0, 1.0, 1.0);
		int num = 8;
		double x2 = rect.x;
		double num2 = rect.x - rect.w;
		// Left ends the box 8 px left of the anchor and Right starts it 8 px to the right.
		// Otherwise align slides it: −1 puts the box fully left of the anchor, 0 centers it, and 1
		// puts it fully right.
		rect.x = dir switch
		{
			BlurbDir.Left => num2 - (double)num, 
			BlurbDir.Right => x2 + (double)num, 
			_ => (int)Mutil.Lerp(num2, x2, 0.5 + 0.5 * align), 
		};
		double y2 = rect.y;
		double num3 = rect.y - rect.h;
		rect.y = dir switch
		{
			BlurbDir.Up => num3 - (double)num, 
			BlurbDir.Down => y2 + (double)num, 
			_ => (int)Mutil.Lerp(num3, y2, 0.5 + 0.5 * align), 
		};
		// Drawing black, then the border color, then black leaves a one-pixel black outline and a
		// one-pixel colored frame around a black fill.
		Draw.Rect(rect.x - 2.0, rect.y - 2.0, rect.w + 4.0, rect.h + 4.0, color2);
		Draw.Rect(rect.x - 1.0, rect.y - 1.0, rect.w + 2.0, rect.h + 2.0, color);
		Draw.Rect(rect.x, rect.y, rect.w, rect.h, color2);
		Draw.Text(str, rect.x + vec.x, rect.y + vec.y + 2.0, null, color3, null, progress, maxWidth);
		if (showStem)
		{
			if (dir == BlurbDir.Right || dir == BlurbDir.Left)
			{
				Draw.Sprite(Spr.panels_blurb_stem, x + (double)((BlurbDir.Left == dir) ? (-num) : 0), y, BlurbDir.Left == dir, flipY: false, 0.0, null, new Vec(0.0, 0.5), null, null, borderColor);
			}
			if (dir == BlurbDir.Down || dir == BlurbDir.Up)
			{
				Draw.Sprite(Spr.panels_blurb_stem_vert, x, y + (double)((BlurbDir.Down == dir) ? num : 0), flipX: false, BlurbDir.Up == dir, 0.0, null, new Vec(0.5, 1.0), null, null, borderColor);
			}
		}
		return rect;
	}
}
