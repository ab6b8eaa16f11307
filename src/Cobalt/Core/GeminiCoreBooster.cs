/*
 * Adds a damage delta to player attacks by chassis side: +1 on chassis_gemini, -1 on the other
 * side, and 0 for non-player attacks. Off chassis_gemini it forces attacks to stun; on it,
 * returning null leaves stun unforced.
 */
namespace Cobalt.Core;

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = new ArtifactPool[] { ArtifactPool.Boss })]
public class GeminiCoreBooster : Artifact
{
    public override string Description()
    {
        return "Requires <c=artifact>GEMINI CORE</c>.\nYour left cannon does <c=action>+1 damage</c>. Your right cannon <c=action>stuns</c>, <c=downside>but does -1 damage</c>.";
    }
    
    public override int ModifyBaseDamage(
      int baseDamage,
      Card? card,
      State state,
      Combat? combat,
      bool fromPlayer)
    {
        if (!fromPlayer)
            return 0;
        return state.ship.chassisUnder == "chassis_gemini" ? 1 : -1;
    }
    
	public override bool? ModifyAttacksToStun(State state, Combat combat)
	{
        if (state.ship.chassisUnder != "chassis_gemini")
            return true;
		return null;
	}
}
