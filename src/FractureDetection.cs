/*
 * At combat start, picks one random enemy part that is neither empty nor already brittle and
 * queues a hidden brittle effect on it.
 */
using System.Collections.Generic;

[ArtifactMeta(owner = Deck.colorless, extraGlossary = new string[] { "parttrait.brittle" })]
public class FractureDetection : Artifact
{
	public override string Description()
	{
		return "1 random enemy part is made <c=parttrait>brittle</c> at the start of the fight. <c=downside>The part is not marked as brittle until it is damaged.</c>";
	}

	public override void OnCombatStart(State state, Combat combat)
	{
		List<int> list = new List<int>();
		int num = 0;
		foreach (Part part in combat.otherShip.parts)
		{
			// num advances for every part, skipped ones included, so each stored index is the
			// part's offset from the enemy ship's x.
			if (part.type != PType.empty && part.damageModifier != PDamMod.brittle)
			{
				list.Add(num);
			}
			num++;
		}
		if (list.Count > 0)
		{
			int item = list.Random(state.rngActions);
			// Converts the offset to a world position: enemy ship at x=4 with part index 2 gives
			// worldX 6. Nothing is queued when no part qualifies.
			combat.QueueImmediate(new ABrittle
			{
				targetPlayer = false,
				worldX = combat.otherShip.x + item,
				makeTheBrittlenessInvisible = true,
				artifactPulse = Key()
			});
		}
	}
}
