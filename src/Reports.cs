/*
 * Writes JSON summaries of game content into the Data folder, overwriting any earlier file, and
 * logs how long each one took. Each report builds fresh instances from DB type maps with
 * Activator.CreateInstance and projects them into anonymous objects that are serialized with
 * JSONSettings.indented. The card and modifier reports first route a fake State into a throwaway
 * Combat, so content that needs a combat can be evaluated outside a real run.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public static class Reports
{
    /// <summary>
    /// Reports run in this order with no error handling, so an exception in one stops all the ones
    /// after it.
    /// </summary>
    public static void Run()
    {
        ReportCards();
        ReportArtifacts();
        ReportEnemies();
        ReportPlayerShips();
        ReportZoneEnemies();
        ReportModifiers();
    }

    private static void ReportCards()
    {
        double start = Mutil.NowMs();

        State fakeState = State.FakeState();
        // GetData and GetActionsOverridden take a state and a combat, so a fake combat is made the
        // route and read back from fakeState.route.
        fakeState.ChangeRoute(() => Combat.Make(fakeState, new FakeCombatForCardRewards(), true));
        Combat combat = (Combat)fakeState.route;

        bool initialLocWithJibberish = FeatureFlags.LocWithJibberish;
        // The flag stays on while the query runs. ToList forces every card to be evaluated before
        // the flag is restored, since the LINQ query is otherwise lazy.
        FeatureFlags.LocWithJibberish = true;
        // Stat columns are sums over the card's actions. For [AAttack 3, AStatus shield 2, AMove
        // -1], damage is 3, shield is 2 and move is 1, because move takes the absolute dir and
        // non-matching actions add 0. A null description gives descriptionNotJibberish false,
        // because null == false is false.
        var result =
            DB.cards.Select(kv =>
            {
                Card card = (Card)Activator.CreateInstance(kv.Value);
                var meta = card.GetMeta();
                var cardData = card.GetData(fakeState);
                var actions = card.GetActionsOverridden(fakeState, combat);
                return new
                {
                    key = card.Key(),
                    name = card.Name(),
                    deck = meta.deck,
                    upgradesTo = meta.upgradesTo,
                    rarity = meta.rarity,
                    unreleased = meta.unreleased,
                    dontOffer = meta.dontOffer,
                    cost = cardData.cost,
                    exhaust = cardData.exhaust,
                    retain = cardData.retain,
                    dontLoc = meta.dontLoc,
                    damage = actions.Sum(a => (a as AAttack)?.damage ?? 0),
                    shield = actions.Sum(a => (a as AStatus)?.status != Status.shield ? 0 : (a as AStatus).statusAmount),
                    tempShield = actions.Sum(a => (a as AStatus)?.status != Status.tempShield ? 0 : (a as AStatus).statusAmount),
                    evade = actions.Sum(a => (a as AStatus)?.status != Status.evade ? 0 : (a as AStatus).statusAmount),
                    move = actions.Sum(a => (a as AMove) == null ? 0 : Math.Abs((a as AMove).dir)),
                    descriptionNotNull = cardData.description != null,
                    descriptionNotJibberish = cardData.description?.Contains("@#$%") == false
                };
            }).OrderBy(r => r.key).ToList();
        FeatureFlags.LocWithJibberish = initialLocWithJibberish;

        File.WriteAllText(Path.Combine("Data", "reportCards.json"), JsonConvert.SerializeObject(result, JSONSettings.indented));

        Log.Line($"Reports.ReportCards finished in {Mutil.NowMs() - start:n2} ms");
    }

    private static void ReportArtifacts()
    {
        double start = Mutil.NowMs();

        var result = DB.artifactMetas.Select(kv =>
        {
            // Rows come from artifact metas, and the type is looked up under the same key, so an
            // entry missing from DB.artifacts makes the indexer throw. Rows are sorted by display
            // name, not by key.
            var artifact = (Artifact)Activator.CreateInstance(DB.artifacts[kv.Key]);
            return new
            {
                key = kv.Key,
                name = artifact.Name(),
                description = artifact.Description(),
                owner = kv.Value.owner,
                pools = kv.Value.pools,
                unremovable = kv.Value.unremovable,
                dontLoc = kv.Value.dontLoc,
            };
        }).OrderBy(r => r.name).ToList();

        File.WriteAllText(Path.Combine("Data", "reportArtifacts.json"), JsonConvert.SerializeObject(result, JSONSettings.indented));

        Log.Line($"Reports.ReportArtifacts finished in {Mutil.NowMs() - start:n2} ms");
    }

    private static void ReportEnemies()
    {
        double start = Mutil.NowMs();

        // Enemy types whose AIMeta attribute sets omitFromScreenshots are left out before any
        // instance is made.
        var result = DB.enemies
            .Where(kv => !Mutil.GetAttr<AIMeta>(DB.enemies[kv.Key]).omitFromScreenshots)
            .Select(kv =>
            {
                var enemy = (AI)Activator.CreateInstance(DB.enemies[kv.Key]);
                return new
                {
                    key = kv.Key,
                    name = enemy.Name(),
                };
            }).OrderBy(r => r.name).ToList();

        File.WriteAllText(Path.Combine("Data", "reportEnemies.json"), JsonConvert.SerializeObject(result, JSONSettings.indented));

        Log.Line($"Reports.ReportEnemies finished in {Mutil.NowMs() - start:n2} ms");
    }

    private static void ReportPlayerShips()
    {
        double start = Mutil.NowMs();

        // Starter ships keep dictionary order, and the lazy Select is enumerated by the
        // serializer.
        var info = StarterShip.ships.Select(
            s => new
            {
                key = s.Key,
                name = s.Value.ship.GetName(),
            }
        );

        File.WriteAllText(Path.Combine("Data", "reportPlayerShips.json"), JsonConvert.SerializeObject(info, JSONSettings.indented));

        Log.Line($"Reports.ReportPlayerShips finished in {Mutil.NowMs() - start:n2} ms");
    }

    private static void ReportZoneEnemies()
    {
        double start = Mutil.NowMs();

        State vanillaState = State.FakeState();
        // GetEnemyPools takes the state, so pools are queried against a fake state whose runCount
        // is set to 1000.
        vanillaState.storyVars.runCount = 1000;

        // Only these three maps are reported, in this list order.
        var info = new List<MapBase>() { new MapFirst(), new MapLawless(), new MapThree() }.Select(m =>
        {
            var pools = m.GetEnemyPools(vanillaState);
            return new
            {
                key = m.Key(),
                pools = new
                {
                    easy = pools.easy.Select(e => e.Key()).ToList(),
                    normal = pools.normal.Select(e => e.Key()).ToList(),
                    elites = pools.elites.Select(e => e.Key()).ToList(),
                    bosses = pools.bosses.Select(e => e.Key()).ToList(),
                }
            };
        });

        File.WriteAllText(Path.Combine("Data", "reportZoneEnemies.json"), JsonConvert.SerializeObject(info, JSONSettings.indented));

        Log.Line($"Reports.ReportZoneEnemies finished in {Mutil.NowMs() - start:n2} ms");
    }

    /// <summary>
    /// Counts how often each part sprite is used by starter ships and enemy ships. Every texture
    /// key containing parts/ is seeded with zero, so unused sprites still appear. Names used by
    /// ships that have no such texture are added by AddCount.
    /// </summary>
    private static void ReportParts()
    {
        double start = Mutil.NowMs();

        Dictionary<string, int> parts = new();

        foreach (var tex in SpriteLoader.textures)
        {
            if (tex.Key.ToString().Contains("parts/"))
            {
                // Replace removes every occurrence of parts/, so a key like parts/wing_a is stored
                // as wing_a.
                string part = tex.Key.ToString().Replace("parts/", "");
                parts[part] = 0;
            }
        }

        foreach (var item in StarterShip.ships)
        {
            RecordPartCount(item.Value.ship, parts);
        }
        foreach (var item in DB.enemies)
        {
            AI ai = (AI)Activator.CreateInstance(DB.enemies[item.Key]);
            // Each enemy ship is built against the shared DB.fakeState rather than a new state.
            Ship ship = ai.BuildShipForSelf(DB.fakeState);

            RecordPartCount(ship, parts);
        }

        File.WriteAllText(Path.Combine("Data", "reportParts.json"), JsonConvert.SerializeObject(parts, JSONSettings.indented));

        Log.Line($"Reports.ReportParts finished in {Mutil.NowMs() - start:n2} ms");
    }

    private static void ReportSprites()
    {
        // Serializes every loaded texture key, without timing or logging.
        File.WriteAllText(Path.Combine("Data", "reportSprites.json"), JsonConvert.SerializeObject(SpriteLoader.textures.Keys, JSONSettings.indented));
    }

    private static void ReportModifiers()
    {
        double start = Mutil.NowMs();

        State fakeState = State.FakeState();
        fakeState.ChangeRoute(() => Combat.Make(fakeState, new FakeCombatForCardRewards(), true));
        Combat combat = (Combat)fakeState.route;

        // Modifiers are listed by key and display name, sorted by name.
        var result = DB.modifiers.Select(kv =>
        {
            var modifier = (FightModifier)Activator.CreateInstance(kv.Value);
            return new
            {
                key = kv.Key,
                name = modifier.Name()
            };
        })
            .OrderBy(r => r.name).ToList();

        File.WriteAllText(Path.Combine("Data", "reportModifiers.json"), JsonConvert.SerializeObject(result, JSONSettings.indented));

        Log.Line($"Reports.ReportModifiers finished in {Mutil.NowMs() - start:n2} ms");
    }

    private static void RecordPartCount(Ship ship, Dictionary<string, int> parts)
    {
        // Each chassis sprite counts once. Each part counts under its skin, or under its type name
        // when skin is null.
        if (ship.chassisUnder != null)
        {
            AddCount(parts, ship.chassisUnder, 1);
        }
        if (ship.chassisOver != null)
        {
            AddCount(parts, ship.chassisOver, 1);
        }
        foreach (var part in ship.parts)
        {
            string skin = part.skin ?? part.type.ToString();
            AddCount(parts, skin, 1);
        }
    }

    internal static void AddCount(Dictionary<string, int> dict, string key, int amount)
    {
        // The check is needed because += on a missing key throws. For example, two calls with
        // amount 1 on an empty dict leave a count of 2.
        if (dict.ContainsKey(key))
        {
            dict[key] += amount;
            return;
        }
        dict[key] = amount;
    }
}
