/// <summary>
/// Holds the position in a story script and steps through it. Advance executes instructions from
/// idx until one returns false, a wait is set, or the node runs out. Update counts down a timed
/// wait or polls a Dialogue background, then resumes with Advance.
/// </summary>
public class ScriptCtx
{
	public int idx;
	public string script;
	public bool running = true;
	public double? waitTimer;
	public bool waitingForBg;

	public void Update(G g, IScriptTarget target, bool advanceIfNoWait = false)
	{
		if (waitTimer != null)
		{
			waitTimer = Math.Max(waitTimer.Value - g.dt, 0);
			if (waitTimer <= 0)
			{
				waitTimer = null;
				Advance(g, target);
			}
		}
		else if (waitingForBg)
		{
			if (target is Dialogue d && d.bg?.IsWaiting(g.state) != true)
			{
				waitingForBg = false;
				Advance(g, target);
			}
		}
		else if (advanceIfNoWait)
		{
			Advance(g, target);
		}
	}

	public void Advance(G g, IScriptTarget target)
	{
		// A zero or null timer means no wait is pending.
		while (waitTimer is null or <= 0)
		{
			StoryNode? node = DB.story.GetNode(script);
			if (node == null)
			{
				running = false;
				Log.Line($"Missing script node: '{script}'");
				return;
			}
			// Entering a node marks it seen and sets the dialogue background once.
			if (idx == 0)
			{
				DB.story.MarkNodeSeen(g.state, script);

				if (target is Dialogue d)
					d.SetBg(g.state, node.bg, node.bgSetup);
			}
			running = true;
			if (idx >= node.lines.Count)
			{
				running = false;
				return;
			}
			Instruction line = node.lines[idx];
			// Only the node's final line carries its choice function.
			if(idx == node.lines.Count - 1)
            {
				if (line is Say s)
					s.choiceFunc = node.choiceFunc;

				if (line is SaySwitch sw)
					sw.choiceFunc = node.choiceFunc;
			}
			if (line == null)
				break;
			bool advance = line.Execute(g, target, this);
			// Jump already set idx to 0 in the new script; incrementing it would skip that
			// script's first line.
			if (line is not Jump)
				idx++;
			if (!advance)
				break;
		}
	}
}
