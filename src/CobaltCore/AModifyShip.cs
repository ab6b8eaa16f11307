/*
 * Replaces the targeted ship's whole part list with the list Mutil.DeepCopy returns for parts,
 * instead of editing the existing parts one by one.
 */
using System.Collections.Generic;
using FSPRO;

namespace CobaltCore;

public class AModifyShip : CardAction
{
	public List<Part> parts;
	public bool targetPlayer = true;
	
	public override void Begin(G g, State s, Combat c)
	{
		Ship? ship = targetPlayer ? s.ship : c.otherShip;
		if (ship is null)
			return;
		
		ship.parts = Mutil.DeepCopy(parts);
		Audio.Play(Event.Status_PowerUp);
	}
}
