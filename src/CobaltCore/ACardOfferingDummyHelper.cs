/*
 * Holds the same settings as ACardOffering, but Begin only zeroes its timer and opens no route;
 * its icon shows a card image with no number.
 */
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ACardOfferingDummyHelper : CardAction
{
    public int amount = 3;
    public Deck? limitDeck = null;
    public bool canSkip = true;
    public string? scriptAfter = null;
    public BattleType? battleType = null;
    public Rarity? rarityOverride = null;
    public bool? overrideUpgradeChances = null;
    public bool makeAllCardsTemporary = false;
    public bool inCombat = false;
    public int discount;

    public override void Begin(G g, State s, Combat c)
    {
        timer = 0;
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_cardPeri, null, Colors.textMain);
    }
}
