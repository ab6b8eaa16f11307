/*
 * Inserts a deep copy of part into the chosen ship's parts list at index x, so the ship never
 * shares the stored part object. An x outside 0 to Count makes List.Insert throw.
 */
namespace CobaltCore;

public class AInsertPart : CardAction
{
	public int x;

	public Part? part;

	public bool targetPlayer = true;

	public override void Begin(G g, State s, Combat c)
	{
		Ship ship = (targetPlayer ? s.ship : c.otherShip);
		if (ship != null)
		{
			ship.parts.Insert(x, Mutil.DeepCopy(part));
			Audio.Play(FSPRO.Event.Status_PowerUp);
		}
	}

	public override string GetUpgradeText(State s)
	{
		return Loc.T("action.AInsertPart.GetUpgradeText", "Install new part");
	}
}
