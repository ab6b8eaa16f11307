/*
 * Retracts the wings at turn end when energy is left over, and restores them at the next turn
 * start or at combat end. The skin string marks which parts to change: wing_player parts become
 * empty with the off skin, and parts wearing the off skin become wings again. The active flag lets
 * the restore run only after a retract, and the toggle sound plays only if some part changed.
 */
using FSPRO;

namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss }, extraGlossary = new string[] { "part.empty" })]
public class HunterWings : Artifact
{
    public bool active;

    public override string Description()
    {
        return
            "(Artemis-exclusive artifact!)\nIf you end your turn with more than 0 <c=energy>ENERGY</c>, your <c=part>wings</c> will retract and become <c=part>empty</c> until your next turn starts.";
    }

    public override void OnTurnEnd(State state, Combat combat)
    {
        if (combat.energy <= 0) return;
        // active is set even when no wing part is found, so the next restore still runs its scan.
        active = true;
        Pulse();
        bool flag = false;
        foreach (var part in state.ship.parts)
        {
            if (part.skin == "wing_player")
            {
                flag = true;
                part.type = PType.empty;
                part.skin = "wing_player_off";
            }
        }

        if (flag)
        {
            Audio.Play(Event.TogglePart);
        }
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        PutTheWingsBackToNormal(state);
    }

    public override void OnCombatEnd(State state)
    {
        PutTheWingsBackToNormal(state);
    }

    private void PutTheWingsBackToNormal(State state)
    {
        if (!active) return;
        active = false;
        bool flag = false;
        foreach (var part in state.ship.parts)
        {
            if (part.skin == "wing_player_off")
            {
                flag = true;
                part.type = PType.wing;
                part.skin = "wing_player";
            }
        }

        if (flag)
        {
            Audio.Play(Event.TogglePart);
        }
    }
}
