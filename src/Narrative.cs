/// <summary>
/// Triggers combat dialogue from the story database. PickWhenActionsAreDone and
/// SpeakBecauseOfAction look up a node key and pass it to ActivateShoutSequence. That method marks
/// the node seen and plays its Say and SaySwitch lines with staggered delays. After a shout, both
/// callers set a 10-second cooldown on low-priority lines. GetVoidShout returns the localized text
/// of a void shout's first line.
/// </summary>
public static class Narrative
{
	public static void PickWhenActionsAreDone(G g, Combat c)
	{
		// The tutorial case is the first combat of the first run, while tutorial progress lacks
		// "3.4"; in that case no line is picked.
		bool inTutorial = !g.state.storyVars.skipTutorial && g.state.storyVars.runCount == 0 && g.state.storyVars.combatsThisRun == 0 && !g.state.storyVars.tutorial.Contains("3.4");
		if (!inTutorial)
		{
			// While the cooldown is not zero, only priority nodes qualify.
			string key = DB.story.Query(g.state, NodeType.combat, null, node => c.lowPriorityCooldown == 0.0 || node.priority);
			if (key != null)
			{
				c.lowPriorityCooldown = 10.0;
				ActivateShoutSequence(g, c, key);
			}
		}
		// This runs whether or not a line played, and the enemy parts' intent dialogue tags are
		// cleared as well.
		g.state.storyVars.ResetAfterCombatLine();
		foreach (Part part in c.otherShip.parts)
		{
			if (part.intent != null)
			{
				part.intent.dialogueTag = null;
			}
		}
	}

	public static void SpeakBecauseOfAction(G g, Combat c, string query)
	{
		if (c.otherShip.ai is FinaleFrienemy)
		{
			return;
		}
		string key = DB.story.QuickLookup(g.state, query);
		if (key != null)
		{
			c.lowPriorityCooldown = 10.0;
			ActivateShoutSequence(g, c, key);
		}
	}

	public static void ActivateShoutSequence(G g, Combat c, string key)
	{
		if (key == null)
		{
			return;
		}
		StoryNode node = DB.story.GetNode(key);
		if (node == null)
		{
			return;
		}
		DB.story.MarkNodeSeen(g.state, key);
		double delay = 0.0;
		for (int i = 0; i < node.lines.Count; i++)
		{
			Instruction line = node.lines[i];
			if (line is Say say)
			{
				// Each line is deep-copied, so setting its delay leaves the stored story node
				// unchanged.
				say = Mutil.DeepCopy(say);
				say.delay = 0.8 + delay;
				string text = Loc.T(Say.GetLocKey(key, say.hash));
				// Each Say adds 0.5 s plus 1 s per 50 characters, and the first line starts at 0.8
				// s. For example, a 100-character line pushes the next line back by 2.5 s.
				delay += text.Length / 50.0 + 0.5;
				say.Execute(g, c, new ScriptCtx { script = key, idx = i });
			}
			if (line is SaySwitch saySwitch)
			{
				saySwitch = Mutil.DeepCopy(saySwitch);
				foreach (Say option in saySwitch.lines)
				{
					option.delay = 0.8 + delay;
				}
				// A switch adds a flat 1.5 s, whatever the length of its options.
				delay += 1.5;
				saySwitch.Execute(g, c, new ScriptCtx { script = key, idx = i });
			}
		}
	}

	public static string GetVoidShout(State s)
	{
		string key = DB.story.Query(s, NodeType.voidShout, null, null);
		DB.story.MarkNodeSeen(s, key);
		StoryNode node = DB.story.GetNode(key);
		// Returns "???" when the node is missing or has no lines.
		if (node == null)
		{
			return "???";
		}
		if (node.lines.Count == 0)
		{
			return "???";
		}
		Say say = node.lines[0] as Say;
		return Loc.GetLocString(key + ":" + say?.hash);
	}
}
