/*
 * Overrides no Begin; it only supplies a danger icon with amount zero and a glossary tooltip.
 */
using System.Collections.Generic;

namespace CobaltCore;

public class ADanger : CardAction
{
    public override List<Tooltip> GetTooltips(State s)
    {
        return new List<Tooltip> { new TTGlossary("action.danger.desc") };
    }
    
    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_danger, 0, Colors.textMain);
    }
}
