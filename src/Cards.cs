/*
 * Defines the cards of two decks, riggs and shard as named in each CardMeta attribute, plus one
 * card-selection action. Every card reports its fixed numbers through GetData and its effects
 * through GetActions, which builds a new list of CardAction objects on each call. Most cards
 * switch on the inherited upgrade field and throw ArgumentOutOfRangeException for any value other
 * than None, A or B, so those three are the only working forms. SelectiveMemory plugs
 * ChooseCardToPutInHand into ACardSelect as its browseAction, which keeps choosing a card apart
 * from moving it. UnpoweredShardCard and ShardPack create ShardCard instances through AAddCard,
 * and several shard-deck cards put a shardcost on single actions rather than on the whole card.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// upgradesTo names A and B, and both switches below also handle None, so those three values are
/// the only ones that do not throw.
/// </summary>
[CardMeta(rarity = Rarity.rare, deck = Deck.riggs, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class SelectiveMemory : Card
{
    public override string Name() => "Selective Memory";

    // Cost 0 and exhaust are the same for every form; only the description changes. Each arm
    // passes Loc.T its own key plus English default text naming the pile that the matching
    // GetActions arm browses.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 0,
        exhaust = true,
        description = upgrade switch
        {
            Upgrade.None => Loc.T("card.SelectiveMemory.descNone", "Choose a card in your <c=keyword>draw pile</c>. Put it in your hand."),
            Upgrade.A => Loc.T("card.SelectiveMemory.descA", "Choose two cards in your <c=keyword>draw pile</c>. Put them in your hand."),
            Upgrade.B => Loc.T("card.SelectiveMemory.descB", "Choose a <c=keyword>draw or discard pile</c> card. Put it in your hand."),
            _ => throw new ArgumentOutOfRangeException(nameof(upgrade), upgrade, null)
        }
    };

    // Every arm builds new ACardSelect objects per call, so no selection state is shared between
    // plays. Any upgrade outside None, A and B throws, as in GetData.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new ACardSelect
            {
                // The select does not move anything itself; ChooseCardToPutInHand does the move
                // once its selectedCard is set. filterUUID carries this card's own uuid into the
                // select.
                browseAction = new ChooseCardToPutInHand(),
                browseSource = CardBrowse.Source.DrawPile,
                filterUUID = uuid
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new ACardSelect
            {
                // A lists two identical ACardSelect actions instead of one with a count, so the
                // choice is made twice, each time with its own ChooseCardToPutInHand instance and
                // the same filterUUID.
                browseAction = new ChooseCardToPutInHand(),
                browseSource = CardBrowse.Source.DrawPile,
                filterUUID = uuid
            },
            new ACardSelect
            {
                browseAction = new ChooseCardToPutInHand(),
                browseSource = CardBrowse.Source.DrawPile,
                filterUUID = uuid
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new ACardSelect
            {
                // Only the B arm changes browseSource, to DrawOrDiscardPile, which widens the pool
                // to match the B description; everything else is the same as None.
                browseAction = new ChooseCardToPutInHand(),
                browseSource = CardBrowse.Source.DrawOrDiscardPile,
                filterUUID = uuid
            },
        },
        _ => throw new ArgumentOutOfRangeException(nameof(upgrade), upgrade, null)
    };

}

/// <summary>
/// Follow-up action for a card selection: it acts only on the card in selectedCard and does nothing
/// on its own. SelectiveMemory uses it as the browseAction of ACardSelect.
/// </summary>
public class ChooseCardToPutInHand : CardAction
{
    public override void Begin(G g, State s, Combat c)
    {
        // When no card was chosen (selectedCard is null) it returns without changing state;
        // otherwise the pattern binds the non-null value to card.
        if (selectedCard is not { } card)
            return;

        // Removal by uuid comes first, so the card is taken out of whatever pile holds it before
        // the same object is handed to the combat's SendCardToHand.
        s.RemoveCardFromWhereverItIs(card.uuid);
        c.SendCardToHand(s, card);
    }

    /// <summary>
    /// Returns the selection prompt through Loc.T under its own key, with an English default.
    /// </summary>
    public override string GetCardSelectText(State s) => Loc.T("action.ChooseCardToPutInHand.GetCardSelectText", "Pick a card. Put it in your hand.");
}

[CardMeta(rarity = Rarity.common, deck = Deck.riggs, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class BoltCard : Card
{
    public override string Name() => "Bolt";

    // A keeps evade 1 like None but sets exhaust false. B keeps exhaust true and raises evade to
    // 2, so each upgrade improves just one thing. Any other upgrade throws here and in GetActions.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 0,
        artTint = "7a78ff",
        art = Spr.cards_Dodge,
        exhaust = upgrade switch
        {
            Upgrade.None => true,
            Upgrade.A => false,
            Upgrade.B => true,
            _ => throw new ArgumentOutOfRangeException()
        }
    };

    // Every arm is a single AStatus on the player with Status.evade. The forms differ only in
    // statusAmount: 1 for None and A, 2 for B.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new AStatus()
            {
                status = Status.evade,
                statusAmount = 1,
                targetPlayer = true
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new AStatus()
            {
                status = Status.evade,
                statusAmount = 1,
                targetPlayer = true
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new AStatus()
            {
                status = Status.evade,
                statusAmount = 2,
                targetPlayer = true
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

/// <summary>
/// No upgradesTo is given and GetActions never reads upgrade, so every ShardCard acts the same. In
/// this file instances are created by AAddCard in UnpoweredShardCard and ShardPack.
/// </summary>
[CardMeta(rarity = Rarity.common, deck = Deck.shard, dontOffer =true)]
public class ShardCard : Card
{
    public override string Name() => "Crystal Shard";

    public override CardData GetData(State state) => new CardData()
    {
        cost = 0,
        temporary = true,
        art = Spr.cards_BooksShard
    };

    /// <summary>
    /// Ignores upgrade entirely. In list order it grants 1 shard to the player, then draws one
    /// card.
    /// </summary>
    public override List<CardAction> GetActions(State s, Combat c) => new List<CardAction>
    {
        new AStatus()
        {
            status = Status.shard,
            statusAmount = 1,
            targetPlayer = true
        },
        new ADrawCard
        {
            count = 1
        }
    };
}

[CardMeta(rarity = Rarity.common, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class Shardsource : Card
{
    public override string Name() => "Sapphire Shield";
    // Only cost 1 is set and it does not vary with upgrade. No art or description is supplied
    // here.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1
    };

    // Each form gives shield and then shard to the player, in that order. A raises shard to 2 and
    // B raises shield to 2, each keeping the other at 1. None of these actions carries a
    // shardcost.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>()
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AStatus
            {
                status = Status.shard,
                statusAmount = 1,
                targetPlayer = true
            }
        },
        Upgrade.A => new List<CardAction>()
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AStatus
            {
                status = Status.shard,
                statusAmount = 2,
                targetPlayer = true
            }
        },
        Upgrade.B => new List<CardAction>()
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 2,
                targetPlayer = true
            },
            new AStatus
            {
                status = Status.shard,
                statusAmount = 1,
                targetPlayer = true
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}
[CardMeta(rarity = Rarity.common, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class UnpoweredShardCard : Card
{
    public override string Name() => "Unpolished Crystal";

    // Cost 1, exhaust and art are the same for every form. A differs from None only by setting
    // buoyant true. B swaps in text for two shards going to the draw pile. Both switches throw for
    // any other upgrade.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        exhaust = true,
        description = upgrade switch
        {
            Upgrade.None => Loc.T("card.UnpoweredShardCard.desc", "Put a <c=card>Crystal Shard</c> in your <c=keyword>hand</c>."),
            Upgrade.A => Loc.T("card.UnpoweredShardCard.desc"),
            Upgrade.B => Loc.T("card.UnpoweredShardCard.desc.B", "Put two <c=card>Crystal Shards</c> in your <c=keyword>draw pile</c>."),
            _ => throw new ArgumentOutOfRangeException()
        },
        buoyant = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => true,
            Upgrade.B => false,
            _ => throw new ArgumentOutOfRangeException()
        },
        art = Spr.cards_BooksRocks
    };

    // None and A both add one ShardCard to Hand, so their effects match and only the buoyant flag
    // from GetData sets them apart. B adds two to CardDestination.Deck, which the B description
    // calls the draw pile. Each call builds a new ShardCard for AAddCard.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>()
        {
            new AAddCard
            {
                card = new ShardCard(),
                destination = CardDestination.Hand,
                amount = 1
            }
        },
        Upgrade.A => new List<CardAction>()
        {
            new AAddCard
            {
                card = new ShardCard(),
                destination = CardDestination.Hand,
                amount = 1
            }
        },
        Upgrade.B => new List<CardAction>()
        {
            new AAddCard
            {
                card = new ShardCard(),
                destination = CardDestination.Deck,
                amount = 2
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.common, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class MageHand : Card
{
    public override string Name() => "Mage Hand";
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        art = Spr.cards_BooksShieldSword
    };

    // Each form gives the player shield and then attacks, with damage from GetDmg(s, base), where
    // base is 2, or 3 for A; only the base is fixed here. None and A put shardcost 1 on the
    // attack. B instead puts it on the shield action, raises shield to 2, and leaves the attack
    // with no shardcost.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>()
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AAttack
            {
                damage = GetDmg(s,2),
                shardcost = 1
            }
        },
        Upgrade.A => new List<CardAction>()
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AAttack
            {
                damage = GetDmg(s,3),
                shardcost = 1
            }
        },
        Upgrade.B => new List<CardAction>()
        {
            new AStatus
            {
                // In B the shardcost sits on this shield action, not on the attack that follows.
                status = Status.shield,
                statusAmount = 2,
                targetPlayer = true,
                shardcost = 1
            },
            new AAttack
            {
                damage = GetDmg(s,2),
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.uncommon, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ShardPack : Card
{
    public override string Name() => "Shardpack";
    // Each description fills {0} with GetShieldAmt(state), while GetActions writes the shield
    // amounts as literals. Both give None 1, A 2 and B 1, so a change to one must be made to the
    // other too, or the text will not match the effect.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 2,
        exhaust = true,
        description = upgrade switch
        {
            Upgrade.None => Loc.T("card.ShardPack.desc.None", "Gain {0} <c=status>shield</c>. Put 2 <c=card>Crystal Shards</c> in your deck.", GetShieldAmt(state)),
            Upgrade.A => Loc.T("card.ShardPack.desc.A", "Gain {0} <c=status>shield</c>. Put 2 <c=card>Crystal Shards</c> in your hand.", GetShieldAmt(state)),
            Upgrade.B => Loc.T("card.ShardPack.desc.B", "Gain {0} <c=status>shield</c>. Put 3 <c=card>Crystal Shards</c> in your discard pile.", GetShieldAmt(state)),
            _ => throw new ArgumentOutOfRangeException()
        }
    };

    // Supplies the shield figure shown in the description. These values must match statusAmount in
    // GetActions: None 1, A 2, B 1.
    private int GetShieldAmt(State s) => upgrade switch
    {
        Upgrade.None => 1,
        Upgrade.A => 2,
        Upgrade.B => 1,
        _ => throw new ArgumentOutOfRangeException()
    };

    // Shield comes first, then AAddCard. None: 1 shield and 2 shards to Deck. A: 2 shield and 2
    // shards to Hand. B: 1 shield and 3 shards to Discard. Each arm builds a new ShardCard.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AAddCard
            {
                card = new ShardCard(),
                destination = CardDestination.Deck,
                amount = 2
            }
        },
        Upgrade.A => new List<CardAction>()
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 2,
                targetPlayer = true
            },
            new AAddCard
            {
                card = new ShardCard(),
                destination = CardDestination.Hand,
                amount = 2
            }
        },
        Upgrade.B => new List<CardAction>()
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AAddCard
            {
                card = new ShardCard(),
                destination = CardDestination.Discard,
                amount = 3
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}
[CardMeta(rarity = Rarity.rare, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class ZeroDraw : Card
{
    public override string Name() => "Zero Draw";

    // Cost falls from 2 to 1 to 0 across None, A and B. Only B exhausts, and only B uses the
    // description that mentions energy, matching the AEnergy that GetActions adds for B alone.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 2,
            Upgrade.A => 1,
            Upgrade.B => 0,
            _ => throw new ArgumentOutOfRangeException()
        },
        description = upgrade == Upgrade.B ? Loc.T("card.ZeroDraw.desc.B", "Gain 1 <c=energy>energy</c>. Draw all 0 cost cards from your discard pile.") : Loc.T("card.ZeroDraw.desc", "Draw all 0 cost cards from your discard pile."),
        art = Spr.cards_ZeroDraw,
        exhaust = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => false,
            Upgrade.B => true,
            _ => throw new ArgumentOutOfRangeException()
        }
    };

    // Builds the list step by step instead of with a switch, because B only adds one action in
    // front. Every form ends with the same discard-pile search.
    public override List<CardAction> GetActions(State s, Combat c)
    {
        List<CardAction> actions = new List<CardAction>();
        if (upgrade == Upgrade.B)
        {
            // For B the energy gain goes in before the search, so it comes first in list order.
            actions.Add(new AEnergy() { changeAmount = 1 });
        }
        // Searches the discard pile for cards of cost 0 with amount 10, and passes this card's own
        // uuid as uuidToIgnore. showSpecificTooltip is false and omitFromTooltips is true for this
        // action.
        actions.Add(new ASearchForCost { uuidToIgnore = uuid, cost = 0, amount = 10, showSpecificTooltip = false, omitFromTooltips = true, from = CardDestination.Discard });
        return actions;
    }
}

[CardMeta(rarity = Rarity.common, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class SwizzleShift : Card
{
    public override string Name() => "Swizzle Shift";

    // Only A is flippable. The art chooses the flipped sprite whenever flipped is true, whatever
    // the upgrade.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        flippable = upgrade switch
        {
            Upgrade.None => false,
            Upgrade.A => true,
            Upgrade.B => false,
            _ => throw new ArgumentOutOfRangeException()
        },
        art = flipped ? Spr.cards_SwizzleShift_Flipped : Spr.cards_SwizzleShift
    };

    // Each form moves the player by a negative dir and then grants shard, with shardcost 1 on the
    // shard action. None and A have the same actions (move -2, shard 2), so A differs only by
    // being flippable. B raises both, to move -3 and shard 3.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new AMove()
            {
                dir = -2,
                targetPlayer = true
            },
            new AStatus()
            {
                status = Status.shard,
                statusAmount = 2,
                targetPlayer = true,
                shardcost = 1
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new AMove()
            {
                dir = -2,
                targetPlayer = true
            },
            new AStatus()
            {
                status = Status.shard,
                statusAmount = 2,
                targetPlayer = true,
                shardcost = 1
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new AMove()
            {
                dir = -3,
                targetPlayer = true
            },
            new AStatus()
            {
                status = Status.shard,
                statusAmount = 3,
                targetPlayer = true,
                shardcost = 1
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.common, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class MagiBattery : Card
{
    public override string Name() => "Magi- Battery";

    // Cost 0 and retain are the same for every form; only the actions change.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 0,
        retain = true,
        art = Spr.cards_MagiBattery
    };

    // None gives 1 energy for shardcost 3, and A gives the same energy for shardcost 2. B puts a
    // one-card draw with shardcost 1 ahead of the energy with shardcost 2, so its two costs sit on
    // separate actions.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new AEnergy
            {
                changeAmount = 1,
                shardcost = 3
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new AEnergy
            {
                changeAmount = 1,
                shardcost = 2
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new ADrawCard
            {
                count = 1,
                shardcost = 1
            },
            new AEnergy
            {
                changeAmount = 1,
                shardcost = 2
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.uncommon, deck = Deck.shard, upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class BlockEvolution : Card
{
    public override string Name() => "Block Evolution";

    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        art = Spr.cards_BooksShield
    };

    // None lists three 1-shield actions, the last two each with shardcost 1, for a total
    // statusAmount of 3. A folds the two into one 2-shield action with a single shardcost 1, so it
    // still totals 3. B gives 1 tempShield plus a 3-shield action costing shardcost 2.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true,
                shardcost = 1
            },
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true,
                shardcost = 1
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new AStatus
            {
                status = Status.shield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AStatus
            {
                status = Status.shield,
                statusAmount = 2,
                targetPlayer = true,
                shardcost = 1
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new AStatus
            {
                status = Status.tempShield,
                statusAmount = 1,
                targetPlayer = true
            },
            new AStatus
            {
                status = Status.shield,
                statusAmount = 3,
                targetPlayer = true,
                shardcost = 2
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.common, deck = Deck.shard, upgradesTo = new[] {Upgrade.A, Upgrade.B })]
public class MeteorCard : Card
{
    public override string Name() => "Meteor";

    // Flippable in every form, with fixed cost 1 and fixed art.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 1,
        art = Spr.cards_Meteor,
        flippable = true
    };

    // Each form moves the player and then spawns a Geode with yAnimation 0. None moves -1 and puts
    // shardcost 1 on the spawn. A drops that shardcost. B doubles the move to -2 and keeps
    // shardcost 1.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new AMove()
            {
                dir = -1,
                targetPlayer = true
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                },
                shardcost = 1
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new AMove()
            {
                dir = -1,
                targetPlayer = true
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new AMove()
            {
                dir = -2,
                targetPlayer = true
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                },
                shardcost = 1
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.uncommon, deck = Deck.shard, upgradesTo = new[] {Upgrade.A, Upgrade.B })]
public  class MineralDeposit : Card
{
    public override string Name() => "Mineral Deposit";

    public override CardData GetData(State state) => new CardData()
    {
        cost = 2,
        art = Spr.cards_MineralDeposit,
        flippable = true
    };

    // Spawns and player moves alternate in list order. None: spawn, move -1, spawn. A adds a
    // second move -1 and a third spawn, both with shardcost 1. B uses one larger move of -3
    // between its two spawns. Every Geode is a new object with yAnimation 0.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            },
            new AMove()
            {
                dir = -1,
                targetPlayer = true,
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            },
            new AMove()
            {
                dir = -1,
                targetPlayer = true,
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            },
            new AMove()
            {
                dir = -1,
                targetPlayer = true,
                shardcost = 1
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                },
                shardcost = 1
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            },
            new AMove()
            {
                dir = -3,
                targetPlayer = true,
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.uncommon, deck = Deck.shard,upgradesTo = new[] { Upgrade.A, Upgrade.B })]

public class GeodeCard : Card
{
    public override string Name() => "Ol' Reliable";

    // Buoyant in every form. Only A sets exhaust false, so None and B both exhaust.
    public override CardData GetData(State state) => new CardData()
    {
        cost = 0,
        artTint = "7a78ff",
        exhaust = upgrade switch
        {
            Upgrade.None => true,
            Upgrade.A => false,
            Upgrade.B => true,
            _ => throw new ArgumentOutOfRangeException()
        },
        buoyant = true
    };

    // None and A spawn one Geode each, so their effects match and only exhaust sets them apart. B
    // spawns two.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>()
        {
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            }
        },
        Upgrade.A => new List<CardAction>
        {
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            }
        },
        Upgrade.B => new List<CardAction>
        {
            new ASpawn
            {
                // Only this first B spawn sets offset, to -1; the second spawn keeps its default
                // offset, so the two Geodes are placed differently.
                thing = new Geode
                {
                    yAnimation = 0
                },
                offset = -1
            },
            new ASpawn
            {
                thing = new Geode
                {
                    yAnimation = 0
                }
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}

[CardMeta(rarity = Rarity.uncommon, deck = Deck.shard,upgradesTo = new[] { Upgrade.A, Upgrade.B })]
public class CatchCard : Card
{
    public override string Name() => "Catch";

    // Cost is 1, or 0 for A. Exhaust and retain are set for every form.
    public override CardData GetData(State state) => new CardData()
    {
        cost = upgrade switch
        {
            Upgrade.None => 1,
            Upgrade.A => 0,
            Upgrade.B => 1,
            _ => throw new ArgumentOutOfRangeException()
        },
        exhaust = true,
        retain = true,
        art = Spr.cards_Catch
    };

    // None and A each run one ASlurpMidrowObject with default settings. B slurps, moves the player
    // -1, then slurps again, and the second slurp sets omitFromTooltips.
    public override List<CardAction> GetActions(State s, Combat c) => upgrade switch
    {
        Upgrade.None => new List<CardAction>
        {
            new ASlurpMidrowObject()
        },
        Upgrade.A => new List<CardAction>
        {
            new ASlurpMidrowObject()
        },
        Upgrade.B => new List<CardAction>
        {
            new ASlurpMidrowObject(),
            new AMove
            {
                dir = -1,
                targetPlayer = true
            },
            new ASlurpMidrowObject
            {
                omitFromTooltips = true
            }
        },
        _ => throw new ArgumentOutOfRangeException()
    };
}
