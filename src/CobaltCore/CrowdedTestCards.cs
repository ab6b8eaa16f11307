/*
 * Defines test-deck cards, all marked unreleased and unlocalized, that each pack an unusual mix of
 * card traits or actions onto a single card. Each class stands alone: GetData fixes the cost and
 * traits, and GetActions builds a new action list on every call. Some cards switch on the
 * inherited upgrade field to vary cost, traits or actions. No state is shared between the cards,
 * and the order of actions in each list is the order they are queued.
 */
using System.Collections.Generic;

namespace CobaltCore;

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestCrowdedCard2 : Card
{
    public override string Name() => "Really Really Crowded Card";
    /// <summary>
    /// Sets nine trait flags together with a cost of 999, so the one card face carries as many
    /// trait markers as CardData allows here, including both unplayable and infinite.
    /// </summary>
    public override CardData GetData(State state) => new()
    {
        cost = 999,
        exhaust = true,
        temporary = true,
        buoyant = true,
        recycle = true,
        retain = true,
        singleUse = true,
        infinite = true,
        unplayable = true,
        flippable = true
    };
    /// <summary>
    /// Six actions mix enemy statuses, an attack that also applies heat, stun, pierce and weaken at
    /// a shard cost of 1, a shield status costing 5 shards, and an asteroid spawn with a bubble
    /// shield at offset -10.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => new()
    {
        new AStatus
        {
            targetPlayer = false,
            status = Status.heat,
            statusAmount = 1
        },
        new AAttack
        {
            targetPlayer = false,
            status = Status.heat,
            statusAmount = 1,
            stunEnemy = true,
            piercing = true,
            shardcost = 1,
            weaken = true
        },
        new AStatus
        {
            targetPlayer = false,
            status = Status.tempShield,
            statusAmount = 3,
            shardcost = 5
        },
        new AStatus
        {
            targetPlayer = false,
            status = Status.engineStall,
            statusAmount = 4,
        },
        new AStatus
        {
            targetPlayer = false,
            status = Status.lockdown,
            statusAmount = 5,
        },
        new ASpawn
        {
            thing = new Asteroid { bubbleShield = true },
            offset = -10
        }
    };
}

/// <summary>
/// Upgrades change only the cost, A dropping it from 1 to 0 and B keeping it at 1. All three action
/// branches below are the same player move by dir 2 followed by a hand flip.
/// </summary>
[CardMeta(deck = Deck.test, rarity = Rarity.common, upgradesTo = new Upgrade[]{Upgrade.A, Upgrade.B}, unreleased = true, dontLoc = true)]
public class RerollCardTestReplacement : Card
{
    public override string Name() => "Reroll Alt";
    public override CardData GetData(State state) => new CardData
    {
        cost = upgrade switch
        {
            Upgrade.A => 0,
            Upgrade.B => 1,
            _ => 1
        },
        art = Spr.cards_Desktop
    };
    // Each switch arm builds its own list, so editing one arm changes only that upgrade's
    // behaviour.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.A =>
        [
            new AMove
            {
                targetPlayer = true,
                dir = 2
            },
            new AFlipHand()
        ],
        Upgrade.B =>
        [
            new AMove
            {
                targetPlayer = true,
                dir = 2
            },
            new AFlipHand()
        ],
        _ =>
        [
            new AMove
            {
                targetPlayer = true,
                dir = 2
            },
            new AFlipHand()
        ]
    };
}

/// <summary>
/// Upgrades trade cost against reuse. Base costs 1 and is single-use, A costs 0, stays single-use
/// and also draws 3, and B costs 2, is not single-use but exhausts. Every version retains.
/// </summary>
[CardMeta(deck = Deck.test, rarity = Rarity.rare, unreleased = true, dontLoc = true, extraGlossary = ["cardtrait.temporary"], upgradesTo = [Upgrade.A, Upgrade.B])]
public class FlashFirmware : Card
{
    public override string Name() => "Flash Firmware";
    public override CardData GetData(State state) => new CardData
    {
        cost = upgrade switch
        {
            Upgrade.A => 0,
            Upgrade.B => 2,
            _ => 1
        },
        retain = true,
        singleUse = upgrade switch
        {
            Upgrade.A => true,
            Upgrade.B => false,
            _ => true
        },
        exhaust = upgrade switch
        {
            Upgrade.A => false,
            Upgrade.B => true,
            _ => false
        },
        art = Spr.cards_Desktop
    };
    /// <summary>
    /// In A the three-card draw is listed before AFlashFirmware, so it is queued ahead of the
    /// firmware action.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) =>
        upgrade switch
        {
            Upgrade.A => [new ADrawCard
            {
                count = 3
            }, new AFlashFirmware()],
            Upgrade.B => [new AFlashFirmware()],
            _ => [new AFlashFirmware()]
        };
}


[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestDeleteACharacterCard : Card
{
    public override string Name() => "Delete Dizzy From Time";
    /// <summary>
    /// The card has no actions, so at cost 0 its only content is the description text.
    /// </summary>
    public override CardData GetData(State state) => new() {
        cost = 0,
        description = "delete the boy and get a free Drake for your trouble"
    };
    public override List<CardAction> GetActions(State s, Combat c) => new() { };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZExpensiveCardMaker : Card
{
    public override string Name() => "please. sir. my dollars";
    public override CardData GetData(State state) => new() {
        cost = 0
    };
    /// <summary>
    /// Offers two peri-deck cards that are made temporary and discounted by 1. canSkip false means
    /// a pick must be made, and inCombat marks the offering as happening mid-fight.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => new() { new ACardOffering {
        amount = 2,
        limitDeck = Deck.peri,
        makeAllCardsTemporary = true,
        overrideUpgradeChances = false,
        canSkip = false,
        inCombat = true,
        discount = 1
    } };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestDisabledAction : Card
{
    public override string Name() => "The Heat Is Disabled";
    public override CardData GetData(State state) => new() {
        cost = 1
    };
    /// <summary>
    /// A disabled heat status sits between a half-action dummy and a full dummy, so live,
    /// placeholder and disabled entries appear in one list, with corrode and temp shield on either
    /// side.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => new() {
        new AStatus {
            targetPlayer = false,
            status = Status.corrode,
            statusAmount = 2
        },
        new ADummyAction { halfAction = true },
        new AStatus {
            targetPlayer = false,
            status = Status.heat,
            statusAmount = 1,
            disabled = true
        },
        new ADummyAction { halfAction = false },
        new AStatus {
            targetPlayer = false,
            status = Status.tempShield,
            statusAmount = 3
        }
    };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestStatusSet : Card
{
    public override string Name() => "The Shield Is Set";
    public override CardData GetData(State state) => new() {
        cost = 1
    };
    /// <summary>
    /// First grants 2 shield with targetPlayer left at its default. Set mode with amount 0 then
    /// forces the enemy's shield, and then the player's, to exactly 0 rather than changing it by 0.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => new() {
        new AStatus {
            status = Status.shield,
            statusAmount = 2
        },
        new AStatus {
            targetPlayer = false,
            status = Status.shield,
            statusAmount = 0,
            mode = AStatusMode.Set
        },
        new AStatus {
            targetPlayer = true,
            status = Status.shield,
            statusAmount = 0,
            mode = AStatusMode.Set
        }
    };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZOverheatTest : Card
{
    public override string Name() => "dont play this";
    /// <summary>
    /// Pairs the infinite trait with an AOverheat aimed at the player's own ship.
    /// </summary>
    public override CardData GetData(State state) => new() {
        cost = 1,
        infinite = true
    };
    public override List<CardAction> GetActions(State s, Combat c) => new() {
        new AOverheat {
            targetPlayer = true
        }
    };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZTestShiftCard : Card
{
    public override string Name() => "do this look right";
    public override CardData GetData(State state) => new() {
        cost = 1
    };

    /// <summary>
    /// A player move and a drone move use the same dir 2, the drone move with a zero timer, so both
    /// shifts happen from one play.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => new() {
        new AMove {
            targetPlayer = true,
            dir = 2
        },
        new ADroneMove {
            dir = 2,
            timer = 0
        }
    };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZSilverTest : Card
{
    public override string Name() => "do this look right";
    public override CardData GetData(State state) => new() {
        cost = 1,
        description = "À Â Æ Ç È É Ê Ë Î Ï Ô Ù Û Ü à â æ ç è é ê ë\n… … …\ntest of unbreakable\u00A0space"
    };

    public override List<CardAction> GetActions(State s, Combat c) => new() {

    };
}

[CardMeta(deck = Deck.test, unreleased = true, dontLoc = true)]
public class ZMoveEnemyTest : Card
{
    public override string Name() => "lets move around, yahoo";
    public override CardData GetData(State state) => new() {
        cost = 0,
        infinite = true
    };
    /// <summary>
    /// Moves the player and then the enemy by 1, inserts a zero-length delay, and then repeats both
    /// moves with isRandom set, so fixed and random moves run back to back.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => new() {
        new AMove {
            dir = 1,
            targetPlayer = true
        },
        new AMove {
            dir = 1,
            targetPlayer = false
        },
        new ADelay {
            time = 0,
            timer = 0
        },
        new AMove {
            dir = 1,
            targetPlayer = true,
            isRandom = true
        },
        new AMove {
            dir = 1,
            targetPlayer = false,
            isRandom = true
        }
    };
    
}
