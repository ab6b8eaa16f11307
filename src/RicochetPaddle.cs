/// <summary>
/// Marks incoming missiles, those targeting the player, as invincible; every other object gets null
/// from the hook.
/// </summary>
[ArtifactMeta(owner = Deck.colorless)]
public class RicochetPaddle : Artifact
{
	public override string Description()
	{
		return "When you shoot an incoming missile, turn it around instead of destroying it.";
	}

	public override bool? ModifyDroneInvincibility(State state, Combat combat, StuffBase thing)
	{
		if (thing is Missile missile && missile.targetPlayer)
		{
			return true;
		}
		return null;
	}
}
