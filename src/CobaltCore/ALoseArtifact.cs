/*
 * Removes every artifact whose key equals artifactType, both from the state and from each
 * character, and calls OnRemoveArtifact on each one before removing it. Duplicates are all
 * removed. The tooltip is empty unless such an artifact is owned, in which case it lists the loss
 * entry and that artifact's tooltips.
 */
using System.Collections.Generic;
using System.Linq;

namespace CobaltCore;

public class ALoseArtifact : CardAction
{
	public string? artifactType;

	public override void Begin(G g, State s, Combat c)
	{
		DoRemoveArtifact(s, artifactType);
	}

	public static void DoRemoveArtifact(State s, string? artifactType)
	{
		// The hooks run before RemoveAll, so each removed artifact is still in its list when its
		// hook runs.
		foreach (Artifact artifact in s.artifacts)
		{
			if (artifact.Key() == artifactType)
			{
				artifact.OnRemoveArtifact(s);
			}
		}
		s.artifacts.RemoveAll((Artifact r) => r.Key() == artifactType);
		foreach (Character character in s.characters)
		{
			foreach (Artifact artifact2 in character.artifacts)
			{
				if (artifact2.Key() == artifactType)
				{
					artifact2.OnRemoveArtifact(s);
				}
			}
			character.artifacts.RemoveAll((Artifact a) => a.Key() == artifactType);
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		List<Tooltip> list = new List<Tooltip>();
		// Only the first matching artifact supplies the tooltips, even when several share the key.
		Artifact? artifact = s.EnumerateAllArtifacts().FirstOrDefault((Artifact a) => a.Key() == artifactType);
		if (artifact != null)
		{
			list.Add(new TTGlossary("action.loseArtifact"));
			list.AddRange(artifact.GetTooltips());
		}
		return list;
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_loseArtifact, 0, Colors.redd);
	}
}
