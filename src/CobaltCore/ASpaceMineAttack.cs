/*
 * Resolves a space mine hit at worldX on the player ship or the enemy. Artifacts first adjust
 * hurtAmount, which is floored at zero, then normal damage and the hit effect are applied at that
 * column.
 */
namespace CobaltCore;

public class ASpaceMineAttack : CardAction
{
	public int hurtAmount;

	public bool targetPlayer;

	public int worldX;

	public override void Begin(G g, State s, Combat c)
	{
		foreach (Artifact item in s.EnumerateAllArtifacts())
		{
			// Each artifact's modifier is added into the field itself, so the icon shown
			// afterwards reflects the adjusted amount.
			hurtAmount += item.ModifySpaceMineDamage(s, s.route as Combat, targetPlayer);
		}
		if (hurtAmount < 0)
		{
			hurtAmount = 0;
		}
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		RaycastResult ray = CombatUtils.RaycastGlobal(c, ship, fromDrone: true, worldX);
		DamageDone damage = ship.NormalDamage(s, c, hurtAmount, worldX);
		EffectSpawner.NonCannonHit(g, targetPlayer, ray, damage);
		if (!ray.hitShip)
		{
			Audio.Play(Event.Hits_HitHurt);
		}
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_hurt, hurtAmount, Colors.hurt);
	}
}
