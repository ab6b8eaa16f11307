/*
 * Grants 1 stun charge on the player's first attack each turn. count tracks attacks this turn,
 * resets at turn start and combat end, and switches the sprite to its off version once the charge
 * is spent.
 */
using System.Collections.Generic;
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class StunCalibrator : Artifact
{
    private const int TRIGGER_POINT = 1;

    public int count;

    public override string Description()
    {
        return "After your first attack each turn, gain 1 <c=status>stun charge</c>.";
    }

    public override Spr GetSprite()
    {
        // Before the first attack the normal sprite shows; afterwards the off sprite marks that
        // the charge is used.
        if (this.count < TRIGGER_POINT)
        {
            return Spr.artifacts_StunCalibrator;
        }
        return Spr.artifacts_StunCalibrator_off;
    }

    public override void OnTurnStart(State state, Combat combat)
    {
        // Resetting each turn restores the trigger for that turn's first attack.
        this.count = 0;
    }

    public override void OnPlayerAttack(State state, Combat combat)
    {
        this.count++;
        // Exact equality makes only the first attack fire: later attacks push count to 2, 3 and so
        // on without matching.
        if (this.count == TRIGGER_POINT)
        {
            this.Pulse();
            combat.QueueImmediate(new AStatus
            {
                status = Status.stunCharge,
                mode = AStatusMode.Add,
                statusAmount = 1,
                targetPlayer = true,
                artifactPulse = Key()
            });
        }
    }

    public override void OnCombatEnd(State state)
    {
        // Cleared at combat end so the next combat begins with the sprite on and the trigger
        // ready.
        this.count = 0;
    }

    public override List<Tooltip> GetExtraTooltips()
    {
        List<Tooltip> list = new List<Tooltip>();
        // Glossary passed 1, the charge granted, plus an entry for stun.
        list.Add(new TTGlossary("status.stunCharge", 1));
        list.Add(new TTGlossary("action.stun"));
        return list;
    }
}
