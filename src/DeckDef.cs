/*
 * Display colors for a deck; the title color defaults to black.
 */
using Microsoft.Xna.Framework;

public class DeckDef
{
	public Color color;

	public Color titleColor = Colors.black;
}
