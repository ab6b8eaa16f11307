/*
 * Deals hull damage equal to the target ship's corrode stacks through DirectHullDamage, then plays
 * a sound and pulses the status. The timer is doubled even if the ship is missing.
 */
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ACorrodeDamage : CardAction
{
    public bool targetPlayer;

    public override void Begin(G g, State s, Combat c)
    {
        timer *= 2.0;
        Ship ship = (targetPlayer ? s.ship : c.otherShip);
        if (ship == null)
        {
            return;
        }

        ship.DirectHullDamage(s, c, ship.Get(Status.corrode));
        Audio.Play(FSPRO.Event.Status_CorrodeHurt);
        ship.PulseStatus(Status.corrode);
    }
}
