/*
 * Sets active every part of partType on the player's ship, or on the combat opponent's ship when
 * targetPlayer is false, then plays one toggle sound. The tooltip marks the same parts for
 * highlighting instead of describing anything.
 */
using System.Collections.Generic;

public class AActivateAllParts : CardAction
{
    public bool mute;
    public bool targetPlayer = true;
    public PType partType;

    public override void Begin(G g, State s, Combat c)
    {
        List<Part> parts = (targetPlayer ? s.ship : c.otherShip).parts;
        for (int i = 0; i < parts.Count; i++)
        {
            var part = parts[i];
            if (part.type == this.partType) {
                part.active = true;
            }
        }

        Audio.Play(FSPRO.Event.TogglePart);
    }

    public override List<Tooltip> GetTooltips(State s)
    {
		Ship? ship = (s.route as Combat)?.otherShip;
        // Outside combat the route is not a Combat, so the player's ship is used even when
        // targetPlayer is false.
        if (targetPlayer || ship is null)
            ship = s.ship;



        foreach (var part in ship.parts) {
            if (part.type == this.partType) {
                part.hilightToggle = true;
            }
        }
        
        return new List<Tooltip>();
    }
}
