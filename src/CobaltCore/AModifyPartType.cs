/*
 * Turns the leftmost part of the targeted ship whose type equals originalPartType into
 * newPartType, and also sets its skin when one is given. The power-up sound plays even when no
 * part matched.
 */
using FSPRO;

namespace CobaltCore;

public class AModifyPartType : CardAction
{
	public PType originalPartType;
	public PType newPartType;
	public string? skin;
	public bool targetPlayer = true;
	
	public override void Begin(G g, State s, Combat c)
	{
		Ship? ship = targetPlayer ? s.ship : c.otherShip;
		if (ship is null)
			return;
		
		var originalPartIndex = FindOriginalPartIndex(ship);
		if (originalPartIndex != -1)
		{
			ship.parts[originalPartIndex].type = newPartType;
			if (skin is not null)
				ship.parts[originalPartIndex].skin = skin;
		}
		Audio.Play(Event.Status_PowerUp);
	}

	/// <summary>
	/// FindIndex returns -1 when no part has originalPartType, and Begin then changes nothing.
	/// </summary>
	public int FindOriginalPartIndex(Ship ship) => ship.parts.FindIndex(p => p.type == originalPartType);
}
