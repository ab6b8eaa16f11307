/*
 * Changes combat energy by changeAmount, never below zero. The sign of changeAmount picks the
 * sound and whether the good or the bad energy pulse is set.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class AEnergy : CardAction
{
	public int changeAmount;

	public override void Begin(G g, State s, Combat c)
	{
		// Example: energy 1 with changeAmount -3 gives max(-2, 0) = 0.
		c.energy = System.Math.Max(c.energy + changeAmount, 0);
		// A change of zero plays the power-down sound but sets no pulse.
		Audio.Play((changeAmount > 0) ? FSPRO.Event.Status_PowerUp : FSPRO.Event.Status_PowerDown);
		if (changeAmount < 0)
		{
			c.pulseEnergyBad = 0.5;
		}
		else if (changeAmount > 0)
		{
			c.pulseEnergyGood = 0.5;
		}
	}

	public override List<Tooltip> GetTooltips(State s)
	{
		return new List<Tooltip>
		{
			new TTGlossary((changeAmount > 0) ? "action.gainEnergy" : "action.loseEnergy", changeAmount)
		};
	}

	public override Icon? GetIcon(State s)
	{
		return new Icon(Spr.icons_energy, changeAmount, Colors.textMain);
	}
}
