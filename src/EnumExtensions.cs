/*
 * Caches the ToString text of Status, Deck, PType and CardBrowse.SortMode values, one dictionary
 * per enum, so repeated Key calls for a value return the same stored string.
 */
using System.Collections.Generic;

public static class EnumExtensions {
    /// <summary>
    /// Filled lazily: a value gets an entry only on its first Key call.
    /// </summary>
    static Dictionary<Status, string> statusStrs    = new();
    static Dictionary<Deck,   string> deckStrs      = new();
    static Dictionary<PType,  string> partStrs      = new();
    static Dictionary<CardBrowse.SortMode,  string> sortModes       = new();

    public static string Key(this Status status) {
        // On a miss the name is built once and stored; later calls only read it back.
        if(!statusStrs.ContainsKey(status)) statusStrs[status] = status.ToString();
        return statusStrs[status];
    }
    public static string Key(this Deck d) {
        if(!deckStrs.ContainsKey(d)) deckStrs[d] = d.ToString();
        return deckStrs[d];
    }
    public static string Key(this PType p) {
        if(!partStrs.ContainsKey(p)) partStrs[p] = p.ToString();
        return partStrs[p];
    }
    public static string Key(this CardBrowse.SortMode s) {
        if(!sortModes.ContainsKey(s)) sortModes[s] = s.ToString();
        return sortModes[s];
    }
}
