/*
 * Opens a card reward screen built by CardReward.GetOffering from these settings, with no timer
 * delay. A missing battle type falls back to Normal.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ACardOffering : CardAction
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

    public override Route BeginWithRoute(G g, State s, Combat c)
    {
        timer = 0;
        return new CardReward()
        {
            cards = CardReward.GetOffering(s, amount, limitDeck, battleType ?? BattleType.Normal, rarityOverride,
                overrideUpgradeChances, makeAllCardsTemporary, inCombat, discount),
            canSkip = canSkip,
        };
    }

    public override List<Tooltip> GetTooltips(State s)
    {
        var list = new List<Tooltip>();

        list.Add(
            limitDeck != null
                ? new TTGlossary("action.cardOfferingForWho", $"<c={limitDeck.Value.Key()}>{Character.GetDisplayName(limitDeck.Value, s)}</c>")
                : new TTGlossary("action.cardOffering")
        );

        // The sign of discount picks the tooltip: negative shows a discount of its size, positive
        // an expense. Example: −1 shows discount 1, and 2 shows expensive 2.
        if (discount < 0)
        {
            list.Add(new TTGlossary("cardtrait.discount", Math.Abs(discount)));
        }
        
        if (discount > 0)
        {
            list.Add(new TTGlossary("cardtrait.expensive", discount));
        }

        if (makeAllCardsTemporary)
        {
            list.Add(new TTGlossary("cardtrait.temporary"));
        }

        return list;
    }

    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_cardOffering, amount, Colors.textMain);
    }
}
