/*
 * Decides whether one story node may be picked in the current game moment. Each StoryNode holds
 * optional conditions: a null field, or a false once flag, imposes nothing. The static Filter
 * checks one node, identified by its key, against the state's story variables, the map, the ship,
 * the current combat route and a StorySearch context that carries precomputed sets such as drones,
 * present characters, artifacts and enemy parts. Filter returns false at the first condition that
 * fails and true only when all of them pass. Hand, energy and turn conditions are judged only
 * while the route is a Combat.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using System.Numerics;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Steamworks;
using Newtonsoft.Json;
using Microsoft.Xna.Framework;
using BitFaster.Caching;
using BitFaster.Caching.Lru;
using Microsoft.Xna.Framework.Input;
using ImGuiNET;
using QoiSharp;
using Sentry;

public class StoryNode
{
    /// <summary>
    /// Must equal the search's ty whenever the search asks for a specific type.
    /// </summary>
    public NodeType type;

    public string bg;

    public List<string> bgSetup;

    /// <summary>
    /// When set, Filter rejects the node once its key is in the visited node set.
    /// </summary>
    public bool once;

    /// <summary>
    /// Filter looks up the node's own key in the run's tag set, so the key itself acts as a tag
    /// alongside oncePerRunTags.
    /// </summary>
    public bool oncePerRun;

    public bool oncePerCombat;

    /// <summary>
    /// The node is rejected if any of these tags is already in the run's tag set, so nodes sharing
    /// a tag exclude each other for the rest of the run.
    /// </summary>
    public HashSet<string> oncePerRunTags;

    public HashSet<string> oncePerCombatTags;

    /// <summary>
    /// Created non-null because Filter reads this set and excludedScenes without a null check,
    /// unlike the other set conditions.
    /// </summary>
    public HashSet<string> requiredScenes = new HashSet<string>();

    public HashSet<string> excludedScenes = new HashSet<string>();

    public bool priority;

    /// <summary>
    /// Only true blocks the node; null and false both let it through.
    /// </summary>
    public bool? never;

    public bool? canSpawnOnMap;

    public string choiceFunc;

    public string choiceText;

    public List<Instruction> lines = new List<Instruction>();

    /// <summary>
    /// Must be set-equal to the search's lookup. A node with a lookup never matches a search
    /// without one, and a search with a lookup never matches a node without one.
    /// </summary>
    public HashSet<string> lookup;

    /// <summary>
    /// The node matches only when the map's zone dialogue tag is in this set.
    /// </summary>
    public HashSet<string> zones;

    /// <summary>
    /// At least one of these drone types must be present. Any overlap is enough.
    /// </summary>
    public HashSet<string> anyDrones;

    public HashSet<string> anyDronesHostile;

    public HashSet<string> anyDronesFriendly;

    public string lastNamedDroneSpawned;

    public string lastNamedDroneDestroyed;

    public int? minRuns;

    /// <summary>
    /// Compared with hull divided by hullMax, so it is a fraction: hull 5 of 10 gives 0.5, which
    /// passes a minimum of 0.5 but fails 0.6.
    /// </summary>
    public double? minHullPercent;

    public double? maxHullPercent;

    public int? minHull;

    public int? maxHull;

    /// <summary>
    /// Read only during combat: true needs an empty hand, false a non-empty one.
    /// </summary>
    public bool? handEmpty;

    /// <summary>
    /// True needs a non-empty hand of only trash-deck cards. False needs a non-empty hand with no
    /// trash cards, so a mixed hand fails either way.
    /// </summary>
    public bool? handFullOfTrash;

    public bool? handFullOfUnplayableCards;

    public int? minEnergy;

    public bool? playerShotJustHit;

    public bool? playerShotJustMissed;

    public bool? playerShotWasFromStrafe;

    public bool? playerShotWasFromPayback;

    public bool? playerJustShuffledDiscardIntoDrawPile;

    public bool? shipsDontOverlapAtAll;

    public Deck? whoDidThat;

    /// <summary>
    /// Setting this or the maximum also requires that a card cost was recorded for the card just
    /// played.
    /// </summary>
    public int? minCostOfCardJustPlayed;

    public int? maxCostOfCardJustPlayed;

    public bool? enemyShotJustHit;

    public bool? enemyShotJustMissed;

    public HashSet<string> allPresent;

    public HashSet<string> nonePresent;

    /// <summary>
    /// Rejects the node if any of these characters is unlocked.
    /// </summary>
    public HashSet<string> requireCharsLocked;

    public HashSet<string> requireCharsUnlocked;

    public HashSet<string> hasArtifacts;

    public HashSet<string> doesNotHaveArtifacts;

    public int? minCombatsThisRun;

    public string lastDeathZone;



    /// <summary>
    /// Every listed status must be in the set of statuses the player gained this turn.
    /// </summary>
    public HashSet<Status> lastTurnPlayerStatuses;

    public HashSet<Status> lastTurnEnemyStatuses;



    /// <summary>
    /// Must appear among the search's enemy part names.
    /// </summary>
    public string enemyHasPart;

    public string enemyDoesNotHavePart;

    public bool? enemyHasWeakPart;

    public bool? enemyHasBrittlePart;

    public bool? enemyHasArmoredPart;

    public int? minCardsPlayedThisTurn;

    public int? minMovesThisTurn;

    public int? minTurnsThisCombat;

    public int? maxTurnsThisCombat;

    public bool? turnStart;

    public string enemyIntent;

    public int? minDamageDealtToEnemyThisTurn;

    public int? minDamageDealtToPlayerThisTurn;

    public int? maxDamageDealtToPlayerThisTurn;

    public int? minDamageDealtToEnemyThisAction;

    public int? maxDamageDealtToEnemyThisAction;

    public int? minDamageBlockedByPlayerArmorThisTurn;

    public int? minDamageBlockedByEnemyArmorThisTurn;

    public int? maxDamageBlockedByEnemyArmorThisTurn;

    public bool? playerJustPiercedEnemyArmor;

    public bool? goingToOverheat;

    public bool? wasGoingToOverheatButStopped;

    public bool? justOverheated;



    public bool? playerJustShotAMidrowObject;

    public bool? playerJustShotASoccerBall;

    /// <summary>
    /// Compared with the string form of the story variable of the same name.
    /// </summary>
    public string spikeName;

    public int? minWinCount;

    public int? minTimesYouFlippedACardThisTurn;

    /// <summary>
    /// Always compared, even when null, so a node without a special fight matches only searches
    /// without one.
    /// </summary>
    public string specialFight;

    public bool? demo;

    public bool? pax;

    public bool? introDelay;

    /// <summary>
    /// Checks the node's conditions in a fixed order and returns false at the first mismatch. The
    /// key is the name used for the node in the visited and once-tracking sets.
    /// </summary>
    public static bool Filter (string key, StoryNode n, State s, StorySearch ctx)
    {
        StoryVars svars = s.storyVars;

        if (n.never == true)
        {
            return false;
        }

        // A null ty in the search accepts nodes of any type.
        if (ctx.ty != null && n.type != ctx.ty)
        {
            return false;
        }

        // Caller-supplied predicate, run before any state-based check.
        if (ctx.extraConditions != null && !ctx.extraConditions(n))
        {
            return false;
        }

        if (ctx.lookup != null)
        {
            // SetEquals ignores order, so the sets {a,b} and {b,a} match. A node with no lookup
            // becomes false through the null-coalescing.
            if (!(n.lookup?.SetEquals(ctx.lookup) ?? false))
            {
                return false;
            }
        }
        if (ctx.lookup == null && n.lookup != null)
        {
            return false;
        }
        

        // These checks all use the caller's key, so the same node filed under two keys is tracked
        // twice.
        if (n.once && svars.visitedNodes.Contains(key))
        {
            return false;
        }

        if (n.oncePerRun && svars.oncePerRunTags.Contains(key))
        {
            return false;
        }
        if (n.oncePerCombat && svars.oncePerCombatTags.Contains(key))
        {
            return false;
        }
        // Tag-based exclusion: any shared tag with the current combat's set blocks the node,
        // whatever its own once flags say.
        if (n.oncePerCombatTags != null && n.oncePerCombatTags.Fast_Overlap(svars.oncePerCombatTags))
        {
            return false;
        }
        if (n.oncePerRunTags != null && n.oncePerRunTags.Fast_Overlap(svars.oncePerRunTags))
        {
            return false;
        }


        // Plain string equality, so null equals only null.
        if (n.specialFight != ctx.specialFight)
        {
            return false;
        }

        if (n.zones != null && !n.zones.Contains(s.map.GetZoneDialogueTag()))
        {
            return false;
        }

        // Every required scene must already be visited, and none of the excluded ones may be.
        if (!n.requiredScenes.Fast_AllAreIn(svars.visitedNodes))
        {
            return false;
        }
        if (n.excludedScenes.Fast_Overlap(svars.visitedNodes))
        {
            return false;
        }

        if (n.minRuns != null && svars.runCount < n.minRuns)
        {
            return false;
        }

        // Both sides become double before dividing. A hullMax of 0 gives infinity or NaN instead
        // of throwing, and any comparison with NaN is false.
        if (n.minHullPercent != null && (double)s.ship.hull / (double)s.ship.hullMax < n.minHullPercent)
        {
            return false;
        }
        if (n.maxHullPercent != null && (double)s.ship.hull / (double)s.ship.hullMax > n.maxHullPercent)
        {
            return false;
        }
        if (n.minHull != null && s.ship.hull < n.minHull)
        {
            return false;
        }
        if (n.maxHull != null && s.ship.hull > n.maxHull)
        {
            return false;
        }

        // Drone sets come from the search context, which splits them into all, friendly and
        // hostile.
        if (n.anyDrones != null && !n.anyDrones.Fast_Overlap(ctx.allDroneTypes))
        {
            return false;
        }
        if (n.anyDronesFriendly != null && !n.anyDronesFriendly.Fast_Overlap(ctx.allFriendlyDroneTypes))
        {
            return false;
        }
        if (n.anyDronesHostile != null && !n.anyDronesHostile.Fast_Overlap(ctx.allHostileDroneTypes))
        {
            return false;
        }

        if (n.lastNamedDroneDestroyed != null && svars.lastNamedDroneDestroyed != n.lastNamedDroneDestroyed)
        {
            return false;
        }
        if (n.lastNamedDroneSpawned != null && svars.lastNamedDroneSpawned != n.lastNamedDroneSpawned)
        {
            return false;
        }

        // A set nullable bool must match exactly, so false requires the variable to be false and
        // is not the same as leaving it unset.
        if (n.playerShotJustHit != null && svars.playerShotJustHit != n.playerShotJustHit)
        {
            return false;
        }
        if (n.playerShotJustMissed != null && svars.playerShotJustMissed != n.playerShotJustMissed)
        {
            return false;
        }
        if (n.playerShotWasFromStrafe != null && svars.playerShotWasFromStrafe != n.playerShotWasFromStrafe)
        {
            return false;
        }
        if (n.playerShotWasFromPayback != null && svars.playerShotWasFromPayback != n.playerShotWasFromPayback)
        {
            return false;
        }

        if (n.minDamageDealtToEnemyThisTurn != null && svars.damageDealtToEnemyThisTurn < n.minDamageDealtToEnemyThisTurn)
        {
            return false;
        }
        if (n.minDamageDealtToPlayerThisTurn != null && svars.damageDealtToPlayerThisTurn < n.minDamageDealtToPlayerThisTurn)
        {
            return false;
        }
        if (n.maxDamageDealtToPlayerThisTurn != null && svars.damageDealtToPlayerThisTurn > n.maxDamageDealtToPlayerThisTurn)
        {
            return false;
        }
        if (n.minDamageDealtToEnemyThisAction != null && svars.damageDealtToEnemyThisAction < n.minDamageDealtToEnemyThisAction)
        {
            return false;
        }
        if (n.maxDamageDealtToEnemyThisAction != null && svars.damageDealtToEnemyThisAction > n.maxDamageDealtToEnemyThisAction)
        {
            return false;
        }
        if (n.minDamageBlockedByPlayerArmorThisTurn != null && svars.damageBlockedByPlayerArmorThisTurn < n.minDamageBlockedByPlayerArmorThisTurn)
        {
            return false;
        }
        if (n.minDamageBlockedByEnemyArmorThisTurn != null && svars.damageBlockedByEnemyArmorThisTurn < n.minDamageBlockedByEnemyArmorThisTurn)
        {
            return false;
        }
        if (n.maxDamageBlockedByEnemyArmorThisTurn != null && svars.damageBlockedByEnemyArmorThisTurn > n.maxDamageBlockedByEnemyArmorThisTurn)
        {
            return false;
        }
        if (n.playerJustPiercedEnemyArmor != null && svars.playerJustPiercedEnemyArmor != n.playerJustPiercedEnemyArmor)
        {
            return false;
        }
        if (n.goingToOverheat != null && svars.goingToOverheat != n.goingToOverheat)
        {
            return false;
        }
        if (n.wasGoingToOverheatButStopped != null && svars.wasGoingToOverheatButStopped != n.wasGoingToOverheatButStopped)
        {
            return false;
        }
        if (n.justOverheated != null && svars.justOverheated != n.justOverheated)
        {
            return false;
        }

        if (n.minTimesYouFlippedACardThisTurn != null && svars.timesYouFlippedACardThisTurn < n.minTimesYouFlippedACardThisTurn)
        {
            return false;
        }

        if (n.whoDidThat != null && svars.whoDidThat != n.whoDidThat)
        {
            return false;
        }

        // This guard is needed: a lifted comparison with a null cost is false, so without it a
        // node with cost limits would pass when no card cost was recorded. For example, a null
        // cost compared against a minimum of 2 would not reject.
        if (n.minCostOfCardJustPlayed != null || n.maxCostOfCardJustPlayed != null)
        {
            if (svars.costOfCardJustPlayed == null)
            {
                return false;
            }
        }
        if (n.minCostOfCardJustPlayed != null && svars.costOfCardJustPlayed < n.minCostOfCardJustPlayed)
        {
            return false;
        }
        if (n.maxCostOfCardJustPlayed != null && svars.costOfCardJustPlayed > n.maxCostOfCardJustPlayed)
        {
            return false;
        }

        if (n.enemyShotJustHit != null && svars.enemyShotJustHit != n.enemyShotJustHit)
        {
            return false;
        }
        if (n.enemyShotJustMissed != null && svars.enemyShotJustMissed != n.enemyShotJustMissed)
        {
            return false;
        }

        if (n.playerJustShuffledDiscardIntoDrawPile != null && svars.playerJustShuffledDiscardIntoDrawPile != n.playerJustShuffledDiscardIntoDrawPile)
        {
            return false;
        }
        if (n.shipsDontOverlapAtAll != null && svars.shipsDontOverlapAtAll != n.shipsDontOverlapAtAll)
        {
            return false;
        }

        if (n.playerJustShotAMidrowObject != null && svars.playerJustShotAMidrowObject != n.playerJustShotAMidrowObject)
        {
            return false;
        }
        if (n.playerJustShotASoccerBall != null && svars.playerJustShotASoccerBall != n.playerJustShotASoccerBall)
        {
            return false;
        }

        // Every listed character must be present. The next check rejects the node if any
        // nonePresent character is present.
        if (n.allPresent != null && !n.allPresent.Fast_AllAreIn(ctx.charactersConsideredPresent))
        {
            return false;
        }
        if (n.nonePresent != null && n.nonePresent.Fast_Overlap(ctx.charactersConsideredPresent))
        {
            return false;
        }
        if (n.requireCharsLocked != null && n.requireCharsLocked.Fast_Overlap(ctx.unlockedChars))
        {
            return false;
        }
        // Every listed character must be unlocked, the opposite of requireCharsLocked.
        if (n.requireCharsUnlocked != null && !n.requireCharsUnlocked.Fast_AllAreIn(ctx.unlockedChars))
        {
            return false;
        }

        if (n.minWinCount != null && svars.winCount < n.minWinCount)
        {
            return false;
        }

        // The player must hold every listed artifact and none of the excluded ones, matched by
        // key.
        if (n.hasArtifacts != null && !n.hasArtifacts.Fast_AllAreIn(ctx.artifactKeys))
        {
            return false;
        }
        if (n.doesNotHaveArtifacts != null && n.doesNotHaveArtifacts.Fast_Overlap(ctx.artifactKeys))
        {
            return false;
        }

        if (n.lastDeathZone != null && svars.lastDeathZone != n.lastDeathZone)
        {
            return false;
        }
        if (n.minCombatsThisRun != null && svars.combatsThisRun < n.minCombatsThisRun)
        {
            return false;
        }

        // Enemy statuses follow the same rule: each listed status must have been gained this turn.
        if (n.lastTurnPlayerStatuses != null && !n.lastTurnPlayerStatuses.Fast_AllAreIn(svars.statusesPlayerGainedThisTurn))
        {
            return false;
        }
        if (n.lastTurnEnemyStatuses != null && !n.lastTurnEnemyStatuses.Fast_AllAreIn(svars.statusesEnemyGainedThisTurn))
        {
            return false;
        }
        if (n.enemyHasPart != null && !ctx.allEnemyParts.Contains(n.enemyHasPart))
        {
            return false;
        }
        // Compared with flags precomputed in the search context rather than derived from the enemy
        // ship here.
        if (n.enemyHasWeakPart != null && ctx.enemyHasWeakPart != n.enemyHasWeakPart)
        {
            return false;
        }
        if (n.enemyHasBrittlePart != null && ctx.enemyHasBrittlePart != n.enemyHasBrittlePart)
        {
            return false;
        }
        if (n.enemyHasArmoredPart != null && ctx.enemyHasArmoredPart != n.enemyHasArmoredPart)
        {
            return false;
        }
        // Rejects the node when the named part is among the enemy's parts.
        if (n.enemyDoesNotHavePart != null && ctx.allEnemyParts.Contains(n.enemyDoesNotHavePart))
        {
            return false;
        }
        if (n.minCardsPlayedThisTurn != null && svars.cardsPlayedThisTurn < n.minCardsPlayedThisTurn)
        {
            return false;
        }
        if (n.minMovesThisTurn != null && svars.movesThisTurn < n.minMovesThisTurn)
        {
            return false;
        }
        if (n.turnStart != null && svars.turnStart != n.turnStart)
        {
            return false;
        }

        // The named intent must be among the enemy intents collected in the search context.
        if (n.enemyIntent != null && !ctx.allEnemyIntents.Contains(n.enemyIntent))
        {
            return false;
        }

        if (n.spikeName != null && svars.spikeName.ToString() != n.spikeName)
        {
            return false;
        }

        // True requires the matching demo mode and false forbids it. The PAX and NextFest modes
        // are tested separately.
        if (n.pax != null && (FeatureFlags.Demo == DemoMode.PAX) != n.pax)
        {
            return false;
        }
        if (n.demo != null && (FeatureFlags.Demo == DemoMode.NextFest) != n.demo)
        {
            return false;
        }

        // Outside combat every condition in this block is skipped, so a node with, say, minEnergy
        // can still pass on other routes.
        if (s.route is Combat c)
        {
            if (n.handEmpty != null && (c.hand.Count == 0 != n.handEmpty))
            {
                return false;
            }
            if (n.minEnergy != null && c.energy < n.minEnergy)
            {
                return false;
            }
            if (n.handFullOfTrash != null)
            {
                // An empty hand fails here whether the node asks for true or false.
                if (c.hand.Count == 0)
                    return false;
                if (c.hand.Any(cc => (cc.GetMeta().deck == Deck.trash) != n.handFullOfTrash))
                    return false;
            }
            if (n.handFullOfUnplayableCards != null)
            {
                if (c.hand.Count == 0)
                    return false;
                // Uses card data with the state's overrides applied, so playability reflects
                // current modifications.
                if (c.hand.Any(cc => cc.GetDataWithOverrides(s).unplayable != n.handFullOfUnplayableCards))
                    return false;
            }
            // Both bounds are inclusive. With a minimum of 2 and a maximum of 4, turns 2 through 4
            // pass.
            if (n.minTurnsThisCombat != null && c.turn < n.minTurnsThisCombat)
            {
                return false;
            }
            if (n.maxTurnsThisCombat != null && c.turn > n.maxTurnsThisCombat)
            {
                return false;
            }
        }

        // Every condition that was set has passed.
        return true;
    }
}
