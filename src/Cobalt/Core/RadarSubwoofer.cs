/*
 * Adds one drone damage when the drone's x equals the ship's x plus the index of the first comms
 * part. With ship x 3 and comms at index 2, only a drone at x 5 counts; with no comms the index is
 * -1 and nothing is added.
 */
namespace Cobalt.Core;

[ArtifactMeta(owner = Deck.colorless)]
public class RadarSubwoofer : Artifact
{
	public override string Name() => "RADAR SUBWOOFER";
	
    public override string Description() => "(Jupiter-exclusive artifact!)\n<c=midrow>Jupiter drones</c> do 1 more damage when directly in front of your <c=part>comms</c>.";

	public override int ModifyBaseJupiterDroneDamage(State state, Combat combat, StuffBase jupDrone)
	{
		int commsSlot = state.ship.parts.FindIndex(p => p.type == PType.comms);
		return commsSlot >= 0 && jupDrone.x == commsSlot + state.ship.x ? 1 : 0;
	}
}
