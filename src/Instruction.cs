/// <summary>
/// Script steps that a ScriptCtx runs in order, one Execute call per step. The bool result says
/// whether the context may go straight on to the next step (true) or must stop until a later update
/// (false). Steps show speech lines on a Dialogue or a Combat character, switch script or route,
/// set waits, or act on the background, sound, screen shake and named commands. The base Execute
/// does nothing and lets the script continue.
/// </summary>
public class Instruction
{
	public virtual bool Execute(G g, IScriptTarget target, ScriptCtx ctx) { return true; }
}
public class Say : Instruction
{
	public string who;
	public string loopTag;
	public string hash;
	public bool flipped;
	public bool ifCrew;
	public double delay;
	public string? choiceFunc;
	/// <summary>
	/// Built from ctx.script on the first run only, so later runs of the same Say keep that first
	/// key even if ctx.script changes.
	/// </summary>
	string? _keyCache;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		if(_keyCache == null)
			_keyCache = GetLocKey(ctx.script, hash);
		// "crew" picks a random non-colorless character from rngScript on every run; this throws
		// or fails if no such character exists.
		var usedWho = who == "crew" ? g.state.characters.Where(ch => ch.deckType != Deck.colorless).ToList().Random(g.state.rngScript).type : who;
		var shout = new Shout()
		{
			flipped = flipped,
			who = usedWho,
			loopTag = loopTag ?? "neutral",
			key = _keyCache,
			delay = delay,
			choiceFunc = choiceFunc
		};
		if(target is Dialogue d)
		{
			// When the speaker is absent, the line is skipped and true lets the script run
			// straight on instead of waiting on a line never shown; "comp" always counts as
			// present.
			if (ifCrew && shout.who != "comp" && !g.state.characters.Any(ch => ch.type == shout.who))
				return true;
			d.shout = shout;
			d.titleCard = null;
		}
		else if (target is Combat c)
		{
			var crew = g.state.characters.FirstOrDefault(c => c.type == shout.who);
			if(crew == null)
            {
				var aiCharacter = c.otherShip.ai?.character;
				if (aiCharacter?.type == shout.who)
				{
					crew = aiCharacter;
					shout.flipped = true;
                }
			}
			if (crew != null)
				crew.shout = shout;
			else
				return true;
		}
		// False pauses the script while the line is on screen, until ScriptCtx.Update is called
		// with advanceIfNoWait.
		return false;
	}
	public static string GetLocKey(string script, string hash)
	{
		return script + ":" + hash;
	}
}
public class SaySwitch : Instruction
{
	public List<Say> lines;
	public string? choiceFunc;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		Say say = PickLine(g, target);
		if (say != null)
		{
			// Writes onto the stored Say itself, so the choice function stays on that line for
			// later runs.
			say.choiceFunc = choiceFunc;
			return say.Execute(g, target, ctx);
		}
		return true;
	}
	public Say PickLine(G g, IScriptTarget target)
    {
        // Lines for present speakers win; "crew" lines are the fallback; if neither matches,
        // Execute returns true and nothing is said.
        return 
		RandomLineForPresentCharacter(g, target) ??
		RandomLineForGenericCrew(g);
    }
	Say? RandomLineForPresentCharacter(G g, IScriptTarget target)
    {
		var lines = GetLinesForPresentChars(g, target);
		if(lines.Count() > 0)
        {
			return lines.Random(g.state.rngScript);
        }
		return null;
    }
	List<Say> GetLinesForPresentChars(G g, IScriptTarget target)
    {
		return lines
			.Where((Say line) => 
				g.state.characters.Any((Character ch) => ch.type == line.who) || // a character who is there
				(target is Dialogue && line.who == "comp") || // comp during a dialogue
				(target is Combat c && c.otherShip?.ai?.character.type == line.who) || // ai character in a fight
				(target is Dialogue && NewRunOptions.allChars.All((Deck ch) => ch.Key() != line.who)) // a character who is not crew, during a dialogue
			).ToList();
    }
	Say? RandomLineForGenericCrew(G g)
    {
		List<Say> genericCrew = lines.Where(o => o.who == "crew").ToList();
		if (genericCrew.Count() > 0)
			return genericCrew.Random(g.state.rngScript);
		return null;
	}
}
public class Jump : Instruction
{
	public string key;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		DoJump(g, target, ctx, key);
		return true;
	}
	public static void DoJump(G g, IScriptTarget target, ScriptCtx ctx, string script)
	{
		var s = g.state;
		// Null when no script matches this key.
		string? exact = DB.story.QuickLookup(g.state, script);
		if (target is Dialogue d)
		{
			// A Dialogue either moves on through its onDone route when nothing matched, or keeps
			// its context and restarts at step 0 of the matched script.
			if (exact == null)
				s.ChangeRoute(() => Dialogue.MakeNextRoute(s, d.onDone));
			else
				Set(exact);
			return;
		}
		// Any other target always gets a new route, a dialogue for the match or a skip, ending on
		// the map.
		s.ChangeRoute(() => Dialogue.MakeDialogueRouteOrSkip(s, exact, onDone: OnDone.map));

		void Set(string key)
		{
			ctx.script = key;
			ctx.idx = 0;
		}
	}
}
public class Wait : Instruction
{
	public double secs;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		// A positive wait makes Advance stop; a zero wait ends on the next Update.
		ctx.waitTimer = secs;
		if (target is Dialogue d)
			d.shout = null;
		return false;
	}
}
public class WaitForBG : Instruction
{
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		ctx.waitingForBg = true;
		if (target is Dialogue d)
			d.shout = null;
		return false;
	}
}
public class SetBG : Instruction
{
	public string bg;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		if (target is Dialogue d)
			d.SetBg(g.state, bg);
		return true;
	}
}
public class Shake : Instruction
{
	public double amount;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		g.state.shake = amount;
		return true;
	}
}
public class BGAction : Instruction
{
	public string action;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		Log.Line("BGAction: " + action);
		if (target is Dialogue d)
			d.bg?.OnAction(g.state, action);
		else if (target is Combat c)
			c.bg?.OnAction(g.state, action);

		return true;
	}
}
public class TitleCard : Instruction
{
	public bool? empty;
	public string hash;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		if (target is Dialogue d)
		{
			// Uses the current script name, so the key follows any earlier Jump.
			d.titleCard = empty == true ? null : Loc.GetLocString(ctx.script + ":" + hash);
		}
		return true;
	}
}
public class Sound : Instruction
{
	public string @event;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		Audio.Play(Audio.inst?.GetGuid("event:/" + @event));
		return true;
	}
}
public class Command : Instruction
{
	public string name;
	public override bool Execute(G g, IScriptTarget target, ScriptCtx ctx)
	{
		if(DB.storyCommands.TryGetValue(name, out System.Reflection.MethodInfo? cmd))
		{
			// The method is called statically with g as its only argument; any non-bool result
			// counts as true.
			if (cmd.Invoke(null, new object[] { g }) is bool result)
				return result;
			else
				return true;
		}
		else
		{
			var msg = "Missing script command: " + name;
			Log.Line(msg);
			// Debug builds fail loudly; otherwise the missing command is logged and skipped.
			if (FeatureFlags.Debug)
				throw new Exception(msg);

			return true;
		}
	}
}
