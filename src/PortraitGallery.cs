/// <summary>
/// Debug screen that draws sample portraits side by side to compare animation states; it has no
/// input handling and keeps no state between frames.
/// </summary>
public class PortraitGallery : Route
{
	public override bool GetShowCockpit() => false;

	public override void Render(G g)
	{
		// All characters are rebuilt on every frame, so nothing set on them during one render
		// carries over to the next.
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
		// Two colorless characters differ only by loopTag, so they show as different portraits
		// from the same type.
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
		// Each portrait gets its own UIKey index, so no two draws share a key even when the same
		// character instance is drawn many times.
		int index = 0;
		riggs.Render(g, 10.0, 30.0, isHover: false, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++), doBubbleAnimation: false);
		riggs.Render(g, 10.0, 100.0, isHover: false, doBlink: false, bigSlowFuzz: true, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++), doBubbleAnimation: false);
		// These two calls leave out doBubbleAnimation, so they take the default of Render rather
		// than the explicit false used just above.
		riggs.Render(g, 80.0, 30.0, isHover: false, doBlink: true, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		riggs.Render(g, 120.0, 30.0, isHover: false, doBlink: true, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: true, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		// This is the only call that passes true in the unnamed slot after altRand; the neighbours
		// at x 80 to 200 each change one flag so the effect of each can be compared.
		riggs.Render(g, 160.0, 30.0, isHover: false, doBlink: true, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, true, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		riggs.Render(g, 200.0, 30.0, isHover: false, doBlink: true, bigSlowFuzz: true, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		liz1.Render(g, 150.0, 100.0, isHover: false, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		booksy.Render(g, 220.0, 100.0, isHover: false, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		dizzy.Render(g, 80.0, 100.0, isHover: false, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		riggs.Render(g, 10.0, 170.0, isHover: false, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: true, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		// From here on the portraits are drawn in the hover state, placed in the right-hand
		// columns at x 335 and 405.
		riggs.Render(g, 405.0, 30.0, isHover: true, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		riggs.Render(g, 335.0, 30.0, isHover: true, doBlink: false, bigSlowFuzz: true, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		tentacle.Render(g, 335.0, 100.0, isHover: true, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		chunk.Render(g, 405.0, 100.0, isHover: true, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
		wren.Render(g, 405.0, 170.0, isHover: true, doBlink: false, bigSlowFuzz: false, doBrieflyBlink: false, altRand: false, null, ignoreHandOffsets: false, doBoop: false, inPilotF1: false, animating: true, null, null, null, null, null, drawHandAfterViaCheat: true, new UIKey(UK.character, index++));
	}
}
