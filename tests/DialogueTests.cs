using Xunit;
using CobaltCore;

public class DialogueTests
{
	[Fact]
	public void TakingAnEventChoiceAppliesItsActionsAndEndsOnOnDone()
	{
		DB.InitSync();
		// A node of our own, so the test does not depend on the story file's content.
		const string key = "DialogueTests_SpikeName";
		DB.story.all[key] = new StoryNode
		{
			type = NodeType.@event,
			choiceFunc = nameof(Events.RenameSpikeCombatChoices),
			lines = { new Say { who = "comp", hash = "0" } }
		};
		try
		{
			State s = State.FakeState();
			G g = new G { state = s, dt = 1.0 / 60 };

			var dialogue = Assert.IsType<Dialogue>(Dialogue.MakeDialogueRouteOrSkip(s, key, OnDone.map));
			s.ChangeRoute(() => dialogue);
			Assert.Same(dialogue, s.GetDialogue());

			// The first update runs the node's line, which carries the node's choices.
			dialogue.Update(g);
			Assert.Contains(key, s.storyVars.visitedNodes);
			Assert.NotNull(dialogue.shout);
			Assert.Equal(nameof(Events.RenameSpikeCombatChoices), dialogue.shout!.choiceFunc);

			// The first click shows the typing line whole (done printing a frame later); after that
			// it waits for a choice.
			dialogue.OnMouseDown(g, new Box { key = new UIKey(UK.txt_dialogue_go) });
			dialogue.Update(g);
			Assert.True(dialogue.shout.IsDonePrinting());
			dialogue.OnMouseDown(g, new Box { key = new UIKey(UK.txt_dialogue_go) });
			Assert.Same(dialogue, s.route);

			// The first choice names spike "george".
			Assert.NotEqual(StoryVars.SpikeNames.george, s.storyVars.spikeName);
			dialogue.OnMouseDown(g, new Box { key = new UIKey(UK.dialogueChoice, 0) });

			// Should the story file hold the choice's follow-up node, click through it.
			for (int i = 0; i < 100 && s.route == dialogue; i++)
			{
				dialogue.Update(g);
				bool choosing = dialogue.shout?.IsDonePrinting() == true && dialogue.shout.GetChoices(g) is { Count: > 0 };
				dialogue.OnMouseDown(g, new Box { key = new UIKey(choosing ? UK.dialogueChoice : UK.txt_dialogue_go) });
			}

			Assert.Equal(StoryVars.SpikeNames.george, s.storyVars.spikeName);
			Assert.Empty(dialogue.actionQueue);
			Assert.IsType<MapRoute>(s.route);
		}
		finally
		{
			DB.story.all.Remove(key);
		}
	}
}
