/*
 * Sets the story variable spikeName to the chosen value and gives no tooltip entries.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class ARenameSpike : CardAction
{
	public StoryVars.SpikeNames spikeName;
	
	public override void Begin(G g, State s, Combat c)
	{
		s.storyVars.spikeName = spikeName;
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return [];
	}
}
