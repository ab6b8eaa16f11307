/*
 * Runs DB.story.Query on the current state every frame, beneath an on-screen notice, for profiling
 * its cost.
 */
using torberel.text;
using System;

namespace CobaltCore
{
	public class StoryQueryStressTest : Route
	{
		public override bool GetShowCockpit() => false;

		public override void Render(G g)
		{
			Draw.Text("Spamming DB.story.Query, for GC and CPU profiling.\nGo look!", 50, 50, color: Colors.white);
			DB.story.Query(g.state);
		}
	}
}
