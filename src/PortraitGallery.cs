/// <summary>
/// Shows a fixed test sheet of character portraits, several of them Riggs drawn with different
/// Render flags, so their looks can be compared side by side. Render builds seven Character objects
/// as locals on every call, so nothing carries over between frames. It then makes fifteen Render
/// calls at fixed screen positions. Each call takes the next UIKey from a shared counter, so each
/// portrait gets a distinct focus key in draw order.
/// </summary>
public class PortraitGallery : Route
{
	/// <summary>
	/// Returns false unconditionally, so this route never asks for the cockpit.
	/// </summary>
	public override bool GetShowCockpit() => false;

	public override void Render(G g)
	{
		// Only Riggs is given a deckType; the other characters set just their type, plus a loopTag
		// where noted.
		Character riggs = new Character
		{
			type = "riggs",
			deckType = Deck.riggs
		};
		Character chunk = new Character
		{
			type = "chunk"
		};
		Character wren = new Character
		{
			type = "wren"
		};
		Character tentacle = new Character
		{
			type = "tentacle"
		};
		// Booksy and liz1 share the "colorless" type and differ only in loopTag, so the two
		// portraits show how loopTag changes the drawing.
		Character booksy = new Character
		{
			type = "colorless",
			loopTag = "lean"
		};
		Character liz1 = new Character
		{
			type = "colorless",
			loopTag = "feralGlitch"
		};
		Character dizzy = new Character
		{
			type = "void"
		};
		// Each Render call passes index++, which hands out keys 0 to 14 in call order. Inserting,
		// removing or reordering a call shifts the key of every portrait after it.
		int index = 0;
		// Plain full-size Riggs in the top-left corner, used as the baseline for the variants
		// below it and beside it.
		riggs.Render(g, 10, 30, flipX: false, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++), autoFocus: false);
		// The same full-size portrait one row down at y 100, with only isExploding changed.
		riggs.Render(g, 10, 100, flipX: false, mini: false, isExploding: true, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++), autoFocus: false);
		// These two calls leave out autoFocus, so they take the default of Render rather
		// than the explicit false used just above.
		riggs.Render(g, 80, 30, flipX: false, mini: true, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// Mini portrait with renderLocked set, next to the plain mini at x 80.
		riggs.Render(g, 120, 30, flipX: false, mini: true, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: true, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// This is the only call that passes true in the unnamed slot after isEscaping; the neighbours
		// at x 80 to 200 each change one flag so the effect of each can be compared.
		riggs.Render(g, 160, 30, flipX: false, mini: true, isExploding: false, isDoneExploding: false, isEscaping: false, true, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// Mini portrait with isExploding set, the last entry of the mini row at y 30.
		riggs.Render(g, 200, 30, flipX: false, mini: true, isExploding: true, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// The row at y 100 goes on with the other characters: dizzy at x 80, then liz1 and booksy
		// at x 150 and 220, drawn unflipped.
		liz1.Render(g, 150, 100, flipX: false, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		booksy.Render(g, 220, 100, flipX: false, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		dizzy.Render(g, 80, 100, flipX: false, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// Full-size locked Riggs at y 170, below the exploding one, so the locked look can be
		// compared at full size.
		riggs.Render(g, 10, 170, flipX: false, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: true, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// From here on the portraits are drawn flipped, placed in the right-hand
		// columns at x 335 and 405.
		riggs.Render(g, 405, 30, flipX: true, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// The flipped pair repeats the unflipped pair at x 10: a plain portrait and an exploding
		// one, this time side by side.
		riggs.Render(g, 335, 30, flipX: true, mini: false, isExploding: true, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		// The remaining characters fill the flipped columns at y 100 and 170, each drawn with
		// default flags.
		tentacle.Render(g, 335, 100, flipX: true, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		chunk.Render(g, 405, 100, flipX: true, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
		wren.Render(g, 405, 170, flipX: true, mini: false, isExploding: false, isDoneExploding: false, isEscaping: false, null, renderLocked: false, hideFace: false, showUnlockInstructions: false, showDialogue: true, null, null, null, null, null, canFocus: true, new UIKey(UK.character, index++));
	}
}
