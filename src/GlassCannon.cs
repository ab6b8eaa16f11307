/*
 * Boss artifact giving 1 base energy while held and, at each combat start, queuing a weaken on
 * each of the player's cannon parts.
 */
using System.Linq;

[ArtifactMeta(owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss }, extraGlossary = new string[] { "parttrait.weak" }, unremovable = true)]
public class GlassCannon : Artifact
{
	public override string Description()
	{
		return "Gain 1 extra <c=energy>ENERGY</c> every turn. <c=downside>Your ship's cannons become <c=parttrait>weak</c> at the start of combat.</c>";
	}

	public override void OnReceiveArtifact(State state)
	{
		state.ship.baseEnergy++;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.baseEnergy--;
	}

	public override void OnCombatStart(State state, Combat combat)
	{
		// Select with an index pairs each part with its offset so worldX = ship.x + offset; a ship
		// at x=3 with a cannon at index 1 weakens worldX 4. Non-cannon parts produce no action.
		combat.QueueImmediate(from pair in state.ship.parts.Select((Part part, int x) => new
				{
					part = part,
					x = x
				})
			where pair.part.type == PType.cannon
			select new AWeaken
			{
				targetPlayer = true,
				worldX = state.ship.x + pair.x,
				justTheActiveOverride = true,
				artifactPulse = Key()
			});
	}
}
