/*
 * Builds a card grid from one source (the deck, a combat pile, the hand or the codex), filters and
 * sorts it, and lets the player browse it, pick a card for a queued action, or choose one to
 * delete or upgrade. Render calls GetCardList every frame, rebuilds the grid-to-uuid maps, closes
 * the screen when a pick mode has nothing to pick, then draws the title, the buttons and the
 * visible cards. Picking to delete, upgrade or preview opens a sub-route stored in subRoute. While
 * subRoute is set, Render draws only the sub-route, and TryCloseSubRoute clears it. The gamepad
 * selection is saved when a sub-route opens and restored on the next frame this grid draws.
 * _listCache and _listMergeCache are buffers that are reused across calls.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using FSPRO;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

public partial class CardBrowse: Route, OnInputPhase, OnMouseDown, OnMouseDownRight
{
	/// <summary>
	/// StringEnumConverter writes these values to JSON by member name, so renaming a member changes
	/// the stored text.
	/// </summary>
	[JsonConverter(typeof(StringEnumConverter))]
	public enum SortMode
	{
		Deck,
		Name,
		Cost,
		Rarity
	}

	[JsonConverter(typeof(StringEnumConverter))]
	public enum Mode
	{
		Browse,
		DeleteCard,
		UpgradeCard
	}

	[JsonConverter(typeof(StringEnumConverter))]
	public enum Source
	{
		Deck,
		Codex,
		DrawPile,
		DiscardPile,
		ExhaustPile,
		DrawOrDiscardPile,
		Hand,
	}

	/// <summary>
	/// Sets what B or Escape does and which corner button is shown: None does nothing and shows no
	/// button, Done closes with CBResult.Done, and Cancel closes with CBResult.Cancel.
	/// </summary>
	public enum BackMode
	{
		None,
		Done,
		Cancel
	}

	// This is the cache we use for GetCardList. It resizes by itself.
	private List<Card> _listMergeCache = new (1000);
	/// <summary>
	/// GetCardList fills this with the raw source cards. In Browse mode the filters are also
	/// applied to it in place. OnMouseDown looks clicked uuids up here.
	/// </summary>
	private List<Card> _listCache = new (1000);
	/// <summary>
	/// Stands in for combat-only piles when the current route is not a Combat. It is only read.
	/// </summary>
	private List<Card> _empty = new ();
	
	/// <summary>
	/// GetBackButtonMode reads this and allowCloseOverride to choose between Done, Cancel or no
	/// back action.
	/// </summary>
	public bool allowCancel = false;
	
	public bool allowCloseOverride = false;
	
	public Mode mode = Mode.Browse;
	public Source browseSource = Source.Deck;
	/// <summary>
	/// In Browse mode, a click sets this action's selectedCard, queues it and closes the screen. If
	/// the list is empty, the screen closes at once.
	/// </summary>
	public CardAction? browseAction = null;
	public SortMode sortMode = SortMode.Deck;

	/// <summary>
	/// I.E. if it has already been unremoved at a shop.
	/// </summary>
	public bool filterUnremovableAtShops = false;

	/// <summary>
	/// A null filter is ignored. A true or false filter keeps only cards whose overridden data has
	/// that exact flag value.
	/// </summary>
	public bool? filterExhaust = null;
	public bool? filterRetain = null;
	public bool? filterBuoyant = null;
	public bool? filterTemporary = null;

	public bool includeTemporaryCards = false;
	
	/// <summary>
	/// Cards of any rarity in this list are removed. A null list removes nothing.
	/// </summary>
	public List<Rarity>? filterOutTheseRarities = null;
	/// <summary>
	/// Both cost bounds are inclusive. With min 1 and max 2, cards costing 1 or 2 stay.
	/// </summary>
	public int? filterMinCost = null;
	public int? filterMaxCost = null;
	public Upgrade? filterUpgrade = null;
	/// <summary>
	/// Keeps only cards whose meta upgradesTo contains this upgrade.
	/// </summary>
	public Upgrade? filterAvailableUpgrade = null;
	/// <summary>
	/// Removes the card with this uuid. Other cards stay.
	/// </summary>
	public int? filterUUID = null;
	/// <summary>
	/// Removes every card whose Key() matches this card's Key().
	/// </summary>
	public Card? filterCardType = null;

	/// <summary>
	/// True until the first Render, which zeroes each card's hoverAnim once.
	/// </summary>
	private bool _needsCardInit = true;
	/// <summary>
	/// The gamepad key saved when a sub-route opens. Render restores it and then clears it.
	/// </summary>
	private UIKey? _lastGpSelection = null;

	/// <summary>
	/// Toggled with T only when FeatureFlags.Debug is on. While set, cards with a null description
	/// are removed.
	/// </summary>
	private bool debugOnlyTextCards;
	public bool hideUnknownCards;

	public const int MAX_PER_ROW = 4;
	public const int ROW_HEIGHT = 90;
	public const int CARD_Y_SCREEN_MARGIN = 54;
	public const int CARD_SPACING_X = 62;

	public double scroll;
	public double scrollTarget;
	
	/// <summary>
	/// Both maps are rebuilt every Render from the sorted list and are used to find gamepad up and
	/// down neighbours. Dictionary.Add throws if two listed cards share a uuid.
	/// </summary>
	private Dictionary<Vec, int> _xyToUuid = new();
	private Dictionary<int, Vec> _uuidToXY = new();
	
	public Route? subRoute = null;

	public override bool CanBePeeked()
	{
		return true;
	}


	/// <summary>
	/// The list order sets the button order. The button at index i sits 15 + 20*i pixels below the
	/// "Sort by" label.
	/// </summary>
	public static List<SortMode> enabledSortModes = new List<SortMode> {
		SortMode.Deck,
		SortMode.Name,
		SortMode.Cost,
		SortMode.Rarity
	};
	
	/// <summary>
	/// Any value outside the four cases gets the label "???".
	/// </summary>
	public static string GetSortModeLabel(SortMode mode)
	{
		switch (mode)
		{
			case SortMode.Deck:
				return Loc.T("cardBrowse.sort.deck", "Deck");
			case SortMode.Name:
				return Loc.T("cardBrowse.sort.name", "Name");
			case SortMode.Cost:
				return Loc.T("cardBrowse.sort.cost", "Cost");
			case SortMode.Rarity:
				return Loc.T("cardBrowse.sort.rarity", "Rarity");
			default:
				return "???";
		}
	}
	
	/// <summary>
	/// The checks are independent ifs, so one box could match several of them. A card click whose
	/// uuid is not in _listCache does nothing.
	/// </summary>
	public void OnMouseDown(G g, Box b)
	{
		if(b.key is {} k && k.ValueFor(UK.card) is {} uuid && 
		   _listCache.FirstOrDefault(c => c.uuid == uuid) is { } card)
		{
			Audio.Play(Event.Click);
			// Deleting asks ConfirmCard and upgrading opens CardUpgrade; TryCloseSubRoute reads
			// their results. A card action takes the card and closes the browser; plain browsing
			// shows the card's details.
			if (mode == Mode.DeleteCard)
				OnPickDeleteCard(g, uuid);
			else if (mode == Mode.UpgradeCard)
				OnPickUpgradeCard(g, card);
			else if (browseAction != null)
			{
				OnPickCardAction(g, card, browseAction);
				// The action is already queued, so closing with Done hands control back to the
				// queue.
				g.CloseRoute(this, CBResult.Done);
			}
			else
				OnShowCardDetails(g, card);
		}
		// Each sort button carries its own SortMode as the key's value.
		if (b.key?.ValueFor(UK.cardbrowse_sort) is int sort)
		{
			Audio.Play(Event.Click);
			sortMode = (SortMode)sort;
		}
		if (b.key == UK.cardbrowse_hideUnknown)
		{
			Audio.Play(Event.Click);
			hideUnknownCards = !hideUnknownCards;
		}
		if (b.key == UK.cardbrowse_back)
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this, CBResult.Done);
		}
		if (b.key == UK.cardbrowse_cancel)
		{
			Audio.Play(Event.Click);
			g.CloseRoute(this, CBResult.Cancel);
		}
	}

	/// <summary>
	/// Right-click never deletes a card or fires browseAction. Outside upgrade mode it only opens
	/// the preview.
	/// </summary>
	public void OnMouseDownRight(G g, Box b)
	{
		if(b.key is {} k && k.ValueFor(UK.card) is {} uuid && 
		   _listCache.FirstOrDefault(c => c.uuid == uuid) is { } card)
		{
			if (mode == CardBrowse.Mode.UpgradeCard)
			{
				OnPickUpgradeCard(g, card);
			}
			else
			{
				OnShowCardDetails(g, card);
			}
		}
	}
	
	/// <summary>
	/// The key press is ignored when GetBackButtonMode returns None.
	/// </summary>
	public void OnInputPhase(G g, Box b)
	{
		//LOGIC
		if (Input.GetGpDown(Btn.B) || Input.GetKeyDown(Keys.Escape))
		{
			if (GetBackButtonMode() == BackMode.Done)
			{
				Audio.Play(Event.Click);
				g.CloseRoute(this, CBResult.Done);
			}
			else if (GetBackButtonMode() == BackMode.Cancel)
			{
				Audio.Play(Event.Click);
				g.CloseRoute(this, CBResult.Cancel);
			}
		}
	}

	private BackMode GetBackButtonMode()
	{
		
		if (mode == Mode.Browse)
		{
			// The first matching test wins. With allowCancel false, allowCloseOverride false and
			// an action set, the result is None, so the player must pick a card. With no action
			// set, the result is Done.
			return allowCancel ? BackMode.Cancel : allowCloseOverride ? BackMode.Done : browseAction != null ? BackMode.None : BackMode.Done;
		}
		
		if (mode == Mode.DeleteCard)
		{
			// Delete and upgrade modes can only be left by cancelling, and only when allowCancel
			// is set. Otherwise a card must be chosen.
			return !allowCancel ? BackMode.None : BackMode.Cancel;
		}
		
		if (mode == Mode.UpgradeCard)
		{
			return !allowCancel ? BackMode.None : BackMode.Cancel;
		}
		
		//We should not reach this far, but this is the right default
		return BackMode.Done;
	}

	public override void Render(G g)
	{
		if (subRoute != null)
		{
			subRoute.Render(g);
			return;
		}
		
		// This runs on the first frame after the sub-route is cleared. The saved key is dropped
		// even when the gamepad is not the active input.
		if (_lastGpSelection is { } uiKey)
		{
			if (Input.gamepadIsActiveInput)
			{
				Input.currentGpKey = uiKey;
			}

			_lastGpSelection = null;
		}
		
		
		if (FeatureFlags.Debug && Input.GetKeyDown(Keys.T))
		{
			debugOnlyTextCards = !debugOnlyTextCards;
		}
		
		string? howToSelectText = browseAction?.GetCardSelectText(g.state);

		List<Card> cards = GetCardList(g);
		// The codex title counts owned and released cards, not the filtered list.
		var title = mode switch
		{
			Mode.Browse => browseSource switch
			{
				Source.Deck => Loc.T("cardBrowse.title.deck", "Deck: {0} Cards", cards.Count),
				Source.DrawPile => Loc.T("cardBrowse.title.drawPile", "Draw Pile: {0} Cards", cards.Count),
				Source.DiscardPile => Loc.T("cardBrowse.title.discardPile", "Discard Pile: {0} Cards", cards.Count),
				Source.ExhaustPile => Loc.T("cardBrowse.title.exhaustPile", "Exhaust Pile: {0} Cards", cards.Count),
				Source.DrawOrDiscardPile => Loc.T("cardBrowse.title.drawAndDiscardPile", "Draw and Discard Piles: {0} Cards", cards.Count),
				Source.Hand => Loc.T("cardBrowse.title.hand", "Hand: {0} Cards", cards.Count),
				Source.Codex => Loc.T("cardBrowse.title.codex", "Codex: <c=boldPink>{0}</c> Held, <c=boldPink>{1}</c> Exist", g.state.storyVars.cardsOwned.Count, DB.releasedCards.Count),
				_ => throw new ArgumentOutOfRangeException()
			},
			Mode.DeleteCard => Loc.T("cardBrowse.title.delete", "Delete a Card"),
			Mode.UpgradeCard => Loc.T("cardBrowse.title.upgrade", "Upgrade a Card"),
			_ => throw new ArgumentOutOfRangeException()
		};

		// Pick modes close with Done when nothing qualifies. Plain browsing without an action
		// stays open even when the list is empty.
		if (mode == Mode.Browse && cards.Count == 0 && browseAction != null)
		{
			g.CloseRoute(this, CBResult.Done);
			return;
		}
		if(mode == Mode.UpgradeCard && cards.Count == 0)
		{
			g.CloseRoute(this, CBResult.Done);
			return;
		}
		if(mode == Mode.DeleteCard && cards.Count == 0)
		{
			g.CloseRoute(this, CBResult.Done);
			return;
		}
		
		_xyToUuid.Clear();
		_uuidToXY.Clear();
		for (int i = 0; i < cards.Count; i++)
		{
			// Fills rows left to right, four per row. Index 5 becomes grid cell (1, 1).
			int x = i % MAX_PER_ROW;
			int y = i / MAX_PER_ROW;
			
			cards[i].drawAnim = 1.0;
			cards[i].UpdateAnimation(g, isInHand: true);

			if (_needsCardInit)
			{
				cards[i].hoverAnim = 0;
			}
			
			Vec pos = new Vec(x, y);
			
			_xyToUuid.Add(pos, cards[i].uuid);
			_uuidToXY.Add(cards[i].uuid, pos);
		}

		_needsCardInit = false;
		// Nine cards give 3 rows * 90 - 162 = 108. A single card gives 90 - 162 = -72.
		var scrollMax = (int)Math.Ceiling((double)cards.Count / MAX_PER_ROW) * ROW_HEIGHT - 162;
		ScrollUtils.ReadScrollInputAndUpdate(g.dt, scrollMax, ref scroll, ref scrollTarget);
		var dtScroll = (int)scroll;

		Vec scrollPos = new Vec(0, dtScroll);
		
		// Gives this screen the input phase. The matching Pop is the last line of Render.
		var b = g.Push(onInputPhase: this).rect.xy;
		
		SharedArt.DrawEngineering(g);
		
		if (mode == Mode.DeleteCard)
		{
			// Adds a red overlay whose strength pulses with time, to mark delete mode.
			Draw.Fill(Colors.redd.gain(Mutil.Remap(-1, 1, 0.05, 0.1, Math.Sin(g.state.time * 4))), BlendMode.Add);
		}
		
		// dtScroll is added here, so the title scrolls with the cards.
		Draw.Text(title, b.x + 240, b.y + dtScroll + 24, color: Colors.textMain, align: torberel.text.TAlign.Center);

		if (howToSelectText != null)
		{
			Draw.Text(howToSelectText, b.x + 240, b.y + dtScroll + 34, color: Colors.textBold, align: torberel.text.TAlign.Center, maxWidth: 300);
		}
		else
		{
			// With no action prompt, shows a hint for previewing upgrades. With no platform it
			// uses the plain text. Otherwise it names the platform's button, and unknown platforms
			// fall back to the Xbox label.
			string howText = "";
			if (PlatformIcons.GetPlatform() == Platform.Null)
			{
				howText = Loc.T("cardReward.howToPreviewUpgrade");
			}
			else
			{
				string controllerButtonText;
				switch (PlatformIcons.GetPlatform())
				{
					case Platform.Xbox:
						controllerButtonText = Loc.T("controller.xbox.xMuted");
						break;
					case Platform.NX:
						controllerButtonText = Loc.T("controller.nx.x");
						break;
					case Platform.PS:
						controllerButtonText = Loc.T("controller.ps.square");
						break;
					default:
						controllerButtonText = Loc.T("controller.xbox.xMuted");
						break;
				}

				howText = Loc.T("cardReward.howToPreviewUpgrade.controller", true, controllerButtonText);
			}
			Draw.Text(howText, b.x + 240, b.y + dtScroll + 34, color: Colors.textMain.gain(0.5), align: torberel.text.TAlign.Center, maxWidth: 300);
		}
		
		// Back and Cancel share one position, and at most one of them is drawn.
		if (GetBackButtonMode() == BackMode.Done)
		{
			SharedArt.ButtonText(g, new Vec(390, 228), (UIKey)UK.cardbrowse_back, Loc.T("uiShared.btnBack"), onMouseDown: this, platformButtonHint: Btn.B, maxTextWidth: 50);
		}
		if (GetBackButtonMode() == BackMode.Cancel)
		{
			SharedArt.ButtonText(g, new Vec(390, 228), (UIKey)UK.cardbrowse_cancel, Loc.T("uiShared.btnCancel"), onMouseDown: this, platformButtonHint: Btn.B, maxTextWidth: 50);
		}

		if (browseSource == Source.Codex)
		{
			SharedArt.Checkbox(g, new Vec(390, 80), (UIKey)UK.cardbrowse_hideUnknown, Loc.T("codex.hideUnknown", "Hide Unknown"), hideUnknownCards, onMouseDown:this);
		}

		// The sort buttons are placed relative to this box. The Pop after the loop closes it.
		var boxSortBy = g.Push(rect: new(390, 100));
		Draw.Text(Loc.T("codex.sortBy", "Sort by:"), boxSortBy.rect.x, boxSortBy.rect.y + 4, color: Colors.textMain);
		
		for (int i = 0; i < enabledSortModes.Count; i++)
		{
			var thisSortMode = enabledSortModes[i];
			
			// The key's value is the SortMode as an int, and OnMouseDown casts it back.
			SharedArt.SelectButtonText(g, new Vec(y: 15 + i * 20),
				new UIKey(UK.cardbrowse_sort, (int)thisSortMode),
				GetSortModeLabel(thisSortMode), thisSortMode == sortMode, 
				onMouseDown: this
				);
		}
		
		g.Pop();
		
		foreach (var card in cards)
		{
			var gridXY = _uuidToXY[card.uuid];
			Vec pos = XYToScreenPos(gridXY);

			//If the current button selected, then keep it on screen.
			if (Input.gamepadIsActiveInput && Input.currentGpKey is {} gpKey && card.UIKey() == gpKey)
			{
				// Keeps the selected card in view. For grid row 2, pos.y is 54 + 180 = 234, so
				// scrollTarget is held within [-174, -74].
				scrollTarget = Math.Clamp(scrollTarget, -pos.y + 54 + 6, -pos.y + 160);
			}
			
			//Cull cards that are not on screen
			if (!CardIsOnScreen(pos + scrollPos)) continue;

			// In the codex, undiscovered cards raise the reticle and get null instead of this
			// browser for the two handler arguments.
			bool raiseReticle = browseSource == Source.Codex && !card.IsDiscovered(g.state);
			// An up key is given only to the card that currently holds the gamepad selection, and
			// only when a card exists directly above it.
			int? cardUpId = _xyToUuid.TryGetValue(gridXY + new Vec(0, -1), out var tempUp) ? tempUp : null;
			UIKey? upControllerKey = Input.gamepadIsActiveInput && cardUpId is not null && Input.currentGpKey == card.UIKey()
				? new UIKey(UK.card, cardUpId.Value)
				: null;
			int? cardDownId = _xyToUuid.TryGetValue(gridXY + new Vec(0, 1), out var tempDown) ? tempDown : null;
			// NO_TARGET is used when the column has nothing below. For example, with six cards the
			// card at (2, 0) has nothing below it, because row 1 holds only columns 0 and 1.
			UIKey? downControllerKey = Input.gamepadIsActiveInput
				? cardDownId is null ? (UIKey)UK.NO_TARGET : null
				: null;
			card.Render(g, pos + scrollPos, DB.fakeState, true, false, raiseReticle, false, false, true, null,
				!raiseReticle ? this : null,
				!raiseReticle ? this : null,
				null, null, null, null,
				upControllerKey,
				downControllerKey,
				null, true);
		}

		g.Pop();
	}

	static Vec XYToScreenPos(Vec xy)
	{
		// Centres four columns around x 240. Column 0 maps to 240 - 124 + 2 = 118, and column 3
		// maps to 304. Row y maps to 54 + 90*y.
		return new Vec(240 + (-2 + xy.x) * CARD_SPACING_X + 2, CARD_Y_SCREEN_MARGIN + xy.y*ROW_HEIGHT);
	}
	
	public List<Card> GetCardList(G g)
	{
		_listCache.Clear();
		var ret = _listCache;
		
		// Combat piles fall back to the empty list outside combat. Deck merges the combat piles,
		// and the codex lists every released card.
		var wholeList = browseSource switch
		{
			Source.Deck => GetMergedDeckForDisplay(g, includeTemporaryCards),
			Source.DrawPile => g.state.deck,
			Source.DiscardPile => g.state.route is Combat combat2 ? combat2.discard : _empty,
			Source.ExhaustPile => g.state.route is Combat combat1 ? combat1.exhausted : _empty,
			Source.DrawOrDiscardPile => GetDrawAndDiscardPiles(g),
			Source.Hand => g.state.route is Combat combat ? combat.hand : _empty,
			Source.Codex => DB.releasedCards,
			_ => _empty
		};
		ret.AddRange(wholeList);
		
		// Delete and upgrade filtering replace ret with a new list. In those modes _listCache
		// keeps the unfiltered source.
		if(mode == Mode.DeleteCard)
		{
			//Don't show cards that can't be removed
			ret = ret.Where(c => !c.GetDataWithOverrides(g.state).unremovableAtShops).ToList();
		}
		
		if(mode == Mode.UpgradeCard)
		{
			ret = ret.Where(card => card.IsUpgradable()).ToList();
		}

		// Each test below removes the card when it returns true. A card survives only if every
		// active filter passes.
		ret.RemoveAll(c =>
		{
			var data = c.GetDataWithOverrides(g.state);

			//Is this card visuialized with '?' and grey?
			if (hideUnknownCards && !c.IsDiscovered(g.state))
			{
				return true;
			}
			
			if (filterUnremovableAtShops && data.unremovableAtShops)
			{
				return true;
			}

			if (filterExhaust is { } exhaust && data.exhaust != exhaust)
			{
				return true;
			}

			if (filterRetain is { } retain && data.retain != retain)
			{
				return true;
			}

			if (filterBuoyant is { } buoyant && data.buoyant != buoyant)
			{
				return true;
			}

			if (filterTemporary is { } temporary && data.temporary != temporary)
			{
				return true;
			}


			if (filterOutTheseRarities?.Contains(c.GetMeta().rarity) ?? false)
			{
				return true;
			}

			if (filterMaxCost is { } max && data.cost > max)
			{
				return true;
			}
			
			if (filterMinCost is { } min && data.cost < min)
			{
				return true;
			}

			if (filterUpgrade != null && c.upgrade != filterUpgrade)
			{
				return true;
			}
			
			if (filterAvailableUpgrade != null && !c.GetMeta().upgradesTo.Contains((Upgrade)filterAvailableUpgrade!))
			{
				return true;
			}

			if (filterUUID != null && c.uuid == filterUUID)
			{
				return true;
			}

			if (filterCardType != null && c.Key() == filterCardType.Key())
			{
				return true;
			}

			if (debugOnlyTextCards && data.description == null)
			{
				return true;
			}
			
			return false;
		});

		// LINQ OrderBy is stable and each call re-sorts the whole sequence. So the last OrderBy is
		// the primary key and the earlier ones break ties. Cost mode sorts by cost, then name,
		// then uuid.
		IOrderedEnumerable<Card> orderedEnumerable = null;
		
		switch (sortMode)
		{
			case SortMode.Name:
				orderedEnumerable = ret
					.OrderBy(c => c.uuid)
					.OrderBy(c => c.GetLocName());
				break;
			
			case SortMode.Cost:
				orderedEnumerable = ret
					.OrderBy(c => c.uuid)
					.OrderBy(c => c.GetLocName())
					.OrderBy(c => c.GetData(DB.fakeState).cost);
				break;

			case SortMode.Deck:
				orderedEnumerable = ret
					.OrderBy(c => c.uuid)
					.OrderBy(c => c.GetLocName())
					.OrderBy(c => c.GetMeta().deck);
				break;

			case SortMode.Rarity:
				orderedEnumerable = ret
					.OrderBy(c => c.uuid)
					.OrderBy(c => c.GetLocName())
					.OrderBy(c => c.GetMeta().deck)
					.OrderBy(c => c.GetMeta().rarity);
				break;
			
			default: throw new ArgumentOutOfRangeException();
		}

		// Always returns a newly built list.
		ret = orderedEnumerable.ToList();
		
		return ret;
	}

	public static bool CardIsOnScreen(Vec v)
	{
		// Tests a 60 by 90 card rectangle against the screen widened by 50 pixels on every side.
		return new Rect(-50, -50, G.screenSize.x + 100, G.screenSize.y + 100).Overlaps(new (v.x, v.y, 60, 90));
	}


	private static bool IsNotTemporary(Card c)
	{
		// The temporary flag is read against DB.fakeState, not the live game state.
		return !c.GetDataWithOverrides(DB.fakeState).temporary;
	}

	[SuppressMessage("ReSharper", "UnusedParameter.Global")]
	public void OnPickDeleteCard(G g, int cardId)
	{
		// The gamepad selection is cleared while ConfirmCard is shown. Render restores it after
		// the sub-route closes.
		_lastGpSelection = Input.currentGpKey;
		Input.currentGpKey = null;
		
		subRoute = new ConfirmCard
		{
			cardId = cardId
		}; 
	}
	
	[SuppressMessage("ReSharper", "UnusedParameter.Global")]
	public void OnPickUpgradeCard(G g, Card card)
	{
		_lastGpSelection = Input.currentGpKey;
		
		// The upgrade screen receives a deep copy, so its previews do not change the listed card.
		subRoute = new CardUpgrade
		{
			cardCopy = Mutil.DeepCopy(card)
		};
	}
	
	
	[SuppressMessage("ReSharper", "UnusedParameter.Global")]
	public void OnPickCardAction(G g, Card card, CardAction ca)
	{
		// The caller closes the browser after the action is queued.
		ca.selectedCard = card;
		g.state.GetCurrentQueue().QueueImmediate(ca);
	}
	
	[SuppressMessage("ReSharper", "UnusedParameter.Global")]
	public void OnShowCardDetails(G g, Card card)
	{
		_lastGpSelection = Input.currentGpKey;
		
		subRoute = new CardUpgrade
		{
			cardCopy = Mutil.DeepCopy(card),
			isPreview = true
		};
	}

	/// <summary>
	/// Used to display only include the card pile, and hand/discard/exhaust in combat.
	/// </summary>
	List<Card> GetMergedDeckForDisplay(G g, bool includeTemporaryCards = false)
	{
		// The result is the shared _listMergeCache. The next call to this method or to
		// GetDrawAndDiscardPiles overwrites it, which is why GetCardList copies it straight away.
		_listMergeCache.Clear();
		if (includeTemporaryCards)
		{
			_listMergeCache.AddRange(g.state.deck);
			if(g.state.route is Combat c)
			{
				_listMergeCache.AddRange(c.hand);
				_listMergeCache.AddRange(c.discard);
				_listMergeCache.AddRange(c.exhausted);
			}
		}
		else
		{
			_listMergeCache.AddRange(g.state.deck.Where(IsNotTemporary));
			if (g.state.route is Combat combat)
			{
				_listMergeCache.AddRange(combat.hand.Where(IsNotTemporary));
				_listMergeCache.AddRange(combat.discard.Where(IsNotTemporary));
				_listMergeCache.AddRange(combat.exhausted.Where(IsNotTemporary));
			}
		}

		return _listMergeCache;
	}

	List<Card> GetDrawAndDiscardPiles(G g)
	{
		_listMergeCache.Clear();
		// Outside combat, only the draw deck is listed.
		_listMergeCache.AddRange(g.state.deck);
		if(g.state.route is Combat c)
		{
			_listMergeCache.AddRange(c.discard);
		}

		return _listMergeCache;
	}
	
	public override bool TryCloseSubRoute(G g, Route r, object? arg)
	{
		// A route that is not our direct sub-route is passed down to subRoute. When there is no
		// sub-route, this returns false.
		if (subRoute == r)
		{
			// Confirming an upgrade closes this browser too, and so does confirming a deletion. In
			// every case the sub-route reference is cleared so this screen renders again.
			if (r is CardUpgrade && arg is CUResult upgradeResultArg)
			{
				// A cancelled upgrade or a closed preview goes back to the list.
				if (upgradeResultArg == CUResult.Confirm)
				{
					g.CloseRoute(this);
				}
			}

			if (r is ConfirmCard && arg is CCResult ccResultArg)
			{
				if (ccResultArg == CCResult.Confirm)
				{
					g.CloseRoute(this);
				}
			}
			
			// Cleared after the close checks, so a rejected or cancelled choice shows the grid
			// again on the next frame.
			subRoute = null;
			return true;
		}
		return subRoute?.TryCloseSubRoute(g, r, arg) ?? false;
	}
}
