/*
 * Builds the option lists for story events, shops and mid-combat prompts. Each public method reads
 * the State it is given and returns a List<Choice>, where a Choice pairs a label and a key with
 * the CardAction objects to run when that option is picked. The methods share no fields; what they
 * vary on comes from the State, such as hard-event mode, hull, deck, crew, artifacts and story
 * counters. Random picks use a Rand seeded from rngCurrentEvent.seed plus a fixed per-method
 * offset, so the same event seed yields the same offer. Methods connect only through keys; for
 * example, the shop's fight key reappears on ShopFightBackOut's combat option.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Every method here is static and builds new Choice and action objects on each call, so a caller
/// can change a returned list without affecting later calls or other events.
/// </summary>
public static class Events
{
    /// <summary>
    /// Offers a risky repair or leaving. The repair option carries two outcomes, chosen by the
    /// Choice's chance fields: a full repair, or a token heal followed by a fight.
    /// </summary>
    public static List<Choice> AbandonedShipyard(State s)
    {
        // Integer division rounds down. For example, hullMax 11 gives a repair of 5, and hullMax 1
        // gives 0.
        var repairAmount = s.ship.hullMax / 2;
        return new List<Choice>()
        {
            new Choice
            {
                // Under hard events the chance is 0.67, otherwise 0.5. It goes with keyChance and
                // actionsChance below, which hold the alternative outcome, while key and actions
                // hold the plain repair.
                chance = s.GetHardEvents() ? 0.67 : 0.5,
                label = Loc.T("AbandonedShipyard_Yes", "Try to repair the ship."),
                key = "AbandonedShipyard_Repaired",
                actions = { new AShipUpgrades
                {
                    // The heal is wrapped in AShipUpgrades, as are the other hull changes in this
                    // file, rather than being added to the choice's actions directly.
                    actions = new()
                    {
                        new AHeal
                        {
                            healAmount = repairAmount,
                            targetPlayer = true
                        }
                    }
                }},
                keyChance = "AbandonedShipyard_Attacked",
                actionsChance =
                {
                    new AShipUpgrades
                    {
                        // In the alternative outcome the heal is fixed at 1 and is listed before
                        // AStartCombat, so the small repair comes first and the LightFighterZone2
                        // fight follows.
                        actions = new()
                        {
                            new AHeal
                            {
                                healAmount = 1,
                                targetPlayer = true
                            }
                        }
                    },
                    new AStartCombat
                    {
                        ai = new LightFighterZone2()
                    }
                }
            },
            new Choice
            {
                label = Loc.T("AbandonedShipyard_Leave", "Let's keep moving."),
                key = "AbandonedShipyard_Leave"
            }
        };
    }


    /// <summary>
    /// Offers to insert an empty, scaffold-skinned part into the player's ship near its middle. The
    /// label and the insert position both depend on the current part count.
    /// </summary>
    public static List<Choice> AddScaffold(State s)
    {
        // The part has type PType.empty; its skin is replaced below for one ship key.
        var scaff = new Part
        {
            type = PType.empty,
            skin = "scaffolding"
        };
        // Only a ship whose key is exactly "boat" gets the boat scaffold skin. Every other ship
        // keeps the default skin set above.
        if (s.ship.key == "boat")
        {
            scaff = new Part
            {
                type = PType.empty,
                skin = "scaffolding_boat"
            };
        }

        return new List<Choice>()
        {
            new Choice
            {
                // The label follows the parity of the part count. An even count gives the "middle"
                // text, and an odd count gives the "right of the middle part" text, matching the x
                // computed below.
                label = s.ship.parts.Count % 2 == 0 ? Loc.T("AddScaffold_Middle", "Sure!\n<c=choiceBold> - Add an unshootable scaffold in the middle of the ship</c>") : Loc.T("AddScaffold_MiddleRight", "Sure!\n<c=choiceBold> - Add an unshootable scaffold to the right of the middle ship part</c>"),
                key = "AddScaffold_Yes",
                actions = { new AShipUpgrades
                {
                    actions = new()
                    {
                        new AInsertPart
                        {
                            // x is half the part count rounded up. With 4 parts it is Ceiling(2.0)
                            // = 2, and with 5 parts it is Ceiling(2.5) = 3. The division by 2.0
                            // keeps the fraction so that Ceiling can round it up.
                            targetPlayer = true,
                            x = (int)Math.Ceiling(s.ship.parts.Count / 2.0),
                            part = scaff
                        }
                    }
                }}
            },
            new Choice
            {
                label = Loc.T("AddScaffold_No", "No thanks."),
                key = "AddScaffold_No"
            }
        };
    }

    /// <summary>
    /// Offers to trade one randomly chosen removable artifact for more max hull and a heal. With no
    /// removable artifact, the result holds a single decline option.
    /// </summary>
    public static List<Choice> ArtifactExchangeForHeal(State s)
    {
        // Artifacts whose meta marks them unremovable are dropped. ToList fixes the candidates, so
        // the count check and the random pick see the same list.
        var artifacts = s.EnumerateAllArtifacts().Where(r => !r.GetMeta().unremovable).ToList();
        // The max-hull gain is 3 under hard events and 5 otherwise. The same value goes into the
        // label and into AHullMax, so the two stay in step.
        int growAmount = s.GetHardEvents() ? 3 : 5;

        if (artifacts.Count() > 0)
        {
            // The event seed plus a fixed offset makes the artifact pick repeat for the same event
            // seed.
            Rand r = new(s.rngCurrentEvent.seed + 12997709);
            Artifact artifact = artifacts.Random(r);

            return new()
            {
                new()
                {
                    // The label is filled from two arguments: the artifact's localized name and
                    // growAmount.
                    label = Loc.T("ArtifactExchangeForHeal", "<c=downside>Trade away <c=artifact>{0}</c>.</c> Gain {1} max hull and heal to full.", artifact.GetLocName(), growAmount),
                    key = "ArtifactExchangeForHeal_YesPlease",
                    actions = { new ALoseArtifact { artifactType = artifact.Key() },
                        new AShipUpgrades
                        {
                            actions = new()
                            {
                                new AHullMax
                                {
                                    // Max hull is raised before the heal of 99, so the heal runs
                                    // against the already raised maximum.
                                    amount = growAmount,
                                    targetPlayer = true
                                },
                                new AHeal
                                {
                                    healAmount = 99,
                                    targetPlayer = true
                                }
                            }
                        }
                    }
                },
                new()
                {
                    label = Loc.T("ArtifactExchangeForHeal_No", "No thanks."),
                    key = "ArtifactExchangeForHeal_NoThanks"
                }
            };
        }

        // This fallback lists only the decline option. It reuses the decline key, and Loc.T gets
        // the key alone with no text argument.
        return new List<Choice>
            {
                new()
                {
                    label = Loc.T("ArtifactExchangeForHeal_No"),
                    key = "ArtifactExchangeForHeal_NoThanks"
                }
            };
    }

    /// <summary>
    /// A ransom demand: give up a random removable artifact or fight DrakePirate. The keys and one
    /// label change when a crew member with the eunice deck is present.
    /// </summary>
    public static List<Choice> ArtifactRansom(State s)
    {
        // The candidate artifacts are chosen as in ArtifactExchangeForHeal, but the seed offset
        // below differs, so the two events draw separately.
        var artifacts = s.EnumerateAllArtifacts().Where(r => !r.GetMeta().unremovable).ToList();
        // This is true when any crew character's deckType equals Deck.eunice. It selects the
        // "WithDrake" keys on all three options and the refusal label.
        bool isDrakeAlreadyThere = s.characters.Any(c => c.deckType == Deck.eunice);
        
        // When removable artifacts exist there are two options: pay, or refuse and fight.
        if (artifacts.Count() > 0)
        {
            Rand r = new(s.rngCurrentEvent.seed + 1299709);
            Artifact artifact = artifacts.Random(r);

            return new()
            {
                new()
                {
                    // Paying only removes the artifact and starts no combat. The key still changes
                    // with isDrakeAlreadyThere.
                    label = Loc.T("ArtifactRansom_Template", "Give her <c=choiceBold>{0}</c>.", artifact.GetLocName()),
                    key = isDrakeAlreadyThere ? "ArtifactRansomWithDrake_Yeah" : "ArtifactRansom_Yeah",
                    actions = { new ALoseArtifact { artifactType = artifact.Key() } }
                },
                new()
                {
                    label = isDrakeAlreadyThere ? Loc.T("ArtifactRansomWithDrake_No", "Over my dead body!!!") : Loc.T("ArtifactRansom_No", "Uh, no???"),
                    key = isDrakeAlreadyThere ? "ArtifactRansomWithDrake_No" : "ArtifactRansom_No",
                    actions =
                    {
                        new AStartCombat()
                        {
                            // The pirate AI is marked as reached from an event, and noAsteroids is
                            // set when hard events are on. The no-artifact branch below builds it
                            // the same way.
                            ai = new DrakePirate() { gotHereFromEvent = true, noAsteroids = s.GetHardEvents() }
                        }
                    }
                }
            };
        }

        // With nothing to hand over, the one option offered still starts the DrakePirate combat.
        return new List<Choice>
            {
                new()
                {
                    label = Loc.T("ArtifactRansom_WeHaveNone", "We... don't have any?"),
                    key = isDrakeAlreadyThere ? "ArtifactRansomWithDrake_WeHaveNone" : "ArtifactRansom_WeHaveNone",
                    actions =
                    {
                        new AStartCombat()
                        {
                            ai = new DrakePirate() { gotHereFromEvent = true, noAsteroids = s.GetHardEvents() }
                        }
                    }
                }
            };
    }

    /// <summary>
    /// Both options carry the same single action, a 1-hull heal for the player. Only the label and
    /// the key tell them apart.
    /// </summary>
    public static List<Choice> BooksShop(State s)
    {
        return new List<Choice>()
        {
            new Choice
            {
                label = Loc.T("BooksShop_Yes", "Yes"),
                key = "BooksShop_Yes",
                actions = { new AHeal
                {
                    healAmount = 1,
                    targetPlayer = true
                } }
            },
            new Choice
            {
                label = Loc.T("BooksShop_No", "No"),
                key = "BooksShop_No",
                actions = { new AHeal
                {
                    healAmount = 1,
                    targetPlayer = true
                } }
            }
        };
    }
    /// <summary>
    /// Offers three random picks from a fixed pool of starting bonuses: card offers, an artifact,
    /// upgrades, removals and max hull. A boss-artifact swap is added to the pool when ShieldPrep
    /// is owned.
    /// </summary>
    public static List<Choice> BootSequence(State s)
    {
        // The seeded Rand is used only for the final shuffle, so the three bonuses shown repeat
        // for the same event seed.
        Rand r = new(s.rngCurrentEvent.seed + 1299711);
        // All bonuses share this key, so the event continues the same way whichever one is picked.
        string key = ".zone_first";
        List<Choice> choices = new List<Choice>
        {
            new Choice
            {
                label = Loc.T("BootSequence_Offer3Uncommon", "Pick from 3 uncommon cards"),
                key = key,
                actions = new List<CardAction>
                    {
                        new ACardOffering
                        {
                            // canSkip is false on the card offers here, so the offer cannot be
                            // passed over.
                            amount = 3,
                            rarityOverride = Rarity.uncommon,
                            canSkip = false
                        }
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_Offer3Rare", "Gain 1 random rare card"),
                key = key,
                actions = new List<CardAction>
                    {
                        new ACardOffering
                        {
                            amount = 1,
                            rarityOverride = Rarity.rare,
                            canSkip = false
                        }
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_CommonArtifact", "Gain 1 common artifact"),
                key = key,
                actions = new List<CardAction>
                    {
                        new AArtifactOffering
                        {
                            amount = 1,
                            limitPools = new List<ArtifactPool>
                            {
                                ArtifactPool.Common
                            }
                        }
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_Upgrade", "Upgrade a card"),
                key = key,
                actions = new List<CardAction>
                    {
                        new AUpgradeCardSelect()
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_Upgrade2A", "Upgrade 2 random cards to type A"),
                key = key,
                actions = new List<CardAction>
                    {
                        new AUpgradeCardRandom
                        {
                            upgradePath = Upgrade.A,
                            count = 2
                        }
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_Upgrade2B", "Upgrade 2 random cards to type B"),
                key = key,
                actions = new List<CardAction>
                    {
                        new AUpgradeCardRandom
                        {
                            upgradePath = Upgrade.B,
                            count = 2
                        }
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_Remove2Cards", "Remove 2 cards"),
                key = key,
                actions = new List<CardAction>
                    {
                        new ARemoveCard(),
                        new ARemoveCard
                        {
                            omitFromTooltips = true
                        }
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_Gain1of3Common", "Remove a card, then gain 1 of 3 common cards"),
                key = key,
                actions = new List<CardAction>
                    {
                         new ARemoveCard(),
                         new ACardOffering
                         {
                             amount = 3,
                             rarityOverride = Rarity.common,
                             canSkip = false
                         }
                    }
            },
            new Choice
            {
                label = Loc.T("BootSequence_GainHull", "Gain 3 <c=hull>max hull</c>"),
                key = key,
                actions = new List<CardAction>
                    {
                        new AShipUpgrades
                        {
                            actions = new()
                            {
                                new AHullMax
                                {
                                    // Max hull rises by 3 and the ship then heals by 3, so current
                                    // hull goes up along with the new maximum.
                                    amount = 3,
                                    targetPlayer = true
                                },
                                new AHeal
                                {
                                    healAmount = 3,
                                    targetPlayer = true
                                }
                            }
                        }
                    }
            }
        };

        // The swap option is added only when some owned artifact is a ShieldPrep. That makes 10
        // candidates instead of 9 before the random draw.
        if (s.EnumerateAllArtifacts().Where(r => r is ShieldPrep).ToList().Count > 0)
        {
            choices.Add(new Choice
            {
                label = Loc.T("BootSequence_ReplaceWithBossArtifact", "Replace <c=artifact>WARP PREP</c> with a boss artifact"),
                key = key,
                actions = new List<CardAction>
                {
                    new ALoseArtifact()
                    {
                        // The artifact is named by the literal string "ShieldPrep" here, while the
                        // check above uses the type. It is removed before the boss-pool offer,
                        // which cannot be skipped.
                        artifactType = "ShieldPrep"
                    },
                    new AArtifactOffering
                    {
                        amount = 1,
                        canSkip = false,
                        limitPools = new List<ArtifactPool>
                        {
                            ArtifactPool.Boss
                        }
                    }
                }
            });
        }

        // The shuffle runs on the full pool and the first three are kept, so each call shows three
        // distinct bonuses.
        return choices.Shuffle(r).Take(3).ToList();
    }
    /// <summary>
    /// Builds the downside options that go with the starting bonuses: a Debris card, -2 max hull or
    /// -1 max shield.
    /// </summary>
    public static List<Choice> BootSequenceDownside(State s)
    {
        // The offset differs from BootSequence's, so this shuffle draws separately from the bonus
        // shuffle.
        Rand r = new(s.rngCurrentEvent.seed + 439591285u);
        // The key differs from the ".zone_first" key used by the bonus options.
        string key = "BootSequence";
        return new List<Choice>
        {
            new Choice
            {
                label = Loc.T("BootSequenceDownsideDebris", "<c=downside>Gain 1 <c=trash>Debris</c></c>"),
                key = key,
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        amount = 1,
                        card = new NonTempTrash()
                    }
                }
            },
            new Choice
            {
                label = Loc.T("BootSequenceDownsideMaxHull", "<c=downside>Lose 2 <c=hull>max hull</c></c>"),
                key = key,
                actions = new List<CardAction>
                {
                    new AHullMax
                    {
                        // Negative amounts turn AHullMax and AShieldMax into reductions. The
                        // labels state the same 2 and 1.
                        amount = -2,
                        targetPlayer = true
                    }
                }
            },
            new Choice
            {
                label = Loc.T("BootSequenceDownsideMaxShield", "<c=downside>Lose 1 <c=keyword>max shield</c></c>"),
                key = key,
                actions = new List<CardAction>
                {
                    new AShieldMax
                    {
                        amount = -1,
                        targetPlayer = true
                    }
                }
            }
        }.Shuffle(r).Take(3).ToList();
    }

    /// <summary>
    /// The smuggler sells one artifact. The Choice's chance fields split accepting into a quiet
    /// outcome and one that adds ADanger.
    /// </summary>
    public static List<Choice> CafeSmuggler(State s)
    {
        // The chance is 0.75 under hard events and 0.5 otherwise. Both outcomes give the same
        // unskippable single-artifact offer; the alternative outcome also appends ADanger.
        return new List<Choice>()
        {
            new Choice
            {
                label = Loc.T("CafeSmuggler_Yes", "Sure!"),
                chance = s.GetHardEvents() ? 0.75 : 0.5,
                key = "CafeSmuggler_Yes_NoFight",
                actions = new List<CardAction> { new AArtifactOffering
                {
                    amount= 1,
                    canSkip = false
                } },
                keyChance = "CafeSmuggler_Yes_YesFight",
                actionsChance = new List<CardAction>
                {
                    new AArtifactOffering
                    {
                        amount= 1,
                        canSkip = false
                    },
                    new ADanger()
                }
            },
             new Choice
            {
                label = Loc.T("CafeSmuggler_No", "Nah."),
                key = "CafeSmuggler_No"
             }
        };
    }
    /// <summary>
    /// A follow-up with one option that starts combat against HeavyFighter. Its key matches the
    /// CafeSmuggler_EnterCombat label.
    /// </summary>
    public static List<Choice> CafeSmugglerEnterCombat(State s)
    {
        return new List<Choice>()
        {
            new Choice
            {
                label = Loc.T("CafeSmuggler_EnterCombat", "I knew it!!!"),
                key = "CafeSmuggler_EnterCombat",
                actions = new List<CardAction>
                {
                    new AStartCombat()
                    {
                        ai = new HeavyFighter()
                    }
                }
            }
        };
    }

    /// <summary>
    /// Builds one card-offer option per crew member, limited to that member's deck, and then a
    /// final refusal option.
    /// </summary>
    public static List<Choice> ChoiceCardRewardOfYourColorChoice(State s)
    {
        // The offer size is 2 under hard events and 3 otherwise. It appears in the label as {2}
        // and as the offering amount.
        int offeringAmount = s.GetHardEvents() ? 2 : 3;
        var choices = s.characters.Select((Character ch) =>
        {
            var c = new Choice();
            // When a character has no deckType, the colour argument falls back to the literal
            // "ffffff". The name is upper-cased for display.
            c.label = Loc.T("ChoiceCardRewardOfYourColorChoice_Yes", "Obtain one of {2} <c={0}>{1}</c> cards.", ch.deckType?.Key() ?? "ffffff", Character.GetDisplayName(ch.type, s).ToUpper(), offeringAmount);
            // The key ends with the deck's Key(). For a null deckType the conditional access
            // yields null, and string concatenation turns that into an empty suffix.
            c.key = "ChoiceCardRewardOfYourColorChoice_" + ch.deckType?.Key();
            c.actions.Add(new ACardOffering()
            {
                amount = offeringAmount,
                limitDeck = ch.deckType,
                canSkip = false,
            });
            return c;
        }).ToList();
        // The refusal option is appended after the per-character options, so it comes last.
        choices.Add(new Choice
        {
            label = Loc.T("ChoiceCardRewardOfYourColorChoice_No", "I don't trust this!"),
            key = "ChoiceCardRewardOfYourColorChoice_No"
        });
        return choices;
    }

    /// <summary>
    /// Trades hull damage for common artifacts: a small loss for one artifact, or a larger loss for
    /// a choice among several.
    /// </summary>
    public static List<Choice> ChoiceHPForArtifact(State s)
    {
        var minHpLoss = 1;
        var maxHpLoss = 3;
        var hardMode = s.GetHardEvents();
        // The larger option offers 3 artifacts under hard events and 4 otherwise. Both the label
        // and the offering read this value.
        var hardAmount = hardMode ? 3 : 4;
        return new List<Choice>()
        {
            new Choice
            {
                label = Loc.T("ChoiceHPForArtifact_YesSmall", "Grab the first thing you can find!\n<c=hurt> - Lose {0} HP,</c> <c=heal>Gain 1 artifact</c>", minHpLoss),
                key = "ChoiceHPForArtifact_YesSmall",
                actions = new()
                {
                    new AHurt()
                    {
                        // AHurt comes before the artifact offer in both options, so the damage is
                        // applied first.
                        hurtAmount = minHpLoss,
                        targetPlayer = true,
                    },
                    new AArtifactOffering()
                    {
                        amount = 1,
                        limitPools = new List<ArtifactPool>{ ArtifactPool.Common }
                    }
                }
            },
            new Choice
            {
                label = Loc.T("ChoiceHPForArtifact_YesLarge", "Let's look around for a bit.\n<c=hurt> - Lose {0} HP,</c> <c=heal>Gain 1 of {1} artifacts</c>", maxHpLoss, hardAmount),
                key = "ChoiceHPForArtifact_YesLarge",
                actions = new()
                {
                    new AHurt()
                    {
                        hurtAmount = maxHpLoss,
                        targetPlayer = true,
                    },
                    new AArtifactOffering()
                    {
                        amount = hardAmount,
                        limitPools = new List<ArtifactPool>{ ArtifactPool.Common }
                    }
                }
            },
            new Choice
            {
                label = Loc.T("ChoiceHPForArtifact_No", "It's not worth it. Let's go."),
                key = "ChoiceHPForArtifact_No"
            }
        };
    }

    /// <summary>
    /// Offers to swap any one crew member for a single randomly chosen unlocked character who is
    /// not yet aboard. Refusing is always possible.
    /// </summary>
    public static List<Choice> CrystallizedFriendEvent(State s)
    {
        // Seeding from the event seed plus an offset makes the same newcomer appear for the same
        // event seed.
        var r = new Rand(s.rngCurrentEvent.seed + 40455781u);
        // The candidates are the unlocked decks that no current crew character uses. With every
        // unlocked deck already aboard the list is empty.
        var characters = s.storyVars.GetUnlockedChars().Where((Deck dt) => !s.characters.Any((Character ch) => ch.deckType == dt)).ToList();
        var choices = new List<Choice>();
        // With no candidate, only the refusal below is added.
        if (characters.Count > 0)
        {
            // One newcomer is drawn for the whole event, and every replace option offers that same
            // newcomer.
            var foundCharacter = characters.Random(r);
            choices.AddRange(s.characters.Select((Character ch) =>
            {
                var c = new Choice();
                // Four arguments fill the label: the old member's colour (with the same "ffffff"
                // fallback) and upper-cased name, then the newcomer's Key() and upper-cased name.
                c.label = Loc.T("CrystallizedFriendEvent_{1}", "Replace <c={0}>{1}</c> with <c={2}>{3}</c>",
                    ch.deckType?.Key() ?? "ffffff", Character.GetDisplayName(ch.type, s).ToUpper(), foundCharacter.Key(),
                    Character.GetDisplayName(foundCharacter, s).ToUpper());
                // The key interpolates the newcomer's Deck value directly rather than its Key(),
                // so every replace option shares one key.
                c.key = $"CrystallizedFriendEvent_{foundCharacter}";

                // deckType!.Value requires the crew member to have a deck; on a null Nullable,
                // .Value throws InvalidOperationException.
                c.actions.Add(new ARemoveCharacter()
                {
                    deck = ch.deckType!.Value
                });
                // The old member is removed before the newcomer is added, and the
                // CrystalizeFriendBgPoof action runs last.
                c.actions.Add(new AAddCharacter()
                {
                    deck = foundCharacter
                });
                c.actions.Add(new CrystalizeFriendBgPoof());
                return c;
            }));
        }
        choices.Add(new Choice
        {
            label = Loc.T("CrystallizedFriendEvent_Refuse", "They'll be fine."),
            key = "CrystallizedFriendEvent_Refuse"
        });
        return choices;
    }

    /// <summary>
    /// The options are a small free gift of one Leech, a bigger gift of two Leeches that costs a
    /// share of current hull, or declining.
    /// </summary>
    public static List<Choice> DraculaTime(State s)
    {
        // The hull cost is a share of current hull: 60% under hard events, 30% otherwise, rounded
        // with Math.Round. For hull 17 that is 5.1, giving 5, or 10.2, giving 10.
        int hullloss = (int)Math.Round((double)s.ship.hull * (s.GetHardEvents() ? 0.6 : 0.3));
        List<Choice> list = new List<Choice>();
        list.Add(new Choice
        {
            label = Loc.T("DraculaTime_ALittle", "Just a little.\n<c=heal> - Gain a <c=card>Leech</c></c>"),
            key = "DraculaTime_After",
            actions = new List<CardAction>
            {
                new AAddCard
                {
                    card = new DraculaCard(),
                    callItTheDeckNotTheDrawPile = true
                }
            }
        });
        // The choices are, in order: a little, a lot, no thanks.
        Choice aLotChoice = new Choice();
        // The label picks the 60% or 30% text to match the hull cost above and shows the computed
        // amount.
        aLotChoice.label = s.GetHardEvents() ? Loc.T("DraculaTime_ALotHard", "Ok, I'll take a lot.\n<c=heal> - Gain two <c=card>Leeches</c></c>, </c><c=hurt>lose 60% hull ({0})</c>", hullloss) : Loc.T("DraculaTime_ALot", "Ok, I'll take a lot.\n<c=heal> - Gain two <c=card>Leeches</c></c>, </c><c=hurt>lose 30% hull ({0})</c>", hullloss);
        aLotChoice.key = "DraculaTime_After";
        aLotChoice.actions = new List<CardAction>
        {
            new AHurt
            {
                // Damage comes first, then the two cards. The second AAddCard is hidden from
                // tooltips, so the pair is shown once.
                hurtAmount = hullloss,
                targetPlayer = true
            },
            new AAddCard
            {
                card = new DraculaCard(),
                callItTheDeckNotTheDrawPile = true
            },
            new AAddCard
            {
                card = new DraculaCard(),
                omitFromTooltips = true
            }
        };
        // Adds the "a lot" option, putting it second.
        list.Add(aLotChoice);
        list.Add(new Choice
        {
            label = Loc.T("DraculaTime_NoThanks", "No thanks, Dracula!"),
            key = "DraculaTime_No"
        });
        return list;
    }

    /// <summary>
    /// Offers to duplicate a chosen deck card once for free, or four times at the cost of max hull,
    /// or to decline.
    /// </summary>
    public static List<Choice> DupeEvent(State s)
    {

        // The stored value is negative, -4 under hard events and -3 otherwise, because AHullMax
        // treats a negative amount as a loss.
        var downside = s.GetHardEvents() ? -4 : -3;

        List<Choice> list = new();
        list.Add(new Choice
        {
            label = Loc.T("DupeEvent_One", "Duplicate a card in your deck."),
            key = "DupeEvent_One",
            actions = new()
            {
                new ACardSelect
                {
                    // CardSelectDuplicate runs on the card picked from the deck; count sets how
                    // many copies are made.
                    browseAction = new CardSelectDuplicate()
                    {
                        count = 1,
                    },
                    browseSource = CardBrowse.Source.Deck
                }
            },
        });

        // The label negates the downside to show a positive number, such as 3 or 4.
        list.Add(new Choice
        {
            label = Loc.T("DupeEvent_Four", "Duplicate a card in your deck <c=keyword>four times</c>. <c=downside>Lose {0} max hull.</c>", downside * -1),
            key = "DupeEvent_Four",
            actions = new()
            {
                new ACardSelect
                {
                    browseAction = new CardSelectDuplicate()
                    {
                        count = 4,
                    },
                    browseSource = CardBrowse.Source.Deck
                },
                new AShipUpgrades
                {
                    actions = { new AHullMax
                    {
                        // The max-hull loss runs after the card selection, inside AShipUpgrades.
                        amount = downside,
                        targetPlayer = true
                    } }
                }
            }
        });

        // The decline option sets an explicitly empty action list instead of relying on the
        // default.
        list.Add(new Choice
        {
            label = Loc.T("DupeEvent_No", "Mmm... no thanks."),
            key = "DupeEvent_No",
            actions = new()
        });

        return list;
    }

    /// <summary>
    /// The options are three fixed cards: repair, cannon or dodge. They share one follow-up key,
    /// and each shows the added card's trait tooltips.
    /// </summary>
    public static List<Choice> EphemeralCardGift(State s)
    {
        return new List<Choice>()
        {
            new Choice
            {
                label = Loc.T("EphemeralCardGift_Healing", "Healing."),
                key = "EphemeralCardGift_After",
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        card = new EphemeralRepairs(),
                        showCardTraitTooltips = true
                    }
                }
            },
            new Choice
            {
                label = Loc.T("EphemeralCardGift_Damage", "Damage."),
                key = "EphemeralCardGift_After",
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        card = new EphemeralCannon(),
                        showCardTraitTooltips = true
                    }
                }
            },
            new Choice
            {
                label = Loc.T("EphemeralCardGift_Evasion", "Evasion."),
                key = "EphemeralCardGift_After",
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        card = new EphemeralDodge(),
                        showCardTraitTooltips = true
                    }
                }
            }
        };
    }

    /// <summary>
    /// True when at least one deck card reports IsUpgradable. NewShop and UpgradeRandomAOrB check
    /// it before offering a manual upgrade, so the upgrade picker is not offered with nothing to
    /// choose.
    /// </summary>
    private static bool IsSafeToOfferUpgradeCardSelect(State s)
    {
        return s.deck.Any((Card c) => c.IsUpgradable());
    }
    
    /// <summary>
    /// Offers cards from characters who are unlocked but not in the crew: at most three such decks,
    /// chosen at random, each with its own offer, plus a refusal.
    /// </summary>
    public static List<Choice> ForeignCardOffering(State s)
    {
        // The seed offset fixes which three decks are shown for a given event seed.
        Rand r = new(s.rngCurrentEvent.seed + 2345897u);
        int offeringAmount = s.GetHardEvents() ? 2 : 3;
        // Decks already used by the crew are left out. Shuffle then Take(3) keeps up to three, and
        // fewer when fewer qualify, with only the refusal when none do.
        var choices = s.storyVars.GetUnlockedChars().Where((Deck dt) => !s.characters.Any((Character ch) => ch.deckType == dt))
                .Select((deckType) => new Choice()
                {
                    label = Loc.T("ForeignCardOffering_Yes", "Take one of {2} <c={0}>{1}</c> cards.", deckType, Character.GetDisplayName(deckType, s).ToUpper(), offeringAmount),
                    key = "ForeignCardOffering_After",
                    actions = new()
                    {
                        new ACardOffering()
                        {
                            amount = offeringAmount,
                            limitDeck = deckType
                        }
                    }
                })
                .ToList().Shuffle(r).Take(3).ToList();
        // The refusal is added after the shuffle and the trim, so it is never cut and stays last.
        choices.Add(new Choice()
        {
            label = Loc.T("ForeignCardOffering_Refuse", "No thanks."),
            key = "ForeignCardOffering_Refuse",
        });
        return choices;
    }

    /// <summary>
    /// A single option that starts combat against ForestBandit. The label is a plain string and the
    /// key is "...".
    /// </summary>
    public static List<Choice> ForestDemo(State s)
    {
        return new()
        {
            new ()
            {
                label = "Okay let's do this",
                key = "...",
                actions = new()
                {
                    new AStartCombat()
                    {
                        ai = new ForestBandit()
                    }
                }
            }
        };
    }

    /// <summary>
    /// Like ChoiceCardRewardOfYourColorChoice, but every offer is forced to rare and all
    /// per-character options share the key "FreddyMerchantry_Yes".
    /// </summary>
    public static List<Choice> FreddyMerchantry(State s)
    {
        int offeringAmount = s.GetHardEvents() ? 2 : 3;
        var choices = s.characters.Select((Character ch) =>
        {
            var c = new Choice();
            // The argument order differs from the similar label above: {0} is the count, {1} the
            // colour (defaulting to "ffffff") and {2} the upper-cased name.
            c.label = Loc.T("FreddyMerchantry_Item", "Obtain one of {0} rare <c={1}>{2}</c> cards.", offeringAmount, ch.deckType?.Key() ?? "ffffff", Character.GetDisplayName(ch.type, s).ToUpper());
            c.key = "FreddyMerchantry_Yes";
            c.actions.Add(new ACardOffering()
            {
                amount = offeringAmount,
                limitDeck = ch.deckType,
                canSkip = false,
                rarityOverride = Rarity.rare
            });
            return c;
        }).ToList();
        choices.Add(new Choice
        {
            label = Loc.T("FreddyMerchantry_No", "No thanks."),
            key = "FreddyMerchantry_No"
        });
        return choices;
    }

    /// <summary>
    /// The options are the ScrapArmor artifact, or a heal of half max hull that shows the garbogirl
    /// extra art. There is no option without an effect.
    /// </summary>
    public static List<Choice> GarboGirlShop(State s)
    {
        // Integer division rounds down, so hullMax 9 heals 4.
        int num = s.ship.hullMax / 2;
        return new List<Choice>()
        {
            new Choice
            {
                label = Loc.T("GarboGirlShop_ScrapArmor", "Extra spicy!!!"),
                key = "GarboGirlShop_ScrapArmor",
                actions = new List<CardAction>
                {
                    new AAddArtifact()
                    {
                        artifact = new ScrapArmor()
                    }
                }
            },
            new Choice
            {
                label = Loc.T("GarboGirlShop_Heal", "Uh, regular please."),
                key = "GarboGirlShop_Heal",
                actions = new List<CardAction>
                {
                    new AShipUpgrades
                    {
                        actions = new()
                        {
                            new AHeal
                            {
                                healAmount = num,
                                targetPlayer = true,
                                extraArt = "garbogirl"
                            }
                        }
                    }
                }
            }
        };
    }

    /// <summary>
    /// The options are a single rare-card gift or removing one card.
    /// </summary>
    public static List<Choice> GrandmaShop(State s)
    {
        return new List<Choice>()
        {
            new Choice
            {
                // Under hard events the label promises a plain rare card, and otherwise an
                // upgraded one.
                label = s.GetHardEvents() ? Loc.T("GrandmaShop_RareHard", "One treat please!\n<c=heal>-Gain one random rare card</c>") : Loc.T("GrandmaShop_Rare", "One treat please!\n<c=heal>-Gain one random upgraded rare card</c>"),
                key = "GrandmaShop_Rare",
                actions = new List<CardAction>
                {
                    new ACardOffering
                    {
                        // overrideUpgradeChances is true only when hard events are off, which is
                        // what backs the "upgraded" wording in the easier label.
                        amount         = 1,
                        canSkip        = false,
                        rarityOverride = Rarity.rare,
                        overrideUpgradeChances = !s.GetHardEvents()
                    }
                }
            },
            new Choice
            {
                label = Loc.T("GrandmaShop_Trash", "Can we use your trash can?\n<c=heal>-Remove a card"),
                key = "GrandmaShop_Trash",
                actions = new List<CardAction>
                {
                    new ARemoveCard()
                }
            }
        };
    }

    /// <summary>
    /// A mid-combat duel offer. Both answers run AKnightHonor, differing only in acceptedADuel, so
    /// the honor action runs whether the duel is accepted or refused.
    /// </summary>
    public static List<Choice> KnightCombatChoices(State s)
    {
        string yesKey = "Knight_Midcombat_Yes";
        string noKey = "Knight_Midcombat_No";
        return new List<Choice>()
        {
            new Choice
            {
                label = Loc.T("Knight_Midcombat_YesPlease", "We accept!"),
                key = yesKey,
                actions =
                {
                    new AKnightHonor()
                    {
                        acceptedADuel = true
                    }
                },
            },
            new Choice
            {
                label = Loc.T("Knight_Midcombat_NoThanks", "No way!"),
                key = noKey,
                actions =
                {
                    new AKnightHonor()
                    {
                        acceptedADuel = false
                    }
                },
            },
        };
    }
    /// <summary>
    /// Gives one option per crew member to destroy a random deck card of that member's deck, plus a
    /// fallback that costs half of current hull.
    /// </summary>
    public static List<Choice> LoseCharacterCard(State s)
    {
        List<Choice> list = new List<Choice>();
        foreach (Character character in s.characters)
        {
            // Cards are matched by their meta deck against the character's deckType. A character
            // with no matching cards gets no option.
            List<Card> source = (from card in s.deck
                                 where card.GetMeta().deck == character.deckType
                                 select card).ToList();
            if (source.Count() > 0)
            {
                // A new Rand with the same seed is made for each character, so each character's
                // draw starts from the same generator state.
                Rand r = new Rand(s.rngCurrentEvent.seed + 82347501u);
                Card card2 = source.Random(r);
                // The label appends " A" or " B" to the card name according to its upgrade and
                // nothing for Upgrade.None. The key ends with the deck's Key().
                list.Add(new Choice
                {
                    label = Loc.T("LoseCharacterCard_Yes", "Lose <c={0}>{1}</c>.", card2.GetMeta().deck.Key(), card2.GetLocName() + card2.upgrade switch
                    {
                        Upgrade.None => "",
                        Upgrade.A => " A",
                        Upgrade.B => " B"
                    }),
                    key = "LoseCharacterCard_" + card2.GetMeta().deck.Key(),
                    actions = new List<CardAction>
                    {
                        new ADestroyCard
                        {
                            // ADestroyCard names the exact card instance picked above, not just a
                            // card type.
                            card = card2
                        }
                    }
                });
            }
        }
        // Integer division rounds down, so hull 9 costs 4 and hull 1 costs 0. The jettison option
        // is added for any crew.
        int halfHull = s.ship.hull / 2;
        list.Add(new Choice
        {
            label = Loc.T("LoseCharacterCard_No", "Jettison part of the hull!\n<c=downside>-Lose half your hull ({0}).", halfHull),
            key = "LoseCharacterCard_No",
            actions = new List<CardAction>
            {
                new AHurt
                {
                    hurtAmount = halfHull,
                    targetPlayer = true
                }
            }
        });
        return list;
    }

    /// <summary>
    /// Assembles the shop menu from options that each depend on the current state, then appends the
    /// skip option, which is always present.
    /// </summary>
    public static List<Choice> NewShop(State s)
    {
        List<Choice> choices = new();

        // Half of max hull, rounded down, is the repair amount; hullMax 13 repairs 6.
        var num = s.ship.hullMax / 2;
        // Repair is offered only when hull is below its maximum.
        if (s.ship.hull < s.ship.hullMax)
        {
            choices.Add(new Choice
            {
                label = Loc.T("NewShop_Heal", "Repair <c=heal>{0}</c> hull", num),
                key = ".shopHeal",
                actions = new()
                {
                    new AShipUpgrades
                    {
                        actions = new()
                        {
                            new AHeal
                            {
                                healAmount = num,
                                targetPlayer = true
                            }
                        }
                    }
                }
            });
        }

        // Removing a card needs at least one card in the deck.
        if (s.deck.Count > 0)
        {
            choices.Add(new Choice
            {
                label = Loc.T("NewShop_RemoveCard", "Remove a card"),
                key = ".shopRemoveCard",
                actions = new()
                {
                    new ARemoveCard()
                }
            });
        }
        // Removing two cards needs at least two cards and an artifact whose runtime type is
        // exactly JettisonHatch. The GetType() comparison does not match subclasses, and only
        // s.artifacts is checked.
        if (s.deck.Count > 1)
        {
            if (s.artifacts.Any((Artifact a) => a.GetType() == typeof(JettisonHatch)))
            {
                choices.Add(new Choice
                {
                    label = Loc.T("NewShop_RemoveTwoCards", "Remove two cards"),
                    key = ".shopRemoveTwoCards",
                    actions = new()
                    {
                        new ARemoveCard(),
                        new ARemoveCard()
                    }
                });
            }
        }
        // The upgrade option is held back when no deck card can be upgraded.
        if (IsSafeToOfferUpgradeCardSelect(s))
        {
            choices.Add(new Choice
            {
                label = Loc.T("NewShop_UpgradeCard", "Upgrade a card"),
                key = ".shopUpgradeCard",
                actions = new()
                {
                    new AUpgradeCardSelect()
                }
            });
        }

        // Both counters must pass: more than 2 runs and more than 1 win, so runCount 3 with
        // winCount 2 is the smallest pair that unlocks the option. It has no actions; its key
        // ".shopAboutToDestroyYou" is the same one ShopFightBackOut uses for the combat option.
        if (s.storyVars.runCount > 2 && s.storyVars.winCount > 1)
        {
            choices.Add(new Choice
            {
                label = "<c=textFightShopkeep>" + Loc.T("NewShop_Fight", "Fight me") + "</c>",
                key = ".shopAboutToDestroyYou"
            });
        }
        
        // The skip option leads to the ".shopSkip_Confirm" key instead of leaving at once;
        // ShopSkipConfirm holds the ".shopSkip" key that leaves.
        choices.Add(new Choice
        {
            label = Loc.T("NewShop_Skip", "No thanks."),
            key = ".shopSkip_Confirm"
        });
        return choices;
    }

    /// <summary>
    /// A two-step confirmation for leaving the shop. Neither option has actions, so the outcome
    /// depends only on the key.
    /// </summary>
    public static List<Choice> ShopSkipConfirm(State s)
    {
        return new List<Choice> {
            new Choice
            {
                label = Loc.T("ShopSkipConfirm_Yes", "Yeah, see ya!"),
                key = ".shopSkip"
            },

            new Choice
            {
                label = Loc.T("ShopSkipConfirm_No", "On second thought..."),
                key = "ShopSkipConfirm_No"
            }
        };
    }

    /// <summary>
    /// Confirms the shop fight. Only the accepting option starts combat against Shopkeep; backing
    /// out has no actions.
    /// </summary>
    public static List<Choice> ShopFightBackOut(State s)
    {
        return new List<Choice> {
            new Choice
            {
                label = Loc.T("ShopFightBackOut_Yes", "Let's do this."),
                key = ".shopAboutToDestroyYou",
                actions = new(){
                    new AStartCombat()
                    {
                        ai = new Shopkeep()
                    }
                }
            },

            new Choice
            {
                label = Loc.T("ShopFightBackOut_No", "Mmmmaybe not."),
                key = "ShopFightBackOut_No"
            }
        };
    }

    /// <summary>
    /// A single option with no key that grants the BrokenGlasses artifact.
    /// </summary>
    public static List<Choice> DefeatedShopkeep(State s)
    {
        return new List<Choice> {
            new Choice
            {
                label = Loc.T("DefeatedShopkeep_TakeThese", "Take these..."),
                actions = new(){ new AAddArtifact()
                {
                    artifact = new BrokenGlasses()
                } 
                }
            }
        };
    }
    /// <summary>
    /// The three name options are George, Riggs and Spike Two. George and Spike Two run
    /// ARenameSpike, and Riggs carries no action, so picking it changes no stored name.
    /// </summary>
    public static List<Choice> RenameSpikeCombatChoices(State s)
    {
        List<Choice> list = new();
        list.Add(new()
        {
            label = Loc.T("Spike_Midcombat_George", "George."),
            key = "Spike_Midcombat_George",
            actions = { new ARenameSpike { spikeName = StoryVars.SpikeNames.george } }
        });
        list.Add(new()
        {
            label = Loc.T("Spike_Midcombat_Riggs", "Riggs."),
            key = "Spike_Midcombat_Riggs"
        });
        list.Add(new()
        {
            label = Loc.T("Spike_Midcombat_SpikeTwo", "Spike Two."),
            key = "Spike_Midcombat_SpikeTwo",
            actions = { new ARenameSpike { spikeName = StoryVars.SpikeNames.spiketwo } }
        });
        return list;
    }

    /// <summary>
    /// Offers a ship shuffle that adds max hull, or declining. The bonus is 1 under hard events and
    /// 2 otherwise.
    /// </summary>
    public static List<Choice> ReorganizeShip(State s)
    {
        List<Choice> list = new();
        // Each branch uses its own label key: "ReorganizeShip_Yeah" for the 1-hull text and
        // "ReorganizeShip_Yeah_AndHull" for the 2-hull text.
        list.Add(new()
        {
            label = s.GetHardEvents() ? Loc.T("ReorganizeShip_Yeah", "Shuffle me!\n<c=choiceBold> - Shuffle your ship parts and gain 1 max hull</c>") : Loc.T("ReorganizeShip_Yeah_AndHull", "Shuffle me!\n<c=choiceBold> - Shuffle your ship parts and gain 2 max hull</c>"),
            key = "ReorganizeShip_Yeah",
            actions =
            {
                s.GetHardEvents() ?
                new AShipUpgrades()
                {
                    actions = new(){
                        new AShuffleShip()
                        {
                            targetPlayer = true
                        },
                        new AHullMax()
                        {
                            amount = 1,
                            targetPlayer = true
                        },
                        new AHeal()
                        {
                            healAmount = 1,
                            targetPlayer = true
                        }
                    }
                }
                :
                new AShipUpgrades()
                {
                    actions = new(){
                        new AShuffleShip()
                        {
                            targetPlayer = true
                        },
                        new AHullMax()
                        {
                            amount = 2,
                            targetPlayer = true
                        },
                        new AHeal()
                        {
                            healAmount = 2,
                            targetPlayer = true
                        }
                    }
                }
            }
        });
        list.Add(new()
        {
            label = Loc.T("ReorganizeShip_No", "Absolutely not."),
            key = "ReorganizeShip_No"
        });
        return list;
    }

    /// <summary>
    /// Takes its options from RunWinHelpers. When it returns none, one keyless farewell option is
    /// added so that the list is never empty.
    /// </summary>
    public static List<Choice> RunWinWho(State s)
    {
        List<Choice> choices = RunWinHelpers.GetChoices(s);
        if (choices.Count == 0)
        {
            choices.Add(new Choice() { label = Loc.T("RunWin_NoOneLeft", "See ya next time!") });
        }
        return choices;
    }

    /// <summary>
    /// Accepting the football request has no action. Declining runs AEscape with targetPlayer
    /// false.
    /// </summary>
    public static List<Choice> SashaFootballChoices(State s)
    {
        List<Choice> list = new();
        list.Add(new()
        {
            label = Loc.T("Sasha_Midcombat_Choice_Yes", "Sure, why not."),
            key = "Sasha_Midcombat_Yes"
        });
        list.Add(new()
        {
            label = Loc.T("Sasha_Midcombat_Choice_No", "We're kind of busy right now."),
            key = "Sasha_Midcombat_No",

            actions = { new AEscape { targetPlayer = false } }
        });

        return list;
    }

    /// <summary>
    /// The prize options are a choice of 3 common artifacts that cannot be skipped, or the
    /// SashaSoccerCard added to the deck.
    /// </summary>
    public static List<Choice> SashaYouWin(State s)
    {
        List<Choice> list = new();
        list.Add(new()
        {
            label = Loc.T("Sasha_YouWin_Artifact_Label", "Got any trophies?"),
            key = "Sasha_YouWin_Artifact",
            actions = { new AArtifactOffering { limitPools = new() { ArtifactPool.Common }, amount = 3, canSkip = false } }
        });

        list.Add(new()
        {
            label = Loc.T("Sasha_YouWin_Ball_Label", "We'll take the ball."),
            key = "Sasha_YouWin_Ball",
            actions = { new AAddCard() { card = new SashaSoccerCard(), callItTheDeckNotTheDrawPile = true } }
        });
        return list;
    }

    /// <summary>
    /// After a loss the ball can still be taken. That option reuses the "Sasha_YouWin_Ball" key
    /// from SashaYouWin, while declining has its own key.
    /// </summary>
    public static List<Choice> SashaYouLose(State s)
    {
        List<Choice> list = new();
        list.Add(new()
        {
            label = Loc.T("Sasha_YouLose_Ball_Label", "Can we have the ball?"),
            key = "Sasha_YouWin_Ball",
            actions = { new AAddCard() { card = new SashaSoccerCard(), callItTheDeckNotTheDrawPile = true } }
        });

        list.Add(new()
        {
            label = Loc.T("Sasha_YouLose_No_Label", "No thanks."),
            key = "Sasha_YouLose_Leave",
        });
        return list;
    }

    /// <summary>
    /// Helping starts combat with SogginsEvent. Refusing has no actions.
    /// </summary>
    public static List<Choice> Soggins(State s)
    {
        List<Choice> list = new();
        list.Add(new()
        {
            key = "Soggins_Yeah",
            actions = { new AStartCombat
            {
                ai = new SogginsEvent()
            } },
            label = Loc.T("Soggins_Yeah", "Help the toad.\n<c=choiceBold> - Enter... combat?</c>")
        });
        list.Add(new()
        {
            key = "Soggins_No",
            label = Loc.T("Soggins_No", "Do not help.")
        });
        return list;
    }

    /// <summary>
    /// The rewards are the MissileMalware card, the SeekerMissileCard, or a one-artifact common
    /// offer; the last option declines with no action.
    /// </summary>
    public static List<Choice> SogginsLivedReward(State s)
    {
        List<Choice> list = new();
        list.Add(new()
        {
            key = "SogginsLivedReward_HardDrive",
            actions = { new AAddCard()
            {
                card   = new MissileMalware(),
                callItTheDeckNotTheDrawPile = true
            } },
            label = Loc.T("SogginsLivedReward_HardDrive", "This hard drive I found earlier!")
        });
        list.Add(new()
        {
            key = "SogginsLivedReward_Missiles",
            actions = { new AAddCard() 
            {
                card   = new SeekerMissileCard(),
                callItTheDeckNotTheDrawPile = true
            } },
            label = Loc.T("SogginsLivedReward_Missiles", "My precious seeker missiles!")
        });
        list.Add(new()
        {
            key = "SogginsLivedReward_Artifact",
            actions = { new AArtifactOffering()
            {
                // The artifact offer does not set canSkip, unlike several other offers in this
                // file.
                limitPools = new() { ArtifactPool.Common },
                amount = 1
            } },
            label = Loc.T("SogginsLivedReward_Artifact", "An artifact I found!")
        });
        list.Add(new()
        {
            key = "SogginsLivedReward_Nevermind",
            label = Loc.T("SogginsLivedReward_Nevermind", "Nevermind.")
        });

        return list;
    }

    /// <summary>
    /// Offers four fixed cards, each added to the deck, plus a refusal. All five options share
    /// after_key, so the event continues the same way after any of them.
    /// </summary>
    public static List<Choice> ToothCardOffering(State s)
    {
        // The Rand is built on every call but is used only in the hard-events branch below.
        Rand r = new(s.rngCurrentEvent.seed + 4682101u);
        string after_key = "ToothCardOffering_After";
        var list = new List<Choice>
        {
            new Choice
            {
                label = Loc.T("ToothCardOffering_Buckshot", "Let's try <c=card>Buckshot</c>."),
                key = after_key,
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        card = new Buckshot(),
                        callItTheDeckNotTheDrawPile = true
                    }
                }
            },
            new Choice
            {
                label = Loc.T("ToothCardOffering_Waltz", "Give me <c=card>Waltz</c>."),
                key = after_key,
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        card = new WaltzCard(),
                        callItTheDeckNotTheDrawPile = true
                    }
                }
            },
            new Choice
            {
                label = Loc.T("ToothCardOffering_Bruise", "How about <c=card>Bruise</c>?"),
                key = after_key,
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        card = new BruiseCard(),
                        callItTheDeckNotTheDrawPile = true
                    }
                }
            },
            new Choice
            {
                label = Loc.T("ToothCardOffering_Lightning", "<c=card>Lightning in a Bottle</c>, please!"),
                key = after_key,
                actions = new List<CardAction>
                {
                    new AAddCard
                    {
                        card = new LightningBottle(),
                        callItTheDeckNotTheDrawPile = true
                    }
                }
            }
        };
        // Under hard events the four cards are shuffled and cut to three; otherwise all four are
        // shown in their listed order.
        if (s.GetHardEvents())
        {
            list = list.Shuffle(r).Take(3).ToList();
        }
        // The refusal is added after any cut, so it cannot be dropped and stays last.
        list.Add(new Choice
        {
            label = Loc.T("ToothCardOffering_No", "Yeah, no."),
            key = after_key
        });
        return list;
    }

    /// <summary>
    /// Offers two random-upgrade options, A or B, and a manual pick only when some card can be
    /// upgraded. All options share one follow-up key.
    /// </summary>
    public static List<Choice> UpgradeRandomAOrB(State s)
    {
        List<Choice> list = new List<Choice>
        {
            new Choice
            {
                label = Loc.T("UpgradeRandomAOrB_A", "2 random cards gain Upgrade A"),
                key = "UpgradeRandomAOrB_After",
                actions = new List<CardAction>
                {
                    new AUpgradeCardRandom
                    {
                        // AUpgradeCardRandom with count 2 applies the chosen path to two random
                        // cards.
                        upgradePath = Upgrade.A,
                        count = 2
                    }
                }
            },
            new Choice
            {
                label = Loc.T("UpgradeRandomAOrB_B", "2 random cards gain Upgrade B"),
                key = "UpgradeRandomAOrB_After",
                actions = new List<CardAction>
                {
                    new AUpgradeCardRandom
                    {
                        upgradePath = Upgrade.B,
                        count = 2
                    }
                }
            }
        };
        // The manual upgrade picker is added only when IsSafeToOfferUpgradeCardSelect finds an
        // upgradable card, so with nothing to upgrade the list has just the two random options.
        if (IsSafeToOfferUpgradeCardSelect(s))
        {
            list.Add(new Choice
            {
                label = Loc.T("UpgradeRandomAOrB_Choose", "Choose a card to upgrade"),
                key = "UpgradeRandomAOrB_After",
                actions = new List<CardAction>
                {
                    new AUpgradeCardSelect()
                }
            });
        }
        return list;
    }

    /// <summary>
    /// Offers to switch one card's upgrade between paths A and B, each direction present only if
    /// some deck card has the source upgrade. Switching also adds a TrashAnnoyance card to the
    /// deck.
    /// </summary>
    public static List<Choice> UpgradeShiftEvent(State s)
    {
        List<Choice> choices = new List<Choice>();
        // The A-to-B option appears when at least one deck card has Upgrade.A.
        if (s.deck.Any((Card c) => c.upgrade == Upgrade.A))
        {
            // The label builds a separate TrashAnnoyance only to read its name: upgraded to A
            // under hard events, plain otherwise, matching the card added below.
            choices.Add(new Choice
            {
                label = Loc.T("UpgradeShiftEvent_A", "Turn an <c=keyword>Upgrade A</c> card into a <c=keyword>B</c>.\n<c=downside>      Gain an <c=card>{0}</c>.", s.GetHardEvents() ? new TrashAnnoyance { upgrade = Upgrade.A }.GetLocName() : new TrashAnnoyance().GetLocName()),
                key = "UpgradeShiftEventRepeat",
                actions = new()
                {
                    new ACardSelect
                    {
                        // The selection offers deck cards that currently have Upgrade.A and have B
                        // available; allowCancel lets the player back out of the picker.
                        browseAction = new ConvertUpgradeAtoB
                        {
                            omitFromTooltips = true
                        },
                        browseSource = CardBrowse.Source.Deck,
                        filterUpgrade = Upgrade.A,
                        filterAvailableUpgrade = Upgrade.B,
                        allowCancel = true,
                        omitFromTooltips = true
                    },
                    new AAddCard
                    {
                        card = new TrashAnnoyance { upgrade = s.GetHardEvents() ? Upgrade.A : Upgrade.None },
                        destination = CardDestination.Deck,
                        showCardTraitTooltips = true
                    }
                }
            });
        }
        // Mirrors the A-to-B option with the paths swapped, under the same hard-events rule for
        // the trash card.
        if (s.deck.Any((Card c) => c.upgrade == Upgrade.B))
        {
            choices.Add(new Choice
            {
                label = Loc.T("UpgradeShiftEvent_B", "Turn an <c=keyword>Upgrade B</c> card into an <c=keyword>A</c>.\n<c=downside>      Gain an <c=card>{0}</c>.", s.GetHardEvents() ? new TrashAnnoyance { upgrade = Upgrade.A }.GetLocName() : new TrashAnnoyance().GetLocName()),
                key = "UpgradeShiftEventRepeat",
                actions = new()
                {
                    new ACardSelect
                    {
                        browseAction = new ConvertUpgradeBtoA
                        {
                            omitFromTooltips = true
                        },
                        browseSource = CardBrowse.Source.Deck,
                        filterUpgrade = Upgrade.B,
                        filterAvailableUpgrade = Upgrade.A,
                        allowCancel = true,
                        omitFromTooltips = true
                    },
                    new AAddCard
                    {
                        card = new TrashAnnoyance { upgrade = s.GetHardEvents() ? Upgrade.A : Upgrade.None },
                        destination = CardDestination.Deck,
                        showCardTraitTooltips = true
                    }
                }
            });
        }
        // Both switch options use the key "UpgradeShiftEventRepeat", while declining uses
        // "UpgradeShiftEvent_After".
        choices.Add(new Choice
        {
            label = Loc.T("UpgradeShiftEvent_No", "No, thanks."),
            key = "UpgradeShiftEvent_After"
        });
        return choices;
    }
    /// <summary>
    /// Offers to replace a selected card with a random rarer one, or with a same-rarity card from
    /// another deck, or to decline.
    /// </summary>
    public static List<Choice> WrenTreat(State s)
    {
        var list = new List<Choice>();
        list.Add(new()
        {
            label = Loc.T("WrenTreat_Yeah_Upcycle", "Replace a card with a random rarer card."),
            key = "WrenTreat_Yeah_Upcycle",
            actions = { new ACardSelect()
            {
                // AUpcycle is the browse action. Rare cards are filtered out of the selection, as
                // are cards flagged unremovable at shops, and cancelling is allowed.
                browseAction = new AUpcycle(),
                filterUnremovableAtShops = true,
                allowCancel = true,
                filterOutTheseRarities = new()
                {
                    Rarity.rare
                }
            } }
        });
        list.Add(new()
        {
            label = Loc.T("WrenTreat_Yeah_Sidecycle", "Replace a card with a same-rarity card from another deck."),
            key = "WrenTreat_Yeah_Sidecycle",
            actions = { new ACardSelect()
            {
                // ASidecycle uses the same shop-removability filter and cancel option as the
                // upcycle, but no rarity filter, so rare cards can be chosen.
                browseAction = new ASidecycle(),
                filterUnremovableAtShops = true,
                allowCancel = true,
            } }
        });
        list.Add(new()
        {
            label = Loc.T("WrenTreat_No", "No thanks!"),
            key = "WrenTreat_No"
        });
        return list;
    }
}
