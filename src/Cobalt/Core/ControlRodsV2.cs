/*
 * When received, it takes out any ControlRods, running each one's removal hook first. At every
 * turn start it then queues an energy change that alternates with turn parity.
 */
namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Unreleased }, dontLoc = true)]
public class ControlRodsV2 : Artifact
{
    public override void OnReceiveArtifact(State s)
    {
        string artifactType = "ControlRods";
        foreach (var item in s.artifacts)
            if (item.Key() == artifactType)
                item.OnRemoveArtifact(s);
        s.artifacts.RemoveAll(r => r.Key() == artifactType);
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        // Odd turns lose one energy and even turns gain one: turn 1 gives -1, turn 2 gives +1.
        if (combat.turn % 2 == 1)
        {
            combat.QueueImmediate(new AEnergy
            {
                changeAmount = -1,
                artifactPulse = Key()
            });
        }
        else
            combat.QueueImmediate(new AEnergy
            {
                changeAmount = 1,
                artifactPulse = Key()
            });
    }
}
