/*
 * Draws the progress panel: four bars for cards, artifacts, map events and memories, each showing
 * a found count against a total. The set of story nodes that can spawn on the map is built once,
 * when the class is first used.
 */
using System.Collections.Generic;
using System.Linq;
using torberel.text;

public static class Progress
{
    /// <summary>
    /// Pixel width of a full progress bar.
    /// </summary>
    private const double w = 140.0;
    public static HashSet<string> allMapEvents = (from n in DB.story.all
    where n.Value.canSpawnOnMap == true
    select n.Key).ToHashSet();
    public static HashSet<string> allElites = new HashSet<string> { "WideCruiser", "DrakePirate", "PaybackBruiserZ1", "CrystalMiniboss", "AsteroidBoss", "RustingColossus", "StoneGuy" };
    public static HashSet<string> allBosses = new HashSet<string> { "PirateBoss", "CrystalBoss", "TheCobalt" };

    public static void Render(G g, State state)
    {
        // A map event counts as found when its key appears in visitedNodesCount, whatever the
        // count stored there.
        int mapEventsFound = allMapEvents.Count((string x) => state.storyVars.visitedNodesCount.ContainsKey(x));
        ProgressItem(g, 0, Loc.T("progress.cards", "Cards Found"), state.storyVars.cardsOwned.Count, DB.releasedCards.Count);
        ProgressItem(g, 1, Loc.T("progress.artifacts", "Artifacts Found"), state.storyVars.artifactsOwned.Count, DB.releasedArtifacts.Count);
        ProgressItem(g, 2, Loc.T("progress.mapEvents", "Map Events Found"), mapEventsFound, allMapEvents.Count);
        List<Vault.MemorySet> vaultMemories = Vault.GetVaultMemories(state);
        // Memories count one per unlocked entry, summed over all vault memory sets, against the
        // total number of entries in those sets.
        ProgressItem(g, 3, Loc.T("progress.memories", "Memories Unlocked"), vaultMemories.Sum((Vault.MemorySet ms) => ms.memoryKeys.Count((Vault.MemoryEntry m) => m.unlocked)), vaultMemories.Sum((Vault.MemorySet ms) => ms.memoryKeys.Count()));
    }

    /// <summary>
    /// Each item is a 21-pixel row placed at y = 21 × n. It draws an icon, a background bar, a
    /// filled part and two text labels.
    /// </summary>
    private static void ProgressItem(G g, int n, string str, int done, int total)
    {
        Vec p = g.Push(null, new Rect(0.0, 21 * n, 0.0, 21.0)).rect.xy;

        int h = 8;
        // An item is complete once done reaches total, so a total of zero also counts as complete
        // and is drawn in gold.
        bool c = done >= total;
        Color color2 = (c ? Colors.cheevoGold : Colors.buttonBoxNormal);
        Draw.Sprite(Spr.icons_cheevo, p.x - 12.0, p.y + 3.0, flipX: false, flipY: false, 0.0, null, null, null, null, (c ? Colors.cheevoGold : Colors.buttonBoxNormal.gain(0.3)));
        Draw.Rect(p.x, p.y, w, h, color2.gain(0.2));
        // The fill width is proportional to done. For example, 35 of 70 fills 0.5 × 140 = 70
        // pixels.
        Draw.Rect(p.x, p.y, (double)done / (double)total * w, h, color2);
        Draw.Text(str, p.x, p.y + (double)h + 2.0, null, color2);
        Draw.Text($"{done} / {total}", p.x + w, p.y + (double)h + 2.0, null, color2, null, null, null, TAlign.Right);
        g.Pop();
    }
}
