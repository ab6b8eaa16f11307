using System;
using System.Collections.Generic;
using System.Linq;
using torberel.text;
using Microsoft.Xna.Framework.Input;

namespace CobaltCore;

/// <summary>
/// The screen where you can pick a card at the end of combat.
/// </summary>
public class CardReward : Route, OnMouseDown, OnMouseDownRight
{
	public List<Card> cards = new();

	public double? takeCardAnimation = null;

	public bool canSkip = true;

	public CardUpgrade? ugpradePreview;

	public float upgradeChance = 0f;

	public double flourishTimer;

	public double flipFloppableCardsTimer;

	public const double INPUT_WAIT_TIME = 0.7;

	public const double FLIP_WAIT_TIME = 3;

	private bool didFirstFrame = false;

	public override bool GetShowOverworldPanels() => true;

	public override bool CanBePeeked() => true;

	/// <summary>
	/// This will generate card offerings for the player.
	/// </summary>
	/// <param name="s">State is required to find the right deck, and to add discounts</param>
	/// <param name="count">How many cards to produce</param>
	/// <param name="limitDeck">A specific deck to expliticly limit to, defaults to null</param>
	/// <param name="battleType">The battle type 'modifiers', defaults to BattleType.Normal</param>
	/// <param name="rarityOverride">If we're looking for a specific rarity, we can use this to override the rarity</param>
	/// <param name="overrideUpgradeChances">If true, no matter what, the cards will be upgraded</param>
	/// <returns>A list of unique cards</returns>
	public static List<Card> GetOffering(State s,
		int count,
		Deck? limitDeck = null,
		BattleType battleType = BattleType.Normal,
		Rarity? rarityOverride = null,
		bool? overrideUpgradeChances = null,
		bool makeAllCardsTemporary = false,
		bool inCombat = false,
		int discount = 0)
	{
		// figure out what decks the character alread owns
		List<Deck?> allowedDecks = s.characters.Select(c => c.deckType).ToList();

		// update the number of cards offered by artifacts
		foreach (Artifact item in s.EnumerateAllArtifacts())
		{
			// Artifacts may add or subtract offered cards; the total is clamped to at least one
			// afterwards, so a negative sum still yields one card.
			count += item.ModifyCardRewardCount(s, inCombat);
		}
		if (count < 1)
		{
			count = 1;
		}

		// if you've never had a peri lawless zone warning,
		// then you can't see weird cards
		bool deservesToGetWeirdCards = s.storyVars.HasEverSeen("PeriLawlessZoneWarning_1");

		// then we generate all the actual cards
		var cards = new List<Card>();
		var attempts = 100; // sanity check to break out of infinite loops
		var go = 0;
		// Runs until enough distinct cards are found or 100 tries pass, so a deck with fewer
		// matching cards than count returns a shorter list instead of looping forever.
		while (cards.Count < count && go++ < attempts)
		{
			// pick a random deck and rarity
			var deck = limitDeck ?? allowedDecks.Random(s.rngCardOfferings);
			var rarity = rarityOverride ?? GetRandomRarity(s.rngCardOfferings, battleType);

			// find all offering-able cards
			var options = DB.releasedCards
				.Where(c =>
				{
					var meta = c.GetMeta();
					if (meta.rarity != rarity) return false;
					if (deck != meta.deck) return false;
					if (meta.dontOffer) return false;
					if (meta.unreleased) return false;
					if (meta.weirdCard && !deservesToGetWeirdCards) return false;
					return true;
				})
				.ToList();

			// are there no cards to offer?
			if (options.Count == 0)
			{
				// if so, continue the loop
				continue;
			}

			// if not, create an instance of the card
			Card card = (Card)Activator.CreateInstance(options.Random(s.rngCardOfferings).GetType());

			// Avoid duplicates
			card.drawAnim = 1;
			// Rejected cards still consume an attempt, so a small pool plus a high count can end
			// before count is reached.
			if (cards.Any(c => c.GetType() == card.GetType()))
			{
				continue;
			}
			// At difficulty 1 or above the zone's upgrade chance is halved.
			card.upgrade = GetUpgrade(s.rngCardOfferings, s.map, card, s.GetDifficulty() >= 1 ? 0.5 : 1, overrideUpgradeChances);
			card.flipAnim = 1;
			cards.Add(card);
		}

		// Temporary and discount flags are applied after generation so every offered card gets
		// them regardless of which attempt produced it.
		if (makeAllCardsTemporary)
		{
			foreach (Card item in cards)
			{
				item.temporaryOverride = true;
			}
		}
		if (discount != 0)
		{
			foreach (Card item in cards)
			{
				item.discount = discount;
			}
		}

		return cards.ToList();
	}

	public void OnMouseDownRight(G g, Box b)
	{
		// Right-clicking a card opens a preview on a deep copy, so the preview screen never alters
		// the offered card.
		if (b.key?.ValueFor(UK.card) is int uuid)
		{
			Card? card = cards.FirstOrDefault(c => c.uuid == uuid);
			if (card != null)
			{
				ugpradePreview = new CardUpgrade()
				{
					cardCopy = Mutil.DeepCopy(card),
					isPreview = true
				};
			}
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		// Once a card is taken the screen is only waiting to close.
		if (takeCardAnimation != null)
			return;
		if (b.key?.ValueFor(UK.card) is int uuid && cards.FirstOrDefault(c => c.uuid == uuid) is Card card)
		{
			Audio.Play(FSPRO.Event.Click);
			TakeCard(g, card);
		}
		if (b.key == UK.cardReward_skip)
		{
			Audio.Play(FSPRO.Event.Click);
			g.CloseRoute(this);
		}
	}

	public void TakeCard(G g, Card card)
	{
		// Temporary cards only go to the hand during combat; outside combat they are neither
		// logged nor added to the deck.
		if (card.temporaryOverride == true)
		{
			// in combat, we need to send the card to the hand
			if (g.state.route is Combat combat1)
			{
				combat1.SendCardToHand(g.state, card);
				foreach (Artifact item in g.state.EnumerateAllArtifacts())
				{
					item.OnPlayerRecieveCardMidCombat(g.state, combat1, card);
				}
			}
		}
		else
		{
			Analytics.Log(g.state, "cardReward", new
			{
				card = card.Key(),
				options = cards.Select(c => c.Key())
			});
			g.state.SendCardToDeck(card, true, true);
		}
		// Moving the card below the screen starts the exit; the route closes once
		// takeCardAnimation passes 0.5 seconds.
		card.targetPos = new(G.screenSize.x / 2, G.screenSize.y + 100);
		takeCardAnimation = 0;
	}

	public override void Render(G g)
	{
		// While a preview is open it takes over rendering; the reward screen resumes when
		// TryCloseSubRoute clears it.
		if (ugpradePreview != null)
		{
			ugpradePreview.Render(g);
			return;
		}

		// An empty offering closes the screen at once, since there is nothing to pick.
		if (cards.Count == 0)
		{
			g.CloseRoute(this);
			return;
		}

		foreach (Artifact artifact in g.state.EnumerateAllArtifacts())
		{
			// Any single artifact can forbid skipping, and canSkip is never set back to true here.
			if (artifact.StopPlayerFromSkippingCardRewards())
			{
				canSkip = false;
			}
		}

		if (takeCardAnimation != null)
		{
			takeCardAnimation += g.dt;
		}
		// A null timer compares as false, so this only fires after a card was taken.
		if (takeCardAnimation > 0.5)
		{
			g.CloseRoute(this);
		}

		if (takeCardAnimation == null)
		{
			cards.FanOut(new Vec(240, 100), scale: 68, instant: (!didFirstFrame));
		}

		int n = 0;
		foreach (Card card in cards)
		{
			// Cards start animating one after another, one card every 0.05 seconds, with the first
			// three released at once.
			if (!(n++ + 3 > flourishTimer * 20.0))
			{
				card.UpdateAnimation(g);
			}
		}

		flourishTimer += g.dt;
		// Floppable cards flip every 3 seconds, except the card currently in the foreground.
		if (flipFloppableCardsTimer > FLIP_WAIT_TIME)
		{
			flipFloppableCardsTimer = 0;
			foreach (Card item in cards)
			{
				if (item.GetDataWithOverrides(g.state).floppable && !item.isForeground)
				{
					item.flipped = !item.flipped;
					item.flipAnim = 1;
				}
			}
		}
		flipFloppableCardsTimer += g.dt;

		// Only the first frame fans the cards out with animation; later frames place them
		// directly.
		if (!didFirstFrame) didFirstFrame = true;

		SharedArt.DrawEngineering(g);
		var title = Loc.T("cardReward.title", "PICK A CARD");
		Draw.Text(title, 240, 44, DB.stapler, align: TAlign.Center, color: Colors.textMain);
		if (PlatformIcons.GetPlatform() == Platform.Desktop)
		{
			string previewInfo = Loc.T("cardReward.howToPreviewUpgrade");
			Draw.Text(previewInfo, 240, 69, null, Colors.textMain.gain(0.5), align: TAlign.Center, maxWidth: 300);
		}
		else
		{
			string b = PlatformIcons.GetPlatform() switch
			{
				Platform.Xbox => Loc.T("controller.xbox.xMuted"),
				Platform.NX => Loc.T("controller.nx.x"),
				Platform.PS => Loc.T("controller.ps.square"),
				_ => Loc.T("controller.xbox.xMuted")
			};
			string previewInfo = Loc.T("cardReward.howToPreviewUpgrade.controller", true, b);
			Draw.Text(previewInfo, 240, 69, null, Colors.textMain.gain(0.5), align: TAlign.Center, maxWidth: 300);
		}

		if (canSkip && takeCardAnimation == null)
		{
			// Skip and card clicks are ignored for the first 0.7 seconds so input from the
			// previous screen cannot take a reward.
			SharedArt.ButtonText(g, new Vec(210, 205), UK.cardReward_skip, Loc.T("uiShared.btnSkipRewards"), boxColor: Colors.textMain.gain(0.5),
				onMouseDown: flourishTimer > INPUT_WAIT_TIME ? this : null);
		}
		if (!canSkip)
		{
			Vec textPos = g.Push(rect: new Rect(240, 205)).rect.xy;
			Draw.Text(Loc.T("cardReward.preventedSkip"), textPos.x, textPos.y, color: Colors.textMain.gain(.5), align: TAlign.Center);
			g.Pop();
		}

		foreach (Card card in cards)
		{
			card.Render(g,
				null,
				DB.fakeState,
				false,
				false,
				false,
				false,
				card.targetPos == card.pos,
				true,
				null,
				flourishTimer > INPUT_WAIT_TIME ? this : null,
				this
			);
		}
	}

	/// <summary>
	/// Generates a random rarity for each card,
	/// then we check going backwards
	/// for a rare, then uncommon, and then finally default to common.
	/// Biasing toward less good cards.
	/// </summary>
	private static Rarity GetRandomRarity(Rand rng, BattleType battleType)
	{
		// Weights per battle type: elite is 35/45/20 common/uncommon/rare, boss is always rare,
		// anything else is 75/20/5.
		return battleType switch
		{
			BattleType.Elite => Mutil.Roll(rng.Next(),
				(0.35, Rarity.common),
				(0.45, Rarity.uncommon),
				(0.2, Rarity.rare)),
			BattleType.Boss => Rarity.rare,

			_ => Mutil.Roll(rng.Next(),
				(0.75, Rarity.common),
				(0.2, Rarity.uncommon),
				(0.05, Rarity.rare))
		};
	}

	/// <summary>
	/// This takes a specific card, and the act we're currently on,
	/// and generates a card offering, using the chance of an upgrade,
	/// as defined per act.
	/// </summary>
	/// <param name="rng">The RNG to use to generate the offering</param>
	/// <param name="zone">The zone we're currently on, which is used to determine the upgrade chance</param>
	/// <param name="card">The card to get an upgrade for</param>
	/// <returns>The next iteration of the card</returns>
	private static Upgrade GetUpgrade(Rand rng, MapBase zone, Card card, double oddsMultiplier = 1, bool? overrideUpgradeChances = null)
	{
		var chance = zone.GetUpgradeChance() * oddsMultiplier;
		// If the we don't find the right boolean passed in, keep it random
		if (overrideUpgradeChances != null)
			chance = overrideUpgradeChances == true ? 2 : 0;

		var meta = card.GetMeta();

		// if the upgradePath = [], we should not upgrade
		if (meta.upgradesTo.Length > 0 && chance > rng.Next())
		{
			var number = rng.NextInt();
			var length = meta.upgradesTo.Length;
			// Picks one path evenly; with two paths, an int of 7 gives index 1.
			int index = number % length;
			return meta.upgradesTo[index];
		}
		return Upgrade.None;
	}

	public override bool TryCloseSubRoute(G g, Route? r, object? arg)
	{
		if (r == ugpradePreview)
		{
			ugpradePreview = null;
			return true;
		}
		return false;
	}
}

/// <summary>
/// The screen to choice upgrades for a given card.
/// Are we previewing the upgrades, or are we actually doing it?
/// </summary>
public class CardUpgrade : Route, OnInputPhase, OnMouseDown
{
	public Card cardCopy = null!;
	public double? animationTimer = null;
	public int? chosenCardIdx = null;
	public bool isPreview = false;

	private bool iHavePlayedThePoof = false;

	private const double ANIMATION_DURATION = 1.5;

	private Card topCard = null!;
	private List<Card> upgradeCards = null!;

	private ParticleSystem particles = new()
	{
		blend = BlendMode.Screen,
		gradient = new()
		{
			Colors.white,
			Colors.black,
		}
	};

	public override bool CanBePeeked() => true;

	private void FinallyReallyUpgrade(G g, Card newCard)
	{
		Analytics.Log(g.state, "upgradeCard", new
		{
			card = cardCopy.Key(),
			newCard.upgrade
		});

		// The new card takes over the old uuid after the old one is removed, so anything tracking
		// that uuid now points at the upgrade.
		g.state.RemoveCardFromWhereverItIs(cardCopy.uuid);
		newCard.uuid = cardCopy.uuid;
		if (g.state.route is Combat combat)
		{
			combat.SendCardToHand(g.state, newCard);
		}
		else
		{
			g.state.SendCardToDeck(newCard, true, true);
		}
	}

	public void LeaveScreenIfNotAlreadyExiting(G g)
	{
		// Cancelling is ignored once a choice has started its animation.
		if (animationTimer == null)
		{
			g.CloseRoute(this, CUResult.Cancel);
		}
	}

	public void OnMouseDown(G g, Box b)
	{
		// Picking a path starts the animation; OnInputPhase applies it when the animation ends.
		if (b.key?.ValueFor(UK.card_upgrade) is int idx && animationTimer == null)
		{
			Audio.Play(FSPRO.Event.Click);
			chosenCardIdx = idx;
			animationTimer = 0;
		}
		if (b.key == UK.upgradeCard_cancel)
		{
			Audio.Play(FSPRO.Event.Click);
			LeaveScreenIfNotAlreadyExiting(g);
		}
	}

	public void OnInputPhase(G g, Box b)
	{
		// The upgrade is only applied once the full 1.5 second animation has run and a choice
		// exists.
		if (animationTimer >= ANIMATION_DURATION && chosenCardIdx != null)
		{
			var newCard = upgradeCards?.ElementAtOrDefault(chosenCardIdx.Value);
			if (newCard != null)
			{
				FinallyReallyUpgrade(g, newCard);
				g.CloseRoute(this, CUResult.Confirm);
				return;
			}
		}

		if (Input.GetGpDown(Btn.B) || Input.GetKeyDown(Keys.Escape))
		{
			LeaveScreenIfNotAlreadyExiting(g);
		}
	}

	public override void Render(G g)
	{
		State s = g.state;

		// Find the the card we're upgrading
		s.FindCard(cardCopy.uuid);

		// If we haven't yet it's time to generate the cards
		if (topCard == null)
		{
			topCard = Mutil.DeepCopy(cardCopy);
			topCard.upgrade = Upgrade.None;
			topCard.isForeground = false;
			topCard.hoverAnim = 0;
			Audio.Play(FSPRO.Event.CardHandling);
		}
		// One copy per upgrade path, in the order the metadata lists them; the index matches
		// chosenCardIdx.
		if (upgradeCards == null)
		{
			upgradeCards = cardCopy.GetMeta().upgradesTo
				.Select(upgradePath => {
					Card tmpCard = Mutil.DeepCopy(cardCopy);
					tmpCard.upgrade = upgradePath;
					tmpCard.isForeground = false;
					tmpCard.hoverAnim = 0;
					return tmpCard;
				}).ToList();
		}

		// Update the animation timer
		if (animationTimer != null)
		{
			animationTimer += g.dt;
		}

		// We update the top card
		topCard.UpdateAnimation(g, true);

		// And all the upgraded cards
		for (int i = 0; i < upgradeCards.Count; i++)
		{
			// Spread out the upgrades if we aren't committing
			if (animationTimer == null)
			{
				upgradeCards.FanOut(new Vec(240, 140), scale: 68);
			}

			// If we haven't played the poof, and we're on the chosen card, play the poof
			if (chosenCardIdx == i && animationTimer > ANIMATION_DURATION / 6 && !iHavePlayedThePoof)
			{
				iHavePlayedThePoof = true;
				upgradeCards[i].UpgradeFX(particles);
			}

			// If we're on the chosen card, and our animation timer is at a certain point, commit to the choice
			if (chosenCardIdx == i && animationTimer > ANIMATION_DURATION / 2)
			{
				Vec okPos = new Vec(G.screenSize.x / 2, G.screenSize.y + 100) - new Vec(60, 80) / 2;
				if (upgradeCards[i].targetPos != okPos)
				{
					// Play the sound effect
					Audio.Play(FSPRO.Event.CardHandling);
				}
				// Move the card
				upgradeCards[i].targetPos = okPos;
			}

			// Update the rotation numbers, and then make sure this thing is visible regardless of progression toward all cards
			upgradeCards[i].UpdateAnimation(g, true);
			// Forces full visibility so upgrade cards never wait on a draw-in animation.
			upgradeCards[i].drawAnim = 1;
		}

		g.Push(onInputPhase: this);
		SharedArt.DrawCore(g, false, new());

		particles.Render(g.dt);

		if (animationTimer == null)
		{
			// Draw a title
			Draw.Text(isPreview ? Loc.T("cardUpgrade.titlePreview", "Card Upgrade Tree") : Loc.T("cardUpgrade.title", "Upgrade Card"), 240, 19, null, Colors.textBold, null, null, null, TAlign.Center, false, null, Colors.black);

			// Draw arrows
			for (int i = 0; i < upgradeCards.Count; i++)
			{
				Card iterationCard = upgradeCards[i];
				// The first arrow uses the normal box color, every other one a fixed red tone.
				Draw.Sprite(Spr.panels_upgrade_arrow, iterationCard.pos.x + 20, iterationCard.pos.y - 20, color: i == 0 ? Colors.buttonBoxNormal : new("cc3868"));
			}
		}

		if (chosenCardIdx == null)
		{
			topCard.Render(g,
				G.screenSize / 2 - new Vec(29, 100),
				DB.fakeState,
				false,
				false,
				false,
				topCard.upgrade == cardCopy.upgrade);
		}

		for (int i = 0; i < upgradeCards.Count; i++)
		{
			Card iterationCard = upgradeCards[i];
			if (chosenCardIdx == null || chosenCardIdx == i)
			{
				iterationCard.Render(g,
					null,
					DB.fakeState,
					false,
					false,
					false,
					iterationCard.upgrade == cardCopy.upgrade,
					false,
					false,
					new UIKey(UK.card_upgrade, i),
					!animationTimer.HasValue && !isPreview ? this : null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					null,
					!animationTimer.HasValue);
			}
		}

		if (animationTimer == null)
		{
			SharedArt.ButtonText(g, new Vec(210, 230), UK.upgradeCard_cancel, Loc.T(isPreview ? "uiShared.btnBack" : "uiShared.btnCancel"),
				onMouseDown: this,
				platformButtonHint: Btn.B,
				maxTextWidth: 50);
		}

		g.Pop();
	}
}
