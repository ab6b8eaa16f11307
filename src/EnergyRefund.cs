/*
 * Refunds 1 energy, through the combat queue, whenever the player plays a card whose energy cost
 * is 3 or more.
 */
using FSPRO;

[ArtifactMeta(owner = Deck.colorless)]
public class EnergyRefund : Artifact
{
    public override string Description()
    {
        return "Gain 1 <c=energy>ENERGY</c> every time you spend 3+ energy playing a card.";
    }

    public override void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
    {
        // A 3-cost card refunds 1 and a 2-cost card nothing; a 5-cost card still refunds only 1.
        if (energyCost >= 3)
        {
            combat.QueueImmediate(new AEnergy
            {
                changeAmount = 1,
                artifactPulse = Key()
            });
        }
    }
}
