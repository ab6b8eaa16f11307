/*
 * Defines a drone with fixed icon, sprite, dialogue tag and glossary entry, plus the bubble-shield
 * tooltip when shielded. It overrides no action methods.
 */
using System.Collections.Generic;

public class SevenDrone : StuffBase
{
	public override Spr? GetIcon()
	{
		return Spr.icons_sevenDrone;
	}

	public override string GetDialogueTag()
	{
		return "sevenDrone";
	}

	public override double GetWiggleAmount()
	{
		return 1.0;
	}

	public override double GetWiggleRate()
	{
		return 1.0;
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> list = new List<Tooltip>
		{
			new TTGlossary(MKGlossary("sevenDrone"))
		};
		if (bubbleShield)
		{
			list.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return list;
	}

	public override void Render(G g, Vec v)
	{
		DrawWithHilight(g, Spr.drones_sevenDrone, v + GetOffset(g, doRound: false), false, false);
	}
}
