/*
 * Jumps the current dialogue to script when one is given, then advances it in either case. It
 * throws when the state has no dialogue, so it cannot start a dialogue from plain combat.
 */
using System;
using System.Linq;

namespace CobaltCore;

public class AJumpScript : CardAction
{
	public string? script;

	public override void Begin(G g, State s, Combat c)
	{
		Dialogue dialogue = g.state.GetDialogue();
		if (dialogue == null)
		{
			throw new Exception("Hey, we haven't talked about launching fullscreen dialogue from combat, so I haven't made it possible yet. LMK if you want it to happen and I'll hook it up. -Max");
		}
		if (script != null)
		{
			Jump.DoJump(g, dialogue, dialogue.ctx, script);
			dialogue.Advance(g, fromDoJump: true);
		}
		else
		{
			dialogue.Advance(g, fromDoJump: true);
		}
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_heal, 0, Colors.heal);
	}
}
