using System.Linq;

/// <summary>
/// Debug screen from the editor's Fonts button: each of the game's fonts with its name and every
/// printable ASCII character, to check glyphs and spacing.
/// </summary>
public class FontGallery : Route
{
	private static readonly string allChars = new(Enumerable.Range(32, 95).Select(c => (char)c).ToArray());

	public override bool GetShowCockpit() => false;

	public override void Render(G g)
	{
		Draw.Fill(Colors.black);
		double y = 10;
		foreach ((string name, torberel.text.Font font) in new[] { ("pinch", DB.pinch), ("thicket", DB.thicket), ("stapler", DB.stapler), ("noto_main", DB.noto_main) })
		{
			Draw.Text(name, 10, y, color: Colors.textFaint);
			// The font is drawn as it is, without the high-res locale swap, so each row shows its
			// own glyphs.
			y += Draw.Text(allChars, 10, y + 10, font, Colors.textMain, maxWidth: 460, dontSubstituteLocFont: true).h + 20;
		}
	}
}
