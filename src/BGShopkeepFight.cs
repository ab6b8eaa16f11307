using System;

/// <summary>
/// Fighting the shopkeeper at their own station: the station's hull around the fight under a red
/// glow that pulses like an alarm, in the red of the shop's "fight me" choice.
/// </summary>
public class BGShopkeepFight : BG
{
	public override void Render(G g, double t, Vec offset)
	{
		Color col = new Color("26141c");
		Draw.Fill(col);
		BGComponents.RegularNebula(g, offset, col.gain(2));
		BGComponents.NormalStars(g, t, offset);
		BGComponents.SpaceStation(g, offset, col.gain(2.5));
		BGComponents.RegularGlowMono(g, offset, Colors.textFightShopkeep.gain(0.25 + 0.1 * Math.Sin(t * 4)));
	}
}
