/*
 * Records a finished run as a small summary and stores it as compressed JSON under the save slot's
 * Runs folder, one file per run. The file name is keyed by DateTime ticks. SaveFromState builds
 * the summary from the live State and, only when a slot is set, writes it and then trims old
 * files. GetListOfRuns recovers the timestamps from the file names, newest first, and LoadOrNull
 * turns a timestamp back into a summary or null. MakeMock produces random data with the same
 * shape.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class RunSummary
{
    public int version;
    public bool won;
    public double duration;
    public int difficulty;
    /// <summary>
    /// These are DateTime.Now ticks. The value names the file and is the sort key for both history
    /// trimming and listing.
    /// </summary>
    public long timestamp;

    public string runId;
    public uint seed;


    public string ship;
    public int hullDamageTaken;
    public int combatTurns;
    public List<Deck> decks;
    public List<CardSummary> cards;
    public List<string> artifacts;

    private const int NX_MAX_RUN_HISTORY = 1000;

    public static RunSummary SaveFromState(State s)
    {
        var r = new RunSummary
        {
            version = 22,
            won = s.ship.hull > 0,
            duration = s.storyVars.runTimer,
            difficulty = s.GetDifficulty(),
            timestamp = DateTime.Now.Ticks,
            runId = s.runId,
            seed = s.seed,

            ship = s.ship.key,
            combatTurns = s.storyVars.combatTurnsThisRun,
            hullDamageTaken = s.storyVars.hullDamageTakenThisRun,
            decks = s.characters.Select(ch => (Deck)ch.deckType).ToList(),
            cards = s.deck.Select(c => new CardSummary
            {
                type = c.Key(),
                upgrade = c.upgrade,
            }).ToList(),
            artifacts = s.EnumerateAllArtifacts().Where(a => a is not HARDMODE).Select(a => a.Key()).ToList(),
        };
        if (s.slot != null)
        {
            var slot = s.slot.Value;
            r.Save(slot);
            // Trimming runs after the save, so the new file is included in the count and, having
            // the latest timestamp, is the last candidate for deletion.
            EnforceMaxRunCount(slot);
        }
        return r;
    }

    public void Save(int slot)
    {
        Storage.Save(this, GetPath(slot, timestamp));
    }

    public static string GetPath(int slot, long timestamp)
    {
        // For example, timestamp 123 gives Runs/Run_123.json.gz inside the slot's folder.
        return Path.Combine(State.GetSlotPath(slot), "Runs", $"Run_{timestamp}.json.gz");
    }

    public static RunSummary? LoadOrNull(int slot, long timestamp)
    {
        try
        {
            return Storage.Load<RunSummary>(GetPath(slot, timestamp));
        }
        catch (Exception e)
        {
            Log.Line($"Failed to load run summary for slot {slot} timestamp {timestamp}: {e}");
            return null; // Return null if the file does not exist or cannot be loaded
        }
    }

    /// <summary>
    /// Deletes the oldest run records in the slot, keeping only the most recent ones
    /// </summary>
    /// <param name="slot">Slot number to process</param>
    public static void EnforceMaxRunCount(int slot, int? amountOverrideForTesting = null)
    {
        // On builds other than NX, history is trimmed only when a test amount is passed.
        if (!FeatureFlags.NX && amountOverrideForTesting == null)
            return; // Only enforce on NX unless overridden for testing

        var max = amountOverrideForTesting ?? NX_MAX_RUN_HISTORY;

        var files = Directory.GetFiles(Storage.SavePath(State.GetSlotPath(slot), "Runs"));

        var ordered = files.OrderBy(f =>
        {
            try
            {
                // Run_123.json.gz splits on '_' to 123.json.gz, then on '.' to 123. A name that
                // does not parse sorts as 0, so it is deleted first.
                var time = f.Split('_').Last().Split('.').First();
                return long.Parse(time);
            }
            catch
            {
                return 0;
            }
        });

        // With 1005 files and max 1000, the five oldest are deleted. When the count is at or below
        // max, Take gets zero or less and nothing is deleted.
        foreach (var toDelete in ordered.Take(ordered.Count() - max))
        {
            File.Delete(toDelete);
            Log.Line("Deleting old run file: " + toDelete);
        }
    }

    /// <summary>
    /// Gets a descending ordered list of run timestamps in the slot, where the highest number is the most recent
    /// Returns the timestamps for the paths, not the paths themselves. Never throws, returns empty list on error.
    /// </summary>
    /// <param name="slot">The slot to look in.</param>
    public static IEnumerable<long> GetListOfRuns(int slot)
    {
        try
        {
            var files = Directory.GetFiles(Storage.SavePath(State.GetSlotPath(slot), "Runs"));

            var ordered = files.Select(f =>
            {
                try
                {
                    var time = f.Split('_').Last().Split('.').First();
                    // Names that cannot be parsed appear as timestamp 0, which lands at the end of
                    // the descending list.
                    return long.TryParse(time, out var t) ? t : 0;
                }
                catch
                {
                    return 0;
                }
            }).OrderByDescending(l => l);

            return ordered;
        }
        catch(Exception e)
        {
            Log.Line($"Failed to get list of runs for slot {slot}: {e}");
            return new List<long>();
        }
    }
    public static RunSummary MakeMock()
    {
        Rand rng = new Rand((uint)Mutil.NextRandInt());
        // Mock cards are drawn only from released cards, and the HARDMODE artifact is removed from
        // the pool, matching what SaveFromState records.
        var cardList = DB.cardMetas.Where(c => !c.Value.unreleased).Select(c => c.Key).ToList();
        var artifactList = DB.artifacts.Keys.ToList();
        artifactList.Remove("HARDMODE");
        return new RunSummary
        {
            won = true,
            timestamp = DateTime.Now.Ticks,
            duration = Mutil.NextRand() * 2.0 * 60.0 * 60.0, //2 hours in seconds
            difficulty = Mutil.NextRandInt() % 4,
            seed = (uint)Mutil.NextRandInt(),
            ship = "artemis",
            hullDamageTaken = Mutil.NextRandInt() % 200,
            combatTurns = Mutil.NextRandInt() % 200,
            decks = new List<Deck> { Deck.dizzy, Deck.riggs, Deck.peri },
            cards = Enumerable.Range(0, 33).Select(i => new CardSummary
            {
                type = cardList.Random(rng),
                upgrade = (Upgrade)(i % 3)
            }).ToList(),
            artifacts = Enumerable.Range(0, 15).Select(i => artifactList.Random(rng)).Distinct().ToList(),
            runId = "mock",
            version = 22
        };
    }
}


/// <summary>
/// Holds one deck card of a run, as its key and upgrade level.
/// </summary>
public class CardSummary
{
    public string type;
    public Upgrade upgrade;
}
