/*
 * Reverses which side midrow objects target. ADroneFlip flips every object's targetPlayer flag,
 * and ADroneFlipSingle flips one given object and bursts white smoke at it. Both halve their
 * timer.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class ADroneFlip : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        timer *= 0.5;
        // Each entry goes under the same key into a new dictionary, which replaces c.stuff; only
        // the flags change.
        Dictionary<int, StuffBase> d = new Dictionary<int, StuffBase>();
        foreach (KeyValuePair<int, StuffBase> item in c.stuff)
        {
            item.Value.targetPlayer = !item.Value.targetPlayer;
            d.Add(item.Key, item.Value);
        }

        c.stuff = d;
        Audio.Play(FSPRO.Event.Move);
    }
    
    public override List<Tooltip> GetTooltips(State s)
    {
        return new List<Tooltip> { new TTGlossary("action.droneFlip") };
    }
    
    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_droneFlip, null, Colors.textMain);
    }
}

public class ADroneFlipSingle : CardAction
{
    /// <summary>
    /// Must be assigned before Begin runs; it starts as null.
    /// </summary>
    public StuffBase thing = null!;

    public override void Begin(G g, State s, Combat c)
    {
        timer *= 0.5;
        thing.targetPlayer = !thing.targetPlayer;
        // Spawns 50 smoke particles at the object's column, with x times 16 plus a centre offset,
        // each with random jitter, velocity, lifetime and size.
        for (int i = 0; i < 50; i++) {
            PFX.combatExplosionWhiteSmoke.Add(new Particle {
                pos = new Vec(thing.x * 16, 60) + new Vec(7.5, 4) + Mutil.RandVel(),
                vel = Mutil.RandVel() * 30,
                lifetime = Mutil.NextRand() * 0.6,
                size = (3 + (Mutil.NextRand() * 8))
            });
        }
    }

    public override List<Tooltip> GetTooltips(State s)
    {
        return new List<Tooltip> { new TTGlossary("action.droneFlipSingle") };
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_droneFlip, null, Colors.textMain);
    }
}
