/*
 * Defines trash and corrupted cards that are either kept out of offers (dontOffer) or unreleased,
 * mostly cheap temporary or exhausting cards with few or no actions. Their effects come by three
 * routes: actions returned from GetActions, OnDraw overrides that queue actions on the combat as
 * soon as the card is drawn, and description text for rules these classes don't apply themselves.
 * Toxic and Shackle pair an on-draw penalty with a played refund of the same size.
 */
using System;
using System.Collections.Generic;

namespace CobaltCore;

/// <summary>
/// Temporary, exhausting and without actions. NonTempTrash below differs only in its name and in
/// lacking the temporary flag.
/// </summary>
[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class ColorlessTrash : Card
{
    public override string Name() => "Trash";
    public override CardData GetData(State state) => new CardData { cost = 1, exhaust = true, temporary = true, art = Spr.cards_Trash };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class NonTempTrash : Card
{
    public override string Name() => "Debris";
    public override CardData GetData(State state) => new CardData { cost = 1, exhaust = true, art = Spr.cards_Trash };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.uncommon, dontOffer = true, upgradesTo = [Upgrade.A])]
public class TrashAnnoyance : Card
{
    public override string Name() => "Annoyance";
    /// <summary>
    /// Upgrade A raises the cost from 0 to 1. B is handled with cost 0 even though upgradesTo lists
    /// only A, and any other value throws.
    /// </summary>
    public override CardData GetData(State state) => new CardData
    {
        cost = upgrade switch
        {
            Upgrade.None => 0,
            Upgrade.A => 1,
            Upgrade.B => 0,
            _ => throw new ArgumentOutOfRangeException()
        },
        singleUse = true,
        art = Spr.cards_Trash
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class TrashFumes : Card
{
    public override string Name() => "Fumes";
    public override CardData GetData(State state) => new CardData { cost = 0, temporary = true, exhaust = true };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true, upgradesTo = [Upgrade.A])]
public class TrashMiasma : Card
{
    public override string Name() => "Miasma";

    /// <summary>
    /// Reuses the fumes art with a hex tint string so this card looks different from the plain
    /// fumes card.
    /// </summary>
    public override CardData GetData(State state) => new CardData
    {
        cost = 0,
        temporary = true,
        exhaust = true,
        art = Spr.cards_TrashFumes,
        artTint = "f3506b"
    };
    /// <summary>
    /// A gives 2 heat, and every other upgrade value, None and B included, gives 1.
    /// </summary>
    private int HeatAmt() => upgrade != Upgrade.A ? 1 : 2;
    public override List<CardAction> GetActions(State s, Combat c)
    {
        // The heat targets the player's own ship, so playing the card costs heat rather than doing
        // nothing.
        return [new AStatus() { status = Status.heat, statusAmount = HeatAmt(), targetPlayer = true }];
    }
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class TrashUnplayable : Card
{
    public override string Name() => "Comm Jam";
    public override CardData GetData(State state) => new()
    {
        cost = 0,
        temporary = true,
        unplayable = true,
        description = Loc.T("card.TrashUnplayable.desc", "Unplayable."),
        art = Spr.cards_Trash
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class CorruptedCore : Card
{
    public override string Name() => "Corrupted Core";
    /// <summary>
    /// unremovableAtShops is the flag behind the description's claim. The card itself has no
    /// actions.
    /// </summary>
    public override CardData GetData(State state) => new CardData
    {
        cost = 1,
        exhaust = true,
        unremovableAtShops = true,
        description = Loc.T("card.CorruptedCore.desc", "Cannot be permanently removed.")
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.corrupted, rarity = Rarity.common, dontOffer = true)]
public class AbyssalVisions : Card
{
    public override string Name() => "Abyssal Visions";
    public override CardData GetData(State state) => new CardData
    {
        cost = 2,
        exhaust = true,
        temporary = true,
        art = Spr.cards_AbyssalVisions
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true, extraGlossary = ["status.corrodeAlt"])]
public class Toxic : Card
{
    public override string Name() => "Toxic";
    public override CardData GetData(State state) => new()
    {
        cost = 1,
        exhaust = true,
        temporary = true,
        description = Loc.T("card.Toxic.desc", "<c=downside>+1 <c=status>corrode</c> on draw.</c> -1 <c=status>corrode</c> when played."),
        art = Spr.cards_Corrode,
        artTint = "559955"
    };
    /// <summary>
    /// Drawing adds 1 corrode to the player through QueueImmediate rather than the plain Queue.
    /// </summary>
    public override void OnDraw(State s, Combat c)
    {
        c.QueueImmediate(new AStatus { status = Status.corrode, statusAmount = 1, targetPlayer = true });
    }

    /// <summary>
    /// Playing the card removes the 1 corrode the draw added, so drawing and then playing it nets
    /// zero. omitFromTooltips hides this action because the description already states it.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) =>
        [new AStatus { status = Status.corrode, statusAmount = -1, targetPlayer = true, omitFromTooltips = true }];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.rare, dontOffer = true)]
public class GenesisCanister : Card
{
    public override string Name() => "Genesis Canister";
    /// <summary>
    /// Rare, costs 3 and is single-use, and its only text is flavor.
    /// </summary>
    public override CardData GetData(State state) => new()
    {
        cost = 3,
        singleUse = true,
        description = Loc.T("card.GenesisCanister.desc", "<c=textFaint>Seems like a wasteful amount of packaging, to be honest..."),
        art = Spr.cards_Trash
    };
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class OxygenLeak : Card
{
    public override string Name() => "Oxygen Leak";
    public override CardData GetData(State state) => new()
    {
        cost = 0,
        exhaust = true,
        temporary = true,
        description = Loc.T("card.OxygenLeak.desc", "<c=downside>-1 <c=status>energy</c> on draw.")
    };

    /// <summary>
    /// Drawing queues an immediate AEnergy change of -1, and nothing in this class offsets it when
    /// the card is played.
    /// </summary>
    public override void OnDraw(State s, Combat c)
    {
        c.QueueImmediate(new AEnergy { changeAmount = -1 });
    }
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class Fear : Card
{
    public override string Name() => "Fear";
    /// <summary>
    /// Combines retain with temporary, a cost of 2 and no actions.
    /// </summary>
    public override CardData GetData(State state) => new()
    {
        cost = 2,
        temporary = true,
        retain = true,
        art = Spr.cards_Trash
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}
[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class TrashAnchor : Card
{
    public override string Name() => "Anchor";

    /// <summary>
    /// Nothing in this class enforces the movement lock the description states. It supplies only
    /// art, an overlay and text.
    /// </summary>
    public override CardData GetData(State state) => new CardData
    {
        cost = 1,
        temporary = true,
        art = Spr.cards_Anchor,
        artOverlay = Spr.cards_Anchor_Overlay,
        description = Loc.T("card.TrashAnchor.desc", "<c=downside>Your ship cannot move if this card is in your hand.</c>")
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class TrashAutoShoot : Card
{
    public override string Name() => "Safety Override";
    /// <summary>
    /// The description and OnDraw both call GetDmg with base 1, so the number shown follows the
    /// same adjustment as the damage dealt.
    /// </summary>
    public override CardData GetData(State state) => new()
    {
        cost = 0,
        temporary = true,
        unplayable = true,
        art = Spr.cards_Cannon,
        description = Loc.T("card.TrashAutoShoot.desc", "On draw, <c=downside>immediately</c> attack for {0} damage.", "<c=attack>" + GetDmg(state, 1) + "</c>")
    };

    public override void OnDraw(State s, Combat c)
    {
        // Fires at the enemy (targetPlayer false) on draw. Because the card is unplayable and
        // GetActions is empty, this is its only effect.
        c.QueueImmediate(new AAttack { targetPlayer = false, damage = GetDmg(s, 1) });
    }

    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true, extraGlossary = ["status.hermesAlt"])]
public class EngineMisfireCard : Card
{
    public override string Name() => "Engine Misfire";

    /// <summary>
    /// {0} is filled with a literal 1 that matches statusAmount in OnDraw, so the two must change
    /// together.
    /// </summary>
    public override CardData GetData(State state) => new()
    {
        cost = 0,
        temporary = true,
        exhaust = true,
        art = Spr.cards_Cannon,
        description = Loc.T("card.EngineMisfireCard.desc", "<c=downside>On draw,</c> gain {0} <c=status>Hermes Boots</c>, then draw 1.", "<c=keyword>" + (1) + "</c>")
    };

    public override void OnDraw(State s, Combat c)
    {
        // The hermes status goes through QueueImmediate and carries a dialogue selector, while the
        // draw goes through Queue. The two are enqueued by different calls, and the description
        // lists them in that order.
        c.QueueImmediate(new AStatus { targetPlayer = true, status = Status.hermes, statusAmount = 1, dialogueSelector = ".engineMisfire" });
        c.Queue(new ADrawCard { count = 1 });
    }

    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, dontOffer = true)]
public class TrashExhaustOthers : Card
{
    public override string Name() => "Static Noise";
    /// <summary>
    /// Nothing in this class applies the rule that every card exhausts. It defines only traits,
    /// text and art.
    /// </summary>
    public override CardData GetData(State state) => new CardData
    {
        cost = 1,
        temporary = true,
        exhaust = true,
        description = Loc.T("card.TrashExhaustOthers.desc", "<c=downside>While in hand, all cards\n<c=cardtrait>exhaust</c>.</c>"),
        art = Spr.cards_Trash
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, unreleased = true)]
public class TrashZeroSmasher : Card
{
    public override string Name() => "Distraction";
    /// <summary>
    /// Retain keeps this card around while its description says zero-cost cards can't be played.
    /// That rule isn't applied in this class.
    /// </summary>
    public override CardData GetData(State state) => new()
    {
        cost = 2,
        temporary = true,
        retain = true,
        description = Loc.T("card.TrashZeroSmasher.desc", "<c=downside>While in hand, 0 cost cards are unplayable.</c>"),
        art = Spr.cards_Trash
    };
    public override List<CardAction> GetActions(State s, Combat c) => [];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, unreleased = true)]
public class SharpTrash : Card
{
    public override string Name() => "Hazards";
    public override CardData GetData(State state) => new()
    {
        cost = 0,
        exhaust = true,
        temporary = true,
        art = Spr.cards_Trash
    };

    /// <summary>
    /// Playing it queues 1 hurt against the player's own ship.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => [
        new AHurt { targetPlayer = true, hurtAmount = 1 }
    ];
}

[CardMeta(deck = Deck.trash, rarity = Rarity.common, unreleased = true)]
public class Shackle : Card
{
    public override string Name() => "Shackle";
    public override CardData GetData(State state) => new()
    {
        cost = 1,
        exhaust = true,
        temporary = true,
        description = Loc.T("card.Shackle.desc", "<c=downside>+3 <c=status>stall</c> on draw.</c> -3 <c=status>stall</c> when played."),
        art = Spr.cards_Trash
    };

    /// <summary>
    /// Drawing adds 3 engine stall to the player through QueueImmediate.
    /// </summary>
    public override void OnDraw(State s, Combat c)
    {
        c.QueueImmediate(new AStatus { status = Status.engineStall, statusAmount = 3, targetPlayer = true });
    }

    /// <summary>
    /// Playing it removes exactly the 3 stall the draw added. Unlike Toxic, this action is not
    /// omitted from tooltips.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) =>
        [new AStatus { status = Status.engineStall, statusAmount = -3, targetPlayer = true }];
}
