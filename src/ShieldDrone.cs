/*
 * Defines the shield drone. It draws its sprite flipped vertically when targeting the player. It
 * gives a list of names from which a drone name can be drawn.
 */
using System.Collections.Generic;

public class ShieldDrone : StuffBase
{
	public static List<string> droneNames = new List<string>
	{
		"isaacjr",
		"morton",
		"iggy",
		"lemmy",
		"larry",
		"ludwig",
		"wendy",
		"roy",
		"lumpy",
		"itchy",
		"stinky",
		"cheebo",
		"king",
		"scoobert",
		"chosenone",
		"namelessone",
		"numberone"
	};

	public override void Render(G g, Vec v)
	{
		DrawWithHilight(g, Spr.drones_shieldDrone, v + GetOffset(g, doRound: false), false, targetPlayer);
	}

	public override bool IsFriendly()
	{
		// A drone aimed at the player counts as friendly, because its beam only adds shield.
		return targetPlayer;
	}

	public override List<CardAction> GetActions(State s, Combat c)
	{
		// Fires a zero-damage beam from the drone's column that adds 1 shield to the ship it hits.
		return new List<CardAction>
		{
			new AAttack
			{
				isBeam = true,
				fromDroneX = x,
				targetPlayer = targetPlayer,
				damage = 0,
				status = Status.shield,
				statusAmount = 1
			}
		};
	}

	public override List<Tooltip> GetTooltips()
	{
		List<Tooltip> list = new List<Tooltip>
		{
			new TTGlossary(MKGlossary("shieldDrone"))
			{
				flipIconY = targetPlayer
			}
		};
		if (bubbleShield)
		{
			list.Add(new TTGlossary("midrow.bubbleShield"));
		}
		return list;
	}

	public override Spr? GetIcon()
	{
		return Spr.icons_shieldDrone;
	}

	public override string GetDialogueTag()
	{
		return "shieldDrone";
	}

	public override List<string> PossibleDroneNames()
	{
		return droneNames;
	}
}
