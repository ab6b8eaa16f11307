/*
 * Gives every midrow object a bubble shield and plays a power-up sound. The tooltip highlights all
 * midrow objects and explains the shield, which AAttack removes in place of a non-piercing hit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ABubbleField : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        foreach (var item in c.stuff.Values.ToList())
        {
            item.bubbleShield = true;
        }

        Audio.Play(FSPRO.Event.Status_PowerUp);
    }

    public override List<Tooltip> GetTooltips(State s)
    {
        if (s.route is Combat combat) {
            foreach (var thing in combat.stuff.Values)
            {
                thing.hilight = 2;
            }
        }

        List<Tooltip> list = new List<Tooltip>();
        list.Add(new TTGlossary("action.bubbleField", Loc.T("actionShared.everyMidrow")));
        list.Add(new TTGlossary("midrow.bubbleShield"));
        return list;
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_bubbleField, null, Colors.textMain);
    }
}
