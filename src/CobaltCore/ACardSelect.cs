/*
 * Opens a card browse screen over one source, with every filter and cancel option copied in.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CobaltCore;

public class ACardSelect : CardAction
{
	public CardBrowse.Source browseSource;
	public CardAction? browseAction;
	public bool includeTemporaryCards = true;
    public bool filterUnremovableAtShops = false;
    public bool? filterExhaust;
    public bool? filterRetain;
    public bool? filterBuoyant;
    public bool? filterTemporary;
    public List<Rarity> filterOutTheseRarities = new List<Rarity>();
    public int? filterMinCost;
    public int? filterMaxCost;
    public Upgrade? filterUpgrade;
    public Upgrade? filterAvailableUpgrade;
    public bool allowCancel;
    public bool allowCloseOverride;
    public int? filterUUID;
    public Card? filterCardType;

    /// <summary>
    /// Returns false so this action's timer is never skipped, even when it is the last event.
    /// </summary>
    public override bool CanSkipTimerIfLastEvent()
    {
        return false;
    }

    /// <summary>
    /// Builds the browse screen, passing the same filterOutTheseRarities list instance rather than
    /// a copy. When the filtered list is empty, no screen opens and null is returned.
    /// </summary>
    public override Route? BeginWithRoute(G g, State s, Combat c)
    {
        var cardBrowse = new CardBrowse()
        {
            mode = CardBrowse.Mode.Browse,
            browseSource = browseSource,
            browseAction = browseAction,
            filterUnremovableAtShops = filterUnremovableAtShops,
            filterExhaust = filterExhaust,
            filterRetain = filterRetain,
            filterBuoyant = filterBuoyant,
            filterTemporary = filterTemporary,
            includeTemporaryCards = includeTemporaryCards,
            filterOutTheseRarities = filterOutTheseRarities,
            filterMinCost = filterMinCost,
            filterMaxCost = filterMaxCost,
            filterUpgrade = filterUpgrade,
            filterAvailableUpgrade = filterAvailableUpgrade,
            
            filterUUID = filterUUID,
            filterCardType = filterCardType,
            
            allowCancel = allowCancel,
            allowCloseOverride = allowCloseOverride
        };
		if (cardBrowse.GetCardList(g).Count == 0)
		{
			return null;
		}

		return cardBrowse;
    }

    public override List<Tooltip> GetTooltips(State s)
    {
        List<Tooltip> list = new();
        string text;
        // Picks localized text for the browse source, with English fallbacks; an unlisted source
        // gets a placeholder.
        switch (browseSource)
        {
            case CardBrowse.Source.Deck:
                text = Loc.T("action.searchCardNew.deck", "deck");
                break;
            case CardBrowse.Source.DiscardPile:
                text = Loc.T("action.searchCardNew.discard", "discard pile");
                break;
            case CardBrowse.Source.ExhaustPile:
                text = Loc.T("action.searchCardNew.exhaust", "exhaust pile");
                break;
            case CardBrowse.Source.DrawPile:
                text = Loc.T("action.searchCardNew.draw", "draw pile");
                break;
            case CardBrowse.Source.DrawOrDiscardPile:
                text = Loc.T("action.searchCardNew.drawOrDiscard", "draw or discard piles");
                break;
            case CardBrowse.Source.Hand:
                text = Loc.T("action.searchCardNew.hand", "hand");
                break;
            default:
                text = "!!!missing string!!!";
                break;
        }
        list.Add(new TTGlossary("action.searchCardNew", text));
        return list;
    }
    
    public override Icon? GetIcon(State s)
    {
        return new Icon(Spr.icons_searchCard, null, Colors.textMain);
    }
}
