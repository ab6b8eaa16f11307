/*
 * Extension helpers for lists, arrays, dictionaries, strings and hash sets: random picks and
 * shuffles, wrap-around indexing, lookups that return null instead of throwing, a List used as a
 * front-popped queue, and thin forwards to Mutil, CardUtils and Loc.
 */
using BitFaster.Caching.Lru;
using torberel.text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using Sentry;

namespace CobaltCore;

static class Extensions
{
    /// <summary>
    /// The index is NextInt modulo Count, so an empty list throws DivideByZeroException.
    /// </summary>
    public static T Random<T>(this List<T> list, Rand rng)
        => list[rng.NextInt() % list.Count];

    /// <summary>
    /// OrderBy runs lazily and rnd is captured once, so each enumeration of the result draws fresh
    /// keys and gives a new order.
    /// </summary>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source)
    {
        var rnd = new Random();
        return source.OrderBy(item => rnd.Next());
    }

    /// <summary>
    /// Each enumeration advances rng, so a seeded sequence repeats only if the result is enumerated
    /// the same number of times.
    /// </summary>
    public static IEnumerable<T> Shuffle<T>(this IEnumerable<T> source, Rand rng)
        => source.OrderBy(item => rng.NextInt());

    public static T GetModulo<T>(this List<T> list, int index)
        => list[Mutil.Mod(index, list.Count)];

    public static T GetModulo<T>(this T[] arr, int index)
        => arr[Mutil.Mod(index, arr.Length)];

    /// <summary>
    /// The struct constraint lets a null result mark a missing key.
    /// </summary>
    public static TV? GetOrNull<TK, TV>(this IDictionary<TK, TV> dict, TK key) where TV : struct
        => dict.TryGetValue(key, out var value) ? value : null;

    public static TV? GetOrNull<TV>(this List<TV> list, int idx) where TV : struct
        => idx >= 0 && idx < list.Count ? list[idx] : null;

    /// <summary>
    /// Negative indices give the first element and indices past the end give the last; with count
    /// 3, index 7 returns element 2, and an empty list gives null.
    /// </summary>
    public static TV? GetClamped<TV>(this List<TV> list, int idx) where TV : struct
    {
        if (idx < 0) return list.GetOrNull(0);
        if (idx >= 0 && idx < list.Count) return list.GetOrNull(idx);
        return list.GetOrNull(list.Count - 1); // >= count
    }

    /// <summary>
    /// Removing at index 0 shifts every remaining element, and an empty list throws.
    /// </summary>
    public static T Dequeue<T>(this List<T> source)
    {
        var item = source[0];
        source.RemoveAt(0);
        return item;
    }

    /// <summary>
    /// The item goes to the front, so the next Dequeue returns it before anything added with Queue.
    /// </summary>
    public static void QueueImmediate<T>(this List<T> source, T item)
        => source.Insert(0, item);

    public static void Queue<T>(this List<T> source, T item)
        => source.Add(item);

    // Callers' extension forms of helpers that live elsewhere (Mutil, CardUtils, Loc, HashSet).
    public static int Mod(this int x, int m) => Mutil.Mod(x, m);

    public static T Roll<T>(this double roll, (double weight, T value) first, params (double weight, T value)[] odds)
        => Mutil.Roll(roll, first, odds);

    public static T DeepCopy<T>(this T obj) where T : class => Mutil.DeepCopy(obj);

    /// <summary>
    /// scale is the card spacing; instant places the cards at once so they grow in where they
    /// stand instead of sliding over from their old spot.
    /// </summary>
    public static void FanOut(this List<Card> cards, Vec center, int scale = 60, bool instant = false)
        => CardUtils.FanOut(cards, center, scale, instant: instant);

    public static string T(this string locKey) => Loc.T(locKey);

    public static bool Fast_Overlap<T>(this HashSet<T> a, HashSet<T> b) => a.Overlaps(b);

    public static bool Fast_AllAreIn<T>(this HashSet<T> a, HashSet<T> b) => a.IsSubsetOf(b);
}
