/*
 * Defines game artifacts, mostly boss and daily-mode ones, each overriding Artifact hooks (turn
 * start, combat start and end, pickup, removal, card play, draw, hull loss) to queue actions or to
 * edit the ship, deck and crew directly. Pickup effects run once in OnReceiveArtifact, and the
 * ones that raise a base stat lower it again in OnRemoveArtifact. Running state sits in public
 * fields (a flag, a counter, points, a difficulty) that the hooks change and that the sprite,
 * display number or tooltips read. Two CardAction classes act as browse actions for card-select
 * screens and change the picked card.
 */
using System;
using System.Collections.Generic;
using System.Linq;

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, owner = Deck.peri, extraGlossary = ["status.powerdriveAlt"])]
public class BerserkerDrive : Artifact
{
	public override string Description()
	{
		return "At the start of combat, gain 1 <c=status>POWERDRIVE</c>. <c=downside>On the second turn of combat, your enemy also gains 1 <c=status>POWERDRIVE</c>.";
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		// Turn 1 gives the player the status and turn 2 gives it to the enemy, so every combat
		// hands each side one stack, one turn apart.
		if (combat.turn == 1)
		{
			combat.QueueImmediate(new AStatus
			{
					status = Status.powerdrive,
					statusAmount = 1,
					targetPlayer = true,
					artifactPulse = Key()
			});
		}
		if (combat.turn == 2)
		{
				combat.QueueImmediate(new AStatus
					{
						status = Status.powerdrive,
						statusAmount = 1,
						targetPlayer = false,
						artifactPulse = Key()
					});
		}
	}
}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, owner = Deck.colorless)]
public class HiFreqIntercom : Artifact
{
	private const int AMOUNT = 2;
	public override string Description()
	{
		return "Draw <c=card>+2 cards</c> every turn. <c=downside>You are offered 1 less card in post-battle card rewards. You may no longer skip any card rewards.</c>";
	}

	public override void OnReceiveArtifact(State state)
	{
		// Changing baseDraw here and undoing it in OnRemoveArtifact keeps the two hooks symmetric,
		// so removing the artifact restores the old draw.
		state.ship.baseDraw += AMOUNT;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.baseDraw -= AMOUNT;
	}

	public override int ModifyCardRewardCount(State state, bool inCombat) {
		// Rewards offered during combat keep their count; only rewards outside combat lose one
		// option.
		if (inCombat) return 0;
		return -1;
	}

	public override bool StopPlayerFromSkippingCardRewards() {
		return true;
	} 
	
}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, owner = Deck.goat)]
public class SalvageArm : Artifact
{
	public override string Description()
	{
		return "Gain 1 <c=energy>ENERGY</c> every time you destroy a midrow object.";
	}

	public override void OnPlayerDestroyDrone(State state, Combat combat)
	{
		// Runs once for every OnPlayerDestroyDrone call, so destroying two objects gives 2 energy.
		combat.QueueImmediate(new AEnergy {
			changeAmount = 1,
			artifactPulse = Key()
		});
	}
}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, owner = Deck.eunice)]
public class ThermoReactor : Artifact
{
	public override string Description()
	{
		return "Gain 1 extra <c=energy>ENERGY</c> every turn. <c=downside>Gain 1 heat each turn.</c>";
	}
	public void HeyItsAnotherLocalLocStringLocation() {
		Loc.T("artifact.ThermoReactor.desc.alt", "Overheating does +1 hull damage to you.");
	}

	public override void OnReceiveArtifact(State state)
	{
		// Paired with the decrement in OnRemoveArtifact, so the energy bonus only lasts while the
		// artifact is held.
		state.ship.baseEnergy++;
	}

	public override void OnRemoveArtifact(State state)
	{
		state.ship.baseEnergy--;
	}

	public override void OnTurnStart(State state, Combat combat)
		  {
				// Unlike the other artifacts here, it sets no artifactPulse and uses a zero timer,
				// and it runs on every turn with no turn check.
				combat.QueueImmediate(new AStatus
				{
						status = Status.heat,
						statusAmount = 1,
						targetPlayer = true,
						timer = 0.0
				});
		  }
}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, extraGlossary = ["part.empty"], owner = Deck.hacker)]
public class TridimensionalCockpit : Artifact
{
	public override string Description()
	{
		return "Permanently replace your cockpit with empty scaffolding. <c=downside>Lose half your max hull on pickup.</c>";
	}

	public override void OnReceiveArtifact(State state)
	{
		// Picks a scaffold skin from the chassis first, then from the ship key, and uses plain
		// "scaffolding_tridim" for any other ship.
		var skin = state.ship.chassisUnder == "chassis_gemini" ? "scaffolding_tridim_pink" : state.ship.key == "ares" ? "scaffolding_tridim_red" : state.ship.key == "boat" ? "scaffolding_tridim_tiderunner" : state.ship.key == "jupiter" ? "scaffolding_tridim_jupiter" : "scaffolding_tridim";

		// Every cockpit part is changed, not just the first one, and each loses its damage
		// modifier along with its type.
		foreach (Part part in state.ship.parts)
		{
			if (part.type == PType.cockpit)
			{
				part.type = PType.empty;
				part.skin = skin;
				part.damageModifier = PDamMod.none;
			}
		}
		
		// Rounds half of max hull up: 11 max hull becomes ceil(5.5) = 6, and 1 becomes 1. The
		// clamp to at least 1 only acts when max hull was already 0 or lower.
		int res = (int)Math.Ceiling((double)state.ship.hullMax / 2);
		if (res < 1) res = 1;
		state.ship.hullMax = res;
		// Current hull is cut only when it would exceed the new maximum, so damage already taken
		// still counts.
		if (state.ship.hull > res) state.ship.hull = res;
	}
}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, owner = Deck.catartifact)]
public class SummonControl : Artifact
{
	public override string Description()
	{
		return "After every battle, you may choose a <c=cardtrait>temporary</c> card in your deck to become permanent.";
	}

	public override void OnCombatEnd(State state)
	{
		// Adds the select screen to the rewards queue instead of the combat queue, so it runs with
		// the post-battle rewards after every combat.
		state.rewardsQueue.QueueImmediate(new ACardSelect() {
			browseAction = new ChooseACardToMakePermanent(),
			browseSource = CardBrowse.Source.Deck,
			filterTemporary = true,
			allowCloseOverride = true
		});
	}

}

public class ChooseACardToMakePermanent : CardAction
{
	public override void Begin(G g, State s, Combat c)
	{
		// selectedCard stays null when nothing was picked, and then nothing changes.
		Card card = this.selectedCard;
		if (card != null)
		{
			// Clearing temporaryOverride is what makes a card permanent here. Cards that are
			// temporary for another reason are unaffected by this line.
			card.temporaryOverride = false;
		}
	}
 
	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.ChooseACardToMakePermanent.GetCardSelectText", "Pick a <c=cardtrait>temporary</c> card. It becomes permanent.");
	}
}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, owner = Deck.shard)]
public class ZeroDoubler : Artifact
{
	/// <summary>
	/// Public and mutable, so it persists with the artifact; it is true from the first qualifying
	/// play until OnTurnEnd or OnCombatEnd clears it.
	/// </summary>
	public bool alreadyActivated = false;

	public override string Description()
	{
		return "Each turn, the first time you play a 0-cost card, do its actions twice.";
	}

	public override Spr GetSprite()
	{
		// The sprite shows the off state once the doubling has been used this turn.
		return this.alreadyActivated ? Spr.artifacts_ZeroDoubler_off : Spr.artifacts_ZeroDoubler;
	}

	public override void OnPlayerPlayCard(int energyCost, Deck deck, Card card, State state, Combat combat, int handPosition, int handCount)
	{
		// The check uses the energy actually paid, so a card that cost 0 after reductions also
		// qualifies, but only the first such play each turn.
		if(energyCost == 0 && !alreadyActivated) 
		{
			alreadyActivated = true;
			Pulse();
			// Re-queues a deep copy of each action, so the second run does not share state with
			// the first. AEndTurn is skipped so the doubling cannot end the turn twice. Queue
			// appends the copies after whatever is already queued.
			foreach (CardAction item in card.GetActionsOverridden(state, combat))
			{
				if(item is not AEndTurn) combat.Queue(Mutil.DeepCopy(item));
			}
		}
	}

	public override void OnTurnEnd(State state, Combat combat)
	{
		this.alreadyActivated = false;
	}

	public override void OnCombatEnd(State state)
	{
		this.alreadyActivated = false;
	}

}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, owner = Deck.riggs)]
public class Flywheel : Artifact
{
	public int counter = 0;
	private const int GOAL = 10;

	public override string Description()
	{
		return "Every <c=keyword>10th</c> time you draw a card, gain 1 <c=energy>ENERGY</c>.";
	}

	/// <summary>
	/// Shows the progress toward the next energy, which runs from 0 to 9 between calls.
	/// </summary>
	public override int? GetDisplayNumber(State s) {
		return counter;
	}

	public override void OnDrawCard(State state, Combat combat, int count)
	{
		// count can be above 1 for multi-card draws, so two checks follow. Counter 8 plus 13 draws
		// gives 21, then 11 after the first gain, then 1 after the second: 2 energy. Each call
		// grants at most two.
		counter += count;
		if (counter >= GOAL)
		{
			counter -= GOAL;
				combat.QueueImmediate(new AEnergy
				{
					changeAmount = 1,
					artifactPulse = Key()
				});
		}

		if (counter >= GOAL)
		{
			counter -= GOAL;
				combat.QueueImmediate(new AEnergy
				{
					changeAmount = 1,
					artifactPulse = Key()
				});
		}
	}
}

[ArtifactMeta(pools = [ArtifactPool.Boss], unremovable = true, extraGlossary = ["cardtrait.buoyant"], owner = Deck.hacker)]
public class LightspeedBootDisk : Artifact	
{
	public override string Description()
	{
		return "On the first turn of battle, draw 1 extra card and gain 1 extra <c=energy>ENERGY</c>.\nOn pickup, choose a card that is not <c=cardtrait>buoyant</c> in your deck. It gains <c=cardtrait>buoyant</c>.";
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		// Only turn 1 gets the extra card and energy, on top of the normal draw and energy.
		if (combat.turn == 1)
		{
			combat.QueueImmediate(new AEnergy {
				changeAmount = 1,
				artifactPulse = Key()
			});
			combat.QueueImmediate(new ADrawCard {
				count = 1
			});
		}
	}

	public override void OnReceiveArtifact(State state)
	{
		// GetCurrentQueue is used because pickup may happen inside or outside combat. The select
		// screen goes first, and AForceShuffle is appended after it so the shuffle follows the
		// pick.
		state.GetCurrentQueue().QueueImmediate(new ACardSelect() {
			browseAction = new CardSelectAddBuoyantForever(),
			browseSource = CardBrowse.Source.Deck,
			filterBuoyant = false
		}); 
		state.GetCurrentQueue().Queue(new AForceShuffle());
	}
}

public class CardSelectAddBuoyantForever : CardAction
{
	public override Route BeginWithRoute(G g, State s, Combat c)
	{
		Card card = selectedCard;
		if (card != null)
		{
			// Setting both the permanent flag and the override makes buoyant stay on the card. The
			// ShowCards route then shows the player which card changed.
			card.buoyantOverrideIsPermanent = true;
			card.buoyantOverride = true;
			return new ShowCards {
				messageKey = "showcards.addedBuoyant",
				cardIds = new(){card.uuid}
			};
		}
		// A null route when nothing was picked means no follow-up screen.
		return null;
	}

	public override string GetCardSelectText(State s)
	{
		return Loc.T("action.CardSelectAddBuoyantForever.GetCardSelectText", "Select a card to add <c=cardtrait>buoyant</c> to, forever.\n(<c=cardtrait>Buoyant</c> cards are always drawn first at the start of combat!)");
	}
}

[ArtifactMeta(pools = [ArtifactPool.EventOnly], unremovable = true, owner = Deck.colorless)]
public class BrokenGlasses : Artifact
{
	public override string Description()
	{
		return "Gain 1 extra <c=energy>ENERGY</c> every turn. <c=downside>Repair yards are empty. Why did you do that?</c>";
	}

	public override void OnReceiveArtifact(State state)
	{
		// Energy is raised on pickup with no matching OnRemoveArtifact, so the bonus stays even if
		// the artifact leaves the list.
		state.ship.baseEnergy++;
		Cheevos.TryCheevo(state, "BEAT_SHOPKEEP");
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyModeTracker : Artifact	
{
	/// <summary>
	/// Running score for the daily run. It can go negative, since turns and hull loss subtract with
	/// no floor.
	/// </summary>
	public int points = 0;

	private const int ENEMYPOINTS = 10;
	private const int ELITEPOINTS = 20;
	private const int BOSSPOINTS = 50;
	
	public override string Name()
	{
		return "DAILY MODE";
	}
	public override string Description()
	{
		return "";
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		List<Tooltip> list = new List<Tooltip>();
		// Placeholder {0} is the current score and {1} to {3} are the three fight rewards,
		// matching the order of the object array.
		list.Add(new TTText(Loc.T("artifact.DailyModeTracker.descReal", "Gain {1} / {2} / {3} points for every normal / elite / boss fight you defeat.\n<c=downside>Lose 1 point every turn.</c>\n<c=downside>Lose 3 points for every hull lost.</c>\nDouble your points if you win the run.\n<c=white>CURRENT POINTS:</c>\n<c=keyword>{0}</c>", new object[]{
			this.points, ENEMYPOINTS, ELITEPOINTS, BOSSPOINTS
		})));
		return list;
	}

	public override void OnCombatEnd(State state)
	{
		// Scores by the kind of the current map node when combat ends. Boss fights add 50, and in
		// the final zone the whole total is doubled after adding: 120 points becomes 340. Elites
		// add 20, and normal or unset battle types add 10. Combat at a shop node adds 50 and
		// combat at an event node adds 10.
		if(state.map.GetCurrent().contents is MapBattle b) {
			if(b.battleType == BattleType.Boss) {
				this.points += BOSSPOINTS;
				if(state.map.IsFinalZone()) {
					this.points *= 2;
				}
			} else if(b.battleType == BattleType.Elite) {
				this.points += ELITEPOINTS;
			} else if(b.battleType == BattleType.Normal || b.battleType == default) {
				this.points += ENEMYPOINTS;
			}
		} else if(state.map.GetCurrent().contents is MapShop) {
			this.points += BOSSPOINTS;
		} else if(state.map.GetCurrent().contents is MapEvent) {
			this.points += ENEMYPOINTS;
		}
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		this.points -= 1;
	}

	public override void OnPlayerLoseHull(State state, Combat combat, int amount)
	{
		// Each hull point lost costs 3, so losing 4 hull in one hit subtracts 12.
		this.points -= amount * 3;
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyShuffler : Artifact	
{
	public override string Name()
	{
		return "DAILY MODIFIER: SHUFFLER";
	}
	public override string Description()
	{
		return "Your ship's parts are shuffled at the start of every fight.";
	}

	public override void OnCombatStart(State state, Combat combat)
	{
		// Queued at the start of every combat, so the part order changes again for each fight.
		combat.QueueImmediate(new AShuffleShip {
			targetPlayer = true
		});
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyHealthEmUp : Artifact	
{
	private const int AMOUNT = 8;
	public override string Name()
	{
		return "DAILY MODIFIER: SWORD AND SHIELD";
	}
	public override string Description()
	{
		return "Gain <c=keyword>+8</c> <c=hull>max hull</c>. <c=downside>All enemies gain 1 <c=status>POWERDRIVE</c>.";
	}

	public override void OnReceiveArtifact(State state)
	{
		// Raises both max and current hull, so the amount of missing hull stays the same.
		state.ship.hullMax += AMOUNT;
		state.ship.hull += AMOUNT;
	}

	public override void OnCombatStart(State state, Combat combat)
	{
		// Targets the enemy side once per combat start, with no artifact pulse.
		combat.QueueImmediate(new AStatus {
			targetPlayer = false,
			status = Status.powerdrive,
			statusAmount = 1
		});
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyScaffold : Artifact	
{
	public override string Name()
	{
		return "DAILY MODIFIER: SCAFFOLDS";
	}
	public override string Description()
	{
		return "Two scaffolds are added to the center of your ship.";
	}
	public override void OnReceiveArtifact(State state)
	{
		int middleIndex;
		// Middle index rounds up. With 5 parts, ceil(2.5) = 3, and both inserts at index 3 leave
		// the two scaffolds at positions 3 and 4. With 0 parts they go at 0.
		middleIndex = (int)Math.Ceiling(state.ship.parts.Count/2.0);
		var part = new Part() {
			type = PType.empty,
			skin = "scaffolding"
		};
		if(state.ship.key == "boat"){
			part = new Part() {
			type = PType.empty,
			skin = "scaffolding_boat"
		};
		}
		// Each insert gets its own deep copy, so the two scaffold parts are separate objects.
		state.ship.parts.Insert(middleIndex, Mutil.DeepCopy(part));
		state.ship.parts.Insert(middleIndex, Mutil.DeepCopy(part));
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyBossBinaryStar : Artifact	
{
	public override string Name()
	{
		return "DAILY MODIFIER: BINARY BOSSES";
	}
	public override string Description()
	{
		return "All boss encounters are fought in a Binary Star system.";
	}

	public override void OnCombatStart(State state, Combat combat)
	{
		if(state.map.GetCurrent().contents is MapBattle b) {
			if(b.battleType == BattleType.Boss) {
				// Only boss battles get the modifier. It replaces any modifier the combat already
				// had, and its background override is applied as well.
				combat.modifier = new MBinaryStar();
				combat.modifier.GetCombatStartActions(state, combat);
				combat.bg = combat.modifier.BGOverride();
			}
		}
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyThinDeck : Artifact	
{
	/// <summary>
	/// Sample instances used only for type comparison. A deck card matches when its exact runtime
	/// type equals one of these.
	/// </summary>
	private List<Card> replaceThese = new()
	{
		new CannonColorless(),
		new DodgeColorless(),
		new BasicShieldColorless(),
		new DroneshiftColorless()
	};


	public override string Name()
	{
		return "DAILY MODIFIER: THIN DECK";
	}
	public override string Description()
	{
		return "All <c=colorless>basic</c> cards are removed from your deck. <c=downside>Gain a <c=card>Corrupted Core</c>.";
	}

	public override void OnReceiveArtifact(State state)
	{
		List<Card> removeThese = new();
		// Matches are gathered first and removed afterward, since removing from state.deck inside
		// its own foreach would break the enumeration. Every copy of a matching type is removed.
		foreach(Card card in state.deck) {
			if(replaceThese.Any(bannedCard => bannedCard.GetType() == card.GetType()))
				removeThese.Add(card);
		}
		foreach(var card in removeThese) {
			state.deck.Remove(card);
		}
		state.deck.Add(new CorruptedCore());
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyCorrupted : Artifact
{
	public override string Name()
	{
		return "DAILY MODIFIER: CORE CORRUPTION";
	}
	public override string Description()
	{
		return "<c=downside>Gain two <c=card>Corrupted Cores</c>.";
	}

	public override void OnReceiveArtifact(State state)
	{
		state.deck.Add(new CorruptedCore());
		state.deck.Add(new CorruptedCore());
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyAdjustedMindset : Artifact	
{
	/// <summary>
	/// Cards of these exact types keep their place, and every other deck card gets replaced.
	/// </summary>
	private List<Card> dontReplaceThese = new()
	{
		new CannonColorless(),
		new DodgeColorless(),
		new BasicShieldColorless(),
		new DroneshiftColorless(),
		new CorruptedCore()
	};


	public override string Name()
	{
		return "DAILY MODIFIER: ADJUSTED MINDSET";
	}
	public override string Description()
	{
		return "Your crew's starter cards are replaced with random common cards.";
	}

	public override void OnReceiveArtifact(State state)
	{
		List<Card> replaceThese = new();
		List<Card> replacements = new();
		// Replacements are chosen while the deck is being read but added only after all the
		// removals, so the new cards are never picked up as cards to replace.
		foreach(Card card in state.deck) {
			if(dontReplaceThese.Any(bannedCard => bannedCard.GetType() == card.GetType())) continue;
			replaceThese.Add(card);
			replacements.Add(GetReplacementCard(state, card));
		}
		foreach(var card in replaceThese){
			state.deck.Remove(card);
		}
		foreach(var card in replacements){
			state.deck.Add(card);
		}
	}

	private Card GetReplacementCard(State s, Card originalCard){
		int num = 1;
		List<Card> list = [];
		int maxAttempts = 30;
		int attempts = 0;
		// Tries up to 30 times. The pool holds released cards of the original's deck and rarity
		// that are offerable and of a different type. The first attempt that finds a non-empty
		// pool returns a random pick from it using the card-offering RNG, carrying over the
		// original's upgrade.
		while(list.Count < num && attempts++ < maxAttempts) {
			Deck cardDeck = originalCard.GetMeta().deck;
			Rarity rarity = originalCard.GetMeta().rarity;
			List<Card> list2 = DB.releasedCards.Where(delegate(Card c) {
				CardMeta cardMeta = c.GetMeta();
				switch(cardMeta.rarity) {
					// The first case rejects a rarity mismatch. The next four cases share one
					// return false, so a deck mismatch, dontOffer, unreleased or the same type
					// also reject.
					case var rarity2 when rarity2 != rarity: return false;
					case var _ when !(cardDeck == cardMeta.deck):
					case var _ when cardMeta.dontOffer:
					case var _ when cardMeta.unreleased:
					case var _ when c.GetType() == originalCard.GetType(): return false;
					default: return true;
				}
			}).ToList();
			if(list2.Count() != 0) {
				Card card = (Card)Activator.CreateInstance(list2.Random(s.rngCardOfferings).GetType());
				card.drawAnim = 1;
				if(!list.Any(delegate(Card c) {
					return c.GetType() == card.GetType();
				})) {
					card.upgrade = originalCard.upgrade;
					return card;
				}
			}
		}
		// Reached only when every attempt found an empty pool; the fallback is a basic cannon.
		return new CannonColorless();
	}
}

[ArtifactMeta(pools = [ArtifactPool.DailyOnly], unremovable = true, owner = Deck.colorless)]
public class DailyJustOneCharacter : Artifact	
{
	public override string Name()
	{
		return "DAILY MODIFIER: SOLO RUN";
	}
	public override string Description()
	{
		return "One crewmate only.";
	}

	public override void OnReceiveArtifact(State state)
	{
		List<Card> dontRemoveThese = new()
	{
		new CannonColorless(),
		new DodgeColorless(),
		new BasicShieldColorless(),
		new DroneshiftColorless(),
		new CorruptedCore()
	};

		// Shuffles a copy with an offshoot of the event RNG. The first character in that order is
		// kept, and every later one is removed along with its non-basic cards. At least one
		// character is needed, because options[0] is read below.
		List<Character> options = state.characters.Shuffle(state.rngCurrentEvent.Offshoot()).ToList();
		int counter = 0;
		foreach(Character option in options) {
			if(counter > 0) {
				state.deck.RemoveAll(card => { 
					return card.GetMeta().deck == option.deckType && !dontRemoveThese.Any(bannedCard => bannedCard.GetType() == card.GetType());
				});
				state.characters.Remove(option);
			}
			counter++;
		}
		Deck playerDeck = options[0].deckType.GetValueOrDefault();
		// After the loop counter equals the crew size, so this makes it the number of removed
		// characters.
		counter--;
		// Adds one more copy of the kept character's starter set for each removed crewmate: three
		// crew gives two extra sets. When the kept deck is colorless, each round also adds two
		// random common colorless cards.
		for(int i = counter; i > 0; i--) {
			foreach(Card card in StarterDeck.starterSets[playerDeck].cards){
				state.deck.Add(card.CopyWithNewId());
			}
			if(playerDeck == Deck.colorless) {
				var cards = DB.releasedCards.Where(delegate(Card c) {
					CardMeta cardMeta = c.GetMeta();
					switch(cardMeta.rarity) {
						// Any rarity other than common is rejected. The remaining cases reject a
						// deck mismatch, dontOffer or unreleased cards.
						case not Rarity.common: return false;
						case var rarity2 when !(playerDeck == cardMeta.deck):
						case Rarity.common or Rarity.uncommon or Rarity.rare when cardMeta.dontOffer:
						case Rarity.common or Rarity.uncommon or Rarity.rare when cardMeta.unreleased: return false;
						default: return true;
					}
				}).ToList();
				if(cards.Count() != 0) {
					Card card = (Card)Activator.CreateInstance(cards.Random(state.rngCardOfferings.Offshoot()).GetType());
					state.deck.Add(card);
					card = (Card)Activator.CreateInstance(cards.Random(state.rngCardOfferings.Offshoot()).GetType());
					state.deck.Add(card);
				}
			}
		}
	}
}

[ArtifactMeta(unremovable = true, owner = Deck.colorless, pools = [ArtifactPool.EventOnly])]
public class HARDMODE : Artifact
{

	/// <summary>
	/// Ranges over MIN_DIFFICULTY to MAX_DIFFICULTY, and each level adds to the effects of the
	/// levels below it.
	/// </summary>
	public int difficulty = 3;

	public const int MIN_DIFFICULTY = 1;
	public const int MAX_DIFFICULTY = 3;

	public override Spr GetSprite()
	{

		// Levels 1 and 2 have their own sprites, and 3 or any other value uses the base sprite.
		return this.difficulty switch
		{
			1 => Spr.artifacts_HARDMODE_hard,
			2 => Spr.artifacts_HARDMODE_harder,
			_ => Spr.artifacts_HARDMODE,
		};
	}

	public override string Name()
	{
		return "HARDMODE";
	}

	public override string Description()
	{
		return "";
	}

	public override void OnReceiveArtifact(State state)
    {
		// Level 1 adds a basic cannon and costs 1 max and current hull. Level 2 also adds a
		// permanent Corrupted Core, costs 2 more hull and cuts boss-kill hull gain by 1.
		if(difficulty >= MIN_DIFFICULTY) {
				state.SendCardToDeck(new CannonColorless(), false, true);
				state.ship.hull -= 1;
				state.ship.hullMax -= 1;
		}
		if(difficulty >= 2) {
				state.SendCardToDeck(new CorruptedCore() {
				temporaryOverride = false
			}, false, true);
			state.ship.hull -= 2;
			state.ship.hullMax -= 2;
			state.ship.hpGainFromBossKills -= 1;
		}
		if(difficulty >= MAX_DIFFICULTY) {
			// Level 3 sets hull to half of the already reduced max, rounding up: 11 max gives 5.5,
			// which becomes 6.
			state.ship.hull = (int)Math.Round((double)state.ship.hullMax / 2, MidpointRounding.ToPositiveInfinity);
		}
    }

	public override void OnTurnStart(State state, Combat combat)
	{
		// i counts part positions, so ship.x + i is the world column of each cockpit part that the
		// status targets.
		var i = 0;
		if(difficulty >= MIN_DIFFICULTY && combat.turn == 1) {
			foreach (Part item in state.ship.parts)
			{
				if (item.type == PType.cockpit)
				{
					// Below MAX_DIFFICULTY each cockpit is weakened, and at the maximum it becomes
					// brittle. This happens on turn 1 only.
					combat.QueueImmediate(difficulty < MAX_DIFFICULTY ? new AWeaken {
						targetPlayer = true,
						worldX = state.ship.x + i
					} : new ABrittle {
						targetPlayer = true,
						worldX = state.ship.x + i
					});
				}
				++i;
			}
		}
	}

	public override List<Tooltip> GetExtraTooltips()
	{
		List<Tooltip> list = [];
		// Tooltip text follows difficulty, and a value outside 1 to 3 shows "???".
		list.Add(new TTText(this.difficulty switch
		{
			1 => Loc.T("artifact.HARDMODE_1.desc", "<c=artifact>HARD</c>: Events are harder\nStart combat with a <c=downside>WEAK</c> cockpit\n+1 <c=card>Basic Shot</c>\nLess pre-upgraded card offerings\n-1 max hull"),
			2 => Loc.T("artifact.HARDMODE_2.desc", "<c=artifact>HARDER</c>: Events are harder\nStart combat with a <c=downside>WEAK</c> cockpit\n+1 <c=card>Basic Shot</c>\n+1 <c=card>Corrupted Core</c>\nLess pre-upgraded card offerings\n-3 max hull\n1 less max hull gained from boss kills\nElites only offer 2 artifacts"),
			3 => Loc.T("artifact.HARDMODE_3.desc", "<c=artifact>HARDEST</c>: Take a <c=downside>downside</c> on boot sequence\nEvents are harder\nStart combat with a <c=downside>BRITTLE</c> cockpit\n+1 <c=card>Basic Shot</c>\n+1 <c=card>Corrupted Core</c>\nLess pre-upgraded card offerings\n-3 max hull\n1 less max hull gained from boss kills\nElites only offer 2 artifacts\nStart with 50% hull missing\nMost enemies are harder!"),
			_ => "???"
		}));
		return list;
	}

}

#region Universal Reward
[ArtifactMeta(owner = Deck.colorless, pools = [ArtifactPool.EventOnly, ArtifactPool.ShieldPrepPool])]
public class ShieldPrep : Artifact
{
	public override string Description()
	{
		return "Gain 1 <c=status>SHIELD</c> and 1 <c=status>EVADE</c> on the first turn.";
	}

	public override string Name()
	{
		return "WARP PREP";
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			// Turn 1 only, and it adds the shield and evade statuses once each.
			combat.QueueImmediate(new AStatus
			{
				status = Status.shield,
				statusAmount = 1,
				targetPlayer = true,
				artifactPulse = Key()
			});
			combat.QueueImmediate(new AStatus
			{
				status = Status.evade,
				statusAmount = 1,
				targetPlayer = true,
				artifactPulse = Key()
			});
		}
	}

	public override List<Tooltip> GetExtraTooltips() {
		List<Tooltip> list = new List<Tooltip>();
		// The shield entry shows amount 1 to match the grant. The evade entry gives no amount.
		list.Add(new TTGlossary("status.shield", 1));
		list.Add(new TTGlossary("status.evade"));
		return list;
	}
}

[ArtifactMeta(owner = Deck.colorless, pools = [ArtifactPool.Boss])]
public class WarpMastery : Artifact
{
	public override string Description()
	{
		return "Replaces <c=artifact>WARP PREP</c>.\nGain 3 <c=status>SHIELD</c> and 3 <c=status>EVADE</c> on the first turn.";
	}

	public override void OnTurnStart(State state, Combat combat)
	{
		if (combat.turn == 1)
		{
			// Same turn-1 grant as ShieldPrep, but with 3 of each status.
			combat.QueueImmediate(new AStatus
			{
				status = Status.shield,
				statusAmount = 3,
				targetPlayer = true,
				artifactPulse = Key()
			});
			combat.QueueImmediate(new AStatus
			{
				status = Status.evade,
				statusAmount = 3,
				targetPlayer = true,
				artifactPulse = Key()
			});
		}
	}

	public override void OnReceiveArtifact(State s)
	{
		string artifactType = "ShieldPrep";
		// Each ShieldPrep gets its removal hook called before the list entry is dropped. The
		// actual removal happens after the loop, since changing s.artifacts inside its foreach
		// would break the enumeration.
		foreach (Artifact artifact in s.artifacts)
		{
			if (artifact.Key() == artifactType)
			{
				artifact.OnRemoveArtifact(s);
			}
		}
		// Removes every artifact whose key matches, including duplicates. If none is held, nothing
		// changes.
		s.artifacts.RemoveAll((Artifact r) => r.Key() == artifactType);
	}

	public override List<Tooltip> GetExtraTooltips() {
		List<Tooltip> list = new List<Tooltip>();
		list.Add(new TTGlossary("status.shield", 3));
		list.Add(new TTGlossary("status.evade"));
		return list;
	}
}
#endregion 

#region Common
[ArtifactMeta(owner = Deck.colorless, pools = [ArtifactPool.EventOnly])]
public class CargoHold : Artifact
{
	public override string Description()
	{
		// Only Description is overridden here; the class itself adds no hook that changes map
		// nodes.
		return "All <c=artifact>artifact</c> map nodes offer 1 more option.";
	}

}
#endregion

#region Rare
#endregion

#region Boss
#endregion
