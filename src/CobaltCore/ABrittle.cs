/*
 * Marks the part at a world column of the chosen ship as brittle, with the mark hidden if asked,
 * and halves the timer. With no part in that column, the timer is zeroed instead.
 */
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ABrittle : CardAction
{
    public int worldX;
    public bool targetPlayer;
    public bool makeTheBrittlenessInvisible;

    public override void Begin(G g, State s, Combat c)
    {
        timer *= 0.5;
        Ship shipTarget = targetPlayer ? s.ship : c.otherShip;
        var part = shipTarget.GetPartAtWorldX(worldX);
        if (part != null)
        {
            part.damageModifier = PDamMod.brittle;
            part.brittleIsHidden = makeTheBrittlenessInvisible;
            Audio.Play(FSPRO.Event.Status_PowerDown);
            return;
        }

        timer = 0;
    }
}
