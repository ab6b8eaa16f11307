/// <summary>
/// Draws an integer with sprite glyphs: digit d uses the 8×10 cell at x = 9d, any other character x
/// = 90, each glyph advancing six pixels.
/// </summary>
public class BigNumbers
{
	public static void Render(int number, double x, double y, Color color)
	{
		string text = DB.IntStringCache(number);
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			Rect val = new Rect((c >= '0' && c <= '9') ? (9 * (c - 48)) : 90, 0.0, 8.0, 10.0);
			double x2 = x + (double)(i * 6);
			Draw.Sprite(Spr.bignumbers_bigNumbers, x2 - 1.0, y - 1.0, flipX: false, flipY: false, 0.0, null, null, null, val, color);
		}
	}
}
