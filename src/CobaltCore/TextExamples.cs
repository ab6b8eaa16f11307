/*
 * Draws fixed sample strings that exercise text wrapping, each over a faint 100 by 20 box marking
 * the 100 px wrap width. They sit in a left column stepping 40 px down from y 30, with one more
 * sample at x 150.
 */
using torberel.text;

namespace CobaltCore
{
	public class TextExamples : Route
	{
		public override bool GetShowCockpit() => false;

		public override void Render(G g)
		{
			int y = 30;
			int x = 10;

			Draw.Rect(x, y, 100, 20, Colors.textMain.fadeAlpha(0.2));
			Draw.Text("Single line of text with no wrapping.", 10, y);

			y += 40;
			Draw.Rect(x, y, 100, 20, Colors.textMain.fadeAlpha(0.2));
			Draw.Text("Single line of text with yes wrap at 100px.", 10, y, maxWidth: 100);

			y += 40;
			Draw.Rect(x, y, 100, 20, Colors.textMain.fadeAlpha(0.2));
			Draw.Text("Areallylongrunonwordthatshouldbebrokencorrectly.", 10, y, maxWidth: 100);

			y += 40;
			Draw.Rect(x, y, 100, 20, Colors.textMain.fadeAlpha(0.2));
			Draw.Text("Whitespace consumed                before wrap. Should have no whitespace at start of line 2.", 10, y, maxWidth: 100);

			y += 40;
			Draw.Rect(x, y, 100, 20, Colors.textMain.fadeAlpha(0.2));
			Draw.Text("Look a newline.\nAnother line of normal length that should wrap correctly.", 10, y, maxWidth: 100);

			y += 40;
			Draw.Rect(x, y, 100, 20, Colors.textMain.fadeAlpha(0.2));
			Draw.Text("_________________ 50\u00A0% ... Nonbreaking space between 50 and %.", 10, y, maxWidth: 100);

			y = 30;
			x = 150;

			Draw.Rect(x, y, 100, 20, Colors.textMain.fadeAlpha(0.2));
			Draw.Text("hyphens-should-break-when-needed-but-otherwise-not", x, y, maxWidth: 100);

			// The cache is cleared every frame, so no entry from this frame carries into the next.
			Draw.pixelFontCache.Clear();
		}
	}
}
