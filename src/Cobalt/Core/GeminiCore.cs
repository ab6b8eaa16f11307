/*
 * After each card the player plays, toggles the ship's cannon and missile parts and swaps the
 * chassis art between two sides, tracking the side in leftSideIsActive for the sprite. The sprite
 * shows a side only once OnReceiveArtifact has set actuallyHaveThisArtifact; before that the plain
 * sprite is used.
 */
using System.Collections.Generic;
using FSPRO;

namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.EventOnly })]
public class GeminiCore : Artifact
{
	public bool actuallyHaveThisArtifact;
	public bool leftSideIsActive = true;

	public override string Description()
	{
		return "After you play a card, <c=keyword>toggle</c> both your active cannon and missile bay.";
	}

	public override Spr GetSprite()
	{
		if (actuallyHaveThisArtifact)
		{
			if (!leftSideIsActive)
				return Spr.artifacts_GeminiCore_right;
			return Spr.artifacts_GeminiCore_left;
		}
		return Spr.artifacts_GeminiCore;
	}

	public override void OnReceiveArtifact(State state)
    {
        actuallyHaveThisArtifact = true;
    }
	
    public override void OnPlayerPlayCard(
      int energyCost,
      Deck deck,
      Card card,
      State state,
      Combat combat,
      int handPosition,
      int handCount)
    {
        // An AdminDeployCard play flips every cannon and missile part and the chassis at once,
        // with no queued actions, and leaves leftSideIsActive unchanged.
        if (card is AdminDeployCard)
        {
            foreach (Part part in state.ship.parts)
            {
                if (part.type == PType.cannon || part.type == PType.missiles)
                    part.active = !part.active;
            }
            if (state.ship.chassisUnder == "chassis_gemini")
                state.ship.chassisUnder = "chassis_geminiB";
            else
                state.ship.chassisUnder = "chassis_gemini";
            Audio.Play(Event.TogglePart);
        }
        else
        {
            combat.Queue(new ATogglePart()
            {
                partType = PType.cannon,
                timer = 0.0
            });
            combat.Queue(new AGeminiChassisSwap(){artifactPulse = this.Key()});
            // The missile toggle waits 0.3 and is muted; it follows the cannon toggle and chassis
            // swap queued ahead of it.
            combat.Queue(new ATogglePart()
            {
                partType = PType.missiles,
                timer = 0.3,
                mute = true
            });
            // The flag flips at play time, before the queued toggles run.
            leftSideIsActive = !leftSideIsActive;
        }
    }
}
