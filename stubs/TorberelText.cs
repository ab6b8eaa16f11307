// Stand-in for the torberel.text pixel-font text library: fonts from a
// glyph-cell atlas, layout (colour tags, word wrap, alignment, bounds) and per-glyph rendering.
namespace torberel.text
{
	using System.Globalization;

	public enum TAlign
	{
		Left,
		Center,
		Right,
	}

	/// <summary>
	/// How a font's atlas is cut and how its glyphs are spaced. The atlas is a grid of equal cells,
	/// <c>columns</c> to a row, left to right then top to bottom; cell i holds <c>chars[i]</c>.
	/// Glyph tops sit at the line top; <c>baseline</c> is the rows from the cell top to the baseline
	/// (the text bounds end there on the last line). <c>advances</c> gives a char's ink width when it
	/// is not the full cell width; the layout adds the letter spacing between glyphs.
	/// </summary>
	public class FontMetrics
	{
		public readonly int cellWidth, cellHeight, columns, lineHeight, baseline;
		public readonly string chars;
		public readonly Dictionary<char, int>? advances;
		private readonly Dictionary<char, int> cells = new();

		public FontMetrics(int cellWidth, int cellHeight, int columns, string chars, int lineHeight, int baseline, Dictionary<char, int>? advances = null)
		{
			this.cellWidth = cellWidth;
			this.cellHeight = cellHeight;
			this.columns = columns;
			this.chars = chars;
			this.lineHeight = lineHeight;
			this.baseline = baseline;
			this.advances = advances;
			for (int i = 0; i < chars.Length; i++)
				cells.TryAdd(chars[i], i);
		}

		public bool Has(char c) => cells.ContainsKey(c);

		public int Advance(char c) => advances != null && advances.TryGetValue(c, out int a) ? a : cellWidth;

		public Rect SourceRect(char c)
		{
			int i = cells[c];
			return new Rect(i % columns * cellWidth, i / columns * cellHeight, cellWidth, cellHeight);
		}
	}

	public class Font
	{
		public readonly Spr atlas;
		public readonly FontMetrics metrics;
		/// <summary>The same glyphs with a one-pixel outline ring in the atlas, if the font has one.</summary>
		public readonly Font? outlined;

		public Font(Spr atlas, FontMetrics metrics, Font? outlined = null)
		{
			this.atlas = atlas;
			this.metrics = metrics;
			this.outlined = outlined;
		}
	}

	/// <summary>One glyph to draw: its char, destination relative to the text origin, colour, and its index in the visible text (for progress).</summary>
	public struct PlannedGlyph
	{
		public char c;
		public Rect dst;
		public Color color;
		public int index;
	}

	public class GlyphPlan
	{
		public List<PlannedGlyph> glyphs = new();
		/// <summary>Bounds of the laid-out text relative to the drawing position.</summary>
		public Rect relativeRect;
	}

	public static class TextParser
	{
		/// <summary>
		/// Positions are scaled; maxWidth and letterSpacing are in output units, lineHeight (default
		/// the font's) in font units. Lines break at '\n' and, past maxWidth, at spaces or between wide
		/// (CJK) chars, else mid-word. Center puts each line's middle at the origin, Right its end.
		/// Tags: &lt;c=key&gt;...&lt;/c&gt; (nestable); key goes through lookupColor, else is read as hex.
		/// </summary>
		public static GlyphPlan LayoutGlyphs(string text, double scale, FontMetrics metrics, Color color, Color? colorForce, Func<string, uint?> lookupColor, int? maxWidth, int? lineHeight, TAlign align, float letterSpacing)
		{
			var lines = new List<List<PlannedGlyph>> { new() };
			var line = lines[0];
			int breakAt = -1;
			double width = 0;
			foreach (PlannedGlyph g in Parse(text, metrics, color, colorForce, lookupColor))
			{
				if (g.c == '\n')
				{
					lines.Add(line = new());
					width = 0;
					breakAt = -1;
					continue;
				}
				double add = (line.Count > 0 ? letterSpacing : 0) + metrics.Advance(g.c) * scale;
				if (maxWidth != null && g.c != ' ' && line.Count > 0 && width + add > maxWidth)
				{
					var rest = breakAt > 0 ? line.GetRange(breakAt, line.Count - breakAt) : new List<PlannedGlyph>();
					line.RemoveRange(line.Count - rest.Count, rest.Count);
					while (line.Count > 0 && line[^1].c == ' ') line.RemoveAt(line.Count - 1);
					while (rest.Count > 0 && rest[0].c == ' ') rest.RemoveAt(0);
					lines.Add(line = rest);
					width = LineWidth(line, metrics, scale, letterSpacing);
					breakAt = -1;
					add = (line.Count > 0 ? letterSpacing : 0) + metrics.Advance(g.c) * scale;
				}
				if (g.c == ' ' || IsWide(g.c) || (line.Count > 0 && IsWide(line[^1].c)))
					breakAt = line.Count;
				line.Add(g);
				width += add;
			}

			var plan = new GlyphPlan();
			if (lines.Count == 1 && line.Count == 0)
				return plan;
			double lh = (lineHeight ?? metrics.lineHeight) * scale, minX = double.MaxValue, maxW = 0;
			for (int n = 0; n < lines.Count; n++)
			{
				double w = LineWidth(lines[n], metrics, scale, letterSpacing);
				double off = align switch
				{
					TAlign.Center => scale >= 1 ? -Math.Ceiling(w / 2) : -w / 2,
					TAlign.Right => -w,
					_ => 0,
				};
				if (w > 0) minX = Math.Min(minX, off);
				maxW = Math.Max(maxW, w);
				double pen = 0;
				for (int i = 0; i < lines[n].Count; i++)
				{
					PlannedGlyph g = lines[n][i];
					if (i > 0) pen += letterSpacing;
					if (g.c != ' ')
					{
						g.dst = new Rect(off + pen, n * lh, metrics.cellWidth * scale, metrics.cellHeight * scale);
						plan.glyphs.Add(g);
					}
					pen += metrics.Advance(g.c) * scale;
				}
			}
			plan.relativeRect = new Rect(minX == double.MaxValue ? 0 : minX, 0, maxW, (lines.Count - 1) * lh + metrics.baseline * scale);
			return plan;
		}

		private static double LineWidth(List<PlannedGlyph> line, FontMetrics metrics, double scale, float letterSpacing)
		{
			double w = Math.Max(0, line.Count - 1) * letterSpacing;
			foreach (PlannedGlyph g in line)
				w += metrics.Advance(g.c) * scale;
			return w;
		}

		private static bool IsWide(char c) => c >= '\u2e80';

		/// <summary>Strips the colour tags; chars the atlas lacks become '?' (or a space); every visible char gets the next index.</summary>
		private static List<PlannedGlyph> Parse(string text, FontMetrics metrics, Color color, Color? colorForce, Func<string, uint?> lookupColor)
		{
			var result = new List<PlannedGlyph>(text.Length);
			var colors = new Stack<Color>();
			colors.Push(color);
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '<' && string.CompareOrdinal(text, i, "</c>", 0, 4) == 0)
				{
					if (colors.Count > 1) colors.Pop();
					i += 3;
					continue;
				}
				int close;
				if (c == '<' && string.CompareOrdinal(text, i, "<c=", 0, 3) == 0 && (close = text.IndexOf('>', i)) > 0)
				{
					string key = text.Substring(i + 3, close - i - 3);
					Color tag = lookupColor(key) is uint v ? new Color(v)
						: (key.Length is 6 or 8) && uint.TryParse(key, NumberStyles.HexNumber, null, out _) ? new Color(key)
						: colors.Peek();
					colors.Push(new Color(tag.r, tag.g, tag.b, tag.a * color.a));
					i = close;
					continue;
				}
				if (c == '\r') continue;
				if (c == '\t') c = ' ';
				if (c != '\n' && c != ' ' && !metrics.Has(c))
					c = metrics.Has('?') ? '?' : ' ';
				result.Add(new PlannedGlyph { c = c, color = colorForce ?? colors.Peek(), index = result.Count });
			}
			return result;
		}
	}

	public static class PixelFontRenderer
	{
		/// <summary>Draws the plan at (x, y) with the font's atlas, one drawGlyph(atlas, source, destination, colour) per glyph; with progress, only the glyphs of the first progress chars.</summary>
		public static void ActuallyRenderText(Action<Spr, Rect, Rect, Color> drawGlyph, int x, int y, GlyphPlan plan, Font font, int? progress)
		{
			foreach (PlannedGlyph g in plan.glyphs)
			{
				if (progress != null && g.index >= progress)
					break;
				if (!font.metrics.Has(g.c))
					continue;
				drawGlyph(font.atlas, font.metrics.SourceRect(g.c), new Rect(x + g.dst.x, y + g.dst.y, g.dst.w, g.dst.h), g.color);
			}
		}
	}
}
