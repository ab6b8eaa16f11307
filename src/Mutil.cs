/*
 * Gathers the game's math helpers: Rect, a mutable double-precision rectangle with overlap,
 * containment, clamping and bounding-box building, and the static Mutil class with modulo, easing,
 * interpolation, random, timing and JSON helpers. Most members are pure functions of their
 * arguments. The exceptions are the shared Random behind NextRand, NextRandInt and RandVel, the
 * clock read by NowMs, and the JSONSettings serializer shared by DeepCopy and LoadJsonFile. The
 * LerpDelta family turns a rate and a frame's dt into an exponential blend factor, so smoothing
 * behaves the same at any frame rate.
 */
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

public struct Rect
{
    public double x;
    public double y;
    public double w;
    public double h;

    [JsonIgnore]
    public double x2 => x + w;
    [JsonIgnore]
    public double y2 => y + h;
    [JsonIgnore]
    public Vec xy => new Vec(x, y);

    public Rect(double x = 0, double y = 0, double w = 0, double h = 0)
    {
        this.x = x;
        this.y = y;
        this.w = w;
        this.h = h;
    }

    /// <summary>
    /// Edges that only touch do not count as overlapping, because the comparisons use &lt;= and
    /// &gt;=.
    /// </summary>
    public bool Overlaps(Rect r2)
    {
        if (x + w <= r2.x || y + h <= r2.y)
            return false;
        if (x >= r2.x + r2.w || y >= r2.y + r2.h)
            return false;
        return true;
    }

    public static Rect operator +(Rect a, Rect b)
    {
        return new Rect(a.x + b.x, a.y + b.y, a.w + b.w, a.h + b.h);
    }

    public static Rect operator +(Rect r, Vec v)
    {
        return new Rect(r.x + v.x, r.y + v.y, r.w, r.h);
    }

    public static Rect operator -(Rect r, Vec v)
    {
        return new Rect(r.x - v.x, r.y - v.y, r.w, r.h);
    }

    public static Rect operator *(Rect r, double n)
    {
        return new Rect(r.x * n, r.y * n, r.w * n, r.h * n);
    }

    public static Rect operator /(Rect r, double n)
    {
        return new Rect(r.x / n, r.y / n, r.w / n, r.h / n);
    }

    /// <summary>
    /// Half-open: the left and top edges are inside, the right and bottom edges are not.
    /// </summary>
    public bool Contains(Vec v)
    {
        return (v.x >= x && v.y >= y && v.x < x + w && v.y < y + h);
    }

    /// <summary>
    /// Clamps to the closed range, so the result may lie on x + w, which Contains treats as
    /// outside.
    /// </summary>
    public Vec Constrain(Vec v)
    {
        return new Vec(Math.Max(x, Math.Min(x + w, v.x)), Math.Max(y, Math.Min(y + h, v.y)));
    }

    public override string ToString()
    {
        return "(" + x + ", " + y + " " + w + "x" + h + ")";
    }

    public Microsoft.Xna.Framework.Rectangle ToMgRect()
    {
        return new Microsoft.Xna.Framework.Rectangle((int)x, (int)y, (int)w, (int)h);
    }

    /// <summary>
    /// Grows the rect just enough to include v. Moving x left also widens w so the right edge stays
    /// put; a point to the right only widens w.
    /// </summary>
    public void ExpandToFit(Vec v)
    {
        if (v.x < x)
        {
            w += x - v.x;
            x = v.x;
        }
        else if (v.x > x + w)
        {
            w = v.x - x;
        }
        if (v.y < y)
        {
            h += y - v.y;
            y = v.y;
        }
        else if (v.y > y + h)
        {
            h = v.y - y;
        }
    }
    /// <summary>
    /// Only two opposite corners are fitted, which is enough to enclose the whole of r.
    /// </summary>
    public void ExpandToFit(Rect r)
    {
        ExpandToFit(new Vec(r.x, r.y));
        ExpandToFit(new Vec(r.x2, r.y2));
    }

    public static Rect FromPoints(Vec a, Vec b)
    {
        // The sentinel relies on double rounding. For a=(2,3), MaxValue-2 rounds back to MaxValue,
        // so w becomes 0 and x becomes 2; then b=(5,7) sets w to 3, giving (2, 3 3x4). With no
        // points, the sentinel rect is returned unchanged.
        var r = new Rect(double.MaxValue, double.MaxValue, double.MinValue, double.MinValue);
        r.ExpandToFit(a);
        r.ExpandToFit(b);
        return r;
    }
    public static Rect FromPoints(IEnumerable<Vec> vecs)
    {
        var r = new Rect(double.MaxValue, double.MaxValue, double.MinValue, double.MinValue);
        foreach (var v in vecs)
            r.ExpandToFit(v);
        return r;
    }

    /// <summary>
    /// The right and bottom edges are fixed first, then left and top, so a rect larger than bounds
    /// ends up aligned to the left and top edges of bounds.
    /// </summary>
    public readonly Rect KeepInside(Rect bounds)
    {
        var result = this;

        if (result.x2 > bounds.x2)
            result.x = bounds.x2 - result.w;
        if (result.y2 > bounds.y2)
            result.y = bounds.y2 - result.h;

        if (result.x < bounds.x)
            result.x = bounds.x;
        if (result.y < bounds.y)
            result.y = bounds.y;

        return result;
    }

    public readonly Rect round() => new Rect(System.Math.Round(x), System.Math.Round(y), System.Math.Round(w), System.Math.Round(h));
    public readonly Vec CenterOffset() => new Vec(w / 2, h / 2);
    public readonly Vec Center() => new Vec(x + w / 2, y + h / 2);

    /// <summary>
    /// xAmt and yAmt are fractions of the size; (0.5, 0.5) gives the centre and (1, 0) gives the
    /// top-right corner.
    /// </summary>
    public readonly Vec GetSide(double xAmt, double yAmt)
    {
        return new Vec(x + w * xAmt, y + h * yAmt);
    }
}


public class Mutil
{
    public const double SHAKE_DURATION = 0.5;

    private static readonly Random random = new Random();


    /// <summary>
    /// Always non-negative for positive m, unlike %; for example Mod(-1, 5) is ((-1 % 5) + 5) % 5 =
    /// 4.
    /// </summary>
    public static int Mod(int x, int m)
    {
        return (x % m + m) % m;
    }
    public static double Mod(double x, double m)
    {
        return (x % m + m) % m;
    }

    /// <summary>
    /// Applies the power to the magnitude and keeps the sign, so negative input stays negative.
    /// </summary>
    public static double PowerCurve(double input, double power)
    {
        return Math.Pow(Math.Abs(input), power) * Math.Sign(input);
    }

    public static double EaseInOutCubic(double x)
    {
        return x < 0.5f ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2;
    }

    /// <summary>
    /// Mirrors a power curve around 0.5; k above 1 flattens both ends and steepens the middle, and
    /// 0.5 always maps to 0.5.
    /// </summary>
    public static double Gain(double x, double k)
    {
        var a = 0.5 * Math.Pow(2 * ((x < 0.5) ? x : 1 - x), k);
        return (x < 0.5) ? a : 1 - a;
    }

    /// <summary>
    /// n is measured in whole turns, so n = 0.25 gives sin of a quarter turn, which is 1.
    /// </summary>
    public static double Sin01(double n)
    {
        return Math.Sin(n * Math.PI * 2);
    }

    public static double Cos01(double n)
    {
        return Math.Cos(n * Math.PI * 2);
    }

    /// <summary>
    /// Parabola that is 0 at 0 and 1, peaking at 1 at 0.5.
    /// </summary>
    /// <param name="x">[0,1]</param>
    public static double Parabola(double x)
    {
        return -4.0 * x * x + 4.0 * x + 0;
    }


    public static int Clamp(int v, int min, int max)
    {
        if (v < min) return min;
        if (v > max) return max;
        return v;
    }

    public static double Clamp(double v, double min, double max)
    {
        if (v < min) return min;
        if (v > max) return max;
        return v;
    }

    public static double Fract(double a)
    {
        return a - Math.Floor(a);
    }

    /// <summary>
    /// Bounces a between 0 and b; with b = 2, inputs 0, 1, 2, 3, 4 give 0, 1, 2, 1, 0. A zero b
    /// returns 0.
    /// </summary>
    public static double PingPong(double a, double b)
    {
        return b == 0.0 ? 0.0 : Math.Abs((Fract((a - b) / (b * 2.0)) * b * 2.0) - b);
    }

    /// <summary>
    /// Deterministic: the same n always gives the same value in [0, 1), and the shared Random is
    /// not touched.
    /// </summary>
    public static double Rand(double n)
    {
        return Mod(Math.Sin(n * 12.9898) * 43758.5453, 1);
    }

    public static double NextRand()
    {
        return random.NextDouble();
    }

    public static int NextRandInt()
    {
        return random.Next();
    }

    /// <summary>
    /// Uniform angle with length uniform in [0, 1), so the result lies inside the unit circle.
    /// </summary>
    public static Vec RandVel()
    {
        var a = NextRand() * Math.PI * 2;
        var m = NextRand();
        return new Vec(Math.Cos(a), Math.Sin(a)) * m;
    }

    public static Vec RandBox01()
    {
        return new Vec(NextRand(), NextRand());
    }

    // https://stackoverflow.com/a/5174192
    // note: does NOT work for circular data structures.
    public static T DeepCopy<T>(T obj) where T : class
    {
        using MemoryStream ms = new MemoryStream();
        // leaveOpen keeps ms usable after the writer is disposed. Deserialising with obj.GetType()
        // keeps the runtime subtype rather than T.
        using (StreamWriter sw = new StreamWriter(ms, null, -1, leaveOpen: true /* Leave the stream open */))
        {
            var serializer = JSONSettings.serializer;
            serializer.Serialize(sw, obj);
            sw.Flush();
            ms.Position = 0;
            using (StreamReader sr = new StreamReader(ms, null, true, bufferSize: -1, leaveOpen: true))
            {
                return (T)serializer.Deserialize(sr, obj.GetType());
            }
        }
    }

    public static double Lerp(double a, double b, double n)
    {
        return (a * (1 - n)) + (b * n);
    }

    public static Vec Lerp(Vec a, Vec b, double n)
    {
        return (a * (1 - n)) + (b * n);
    }

    /// <summary>
    /// Linear map of n from a1..b1 onto a2..b2, not clamped; Remap(0, 10, 100, 200, 5) is 150.
    /// </summary>
    public static double Remap(double a1, double b1, double a2, double b2, double n)
    {
        return a2 + (n - a1) * (b2 - a2) / (b1 - a1);
    }

    public static double RemapClamped(double a1, double b1, double a2, double b2, double n)
    {
        // The clamp bounds use Min and Max, so a reversed output range such as 200..100 still
        // clamps correctly.
        return Clamp(a2 + (n - a1) * (b2 - a2) / (b1 - a1), Math.Min(a2, b2), Math.Max(a2, b2));
    }

    /// <summary>
    /// exp(-v*dt): the fraction of the gap that remains after dt. Because the product commutes,
    /// callers may pass the arguments in either order.
    /// </summary>
    public static double DeltaRate(double v, double dt)
    {
        return Math.Exp(-v * dt);
    }

    // delta-based lerp
    public static double LerpDelta(double a, double b, double v, double dt)
    {
        // With v = 10 and dt = 0.1, the blend factor is 1 - e^-1, about 0.63, so one such frame
        // covers 63% of the gap, compounding the same way across smaller frames.
        return Lerp(a, b, 1 - DeltaRate(dt, v));
    }

    public static Vec LerpDelta(Vec a, Vec b, double v, double dt)
    {
        return Lerp(a, b, 1 - DeltaRate(dt, v));
    }

    public static double LerpDeltaSnap(double a, double b, double v, double dt, double threshold = 0.5)
    {
        var l = Lerp(a, b, 1 - DeltaRate(dt, v));
        // Once within threshold of b, snaps to b so the exponential approach actually ends.
        if (Math.Abs(l - b) < threshold)
        {
            l = b;
        }
        return l;
    }

    public static Vec LerpDeltaSnap(Vec a, Vec b, double v, double dt, double threshold = 0.5)
    {
        var l = Lerp(a, b, 1 - DeltaRate(dt, v));
        if ((l - b).len() < threshold)
        {
            l = b;
        }
        return l;
    }

    /// <summary>
    /// Steps a toward b by at most max and never overshoots; MoveTowards(0.6, 0, 0.3) is 0.3 and
    /// MoveTowards(0.2, 0, 0.3) is 0.
    /// </summary>
    public static double MoveTowards(double a, double b, double max)
    {
        var i = Math.Sign(b - a);
        var j = Math.Abs(b - a);
        return a + (i * Math.Min(max, j));
    }

    public static T LoadJsonFile<T>(string path)
    {
        var t0 = NowMs();
        // The stream from DataLoader is disposed here by using.
        using var f = DataLoader.LoadStream(path);
        using JsonTextReader jtr = new JsonTextReader(f);
        var result = JSONSettings.serializer.Deserialize<T>(jtr);
        Log.Line($"Loaded and parsed {path} in {NowMs() - t0:n2}ms");
        return result;
    }

    /// <summary>
    /// Delta-based lerp that snaps to the target once within 1/32 of it. Useful for preventing pixel phasing near the end.
    /// </summary>
    /// <param name="lerped">Where the variable is now</param>
    /// <param name="target">Where you're lerping to</param>
    /// <param name="rate">Amount to jump</param>
    /// <param name="dt">Delta time</param>
    public static double SnapLerp(double lerped, double target, double rate, double dt)
    {
        lerped = Mutil.LerpDelta(lerped, target, rate, dt);
        if (Math.Abs(lerped - target) < 1.0 / 32.0)
        {
            lerped = target;
        }
        return lerped;
    }

    public static double AnimHelper(double t, double from, double to, double unitsPerSecond, double delaySeconds = 0)
    {
        // The fraction (t - delay) * speed / |to - from| times (to - from) moves at
        // unitsPerSecond; 0 to 10 at 5 per second gives 5 at t = 1. Before the delay the clamp
        // holds the value at from.
        return Mutil.Clamp(from + (to - from) * ((t - delaySeconds) * unitsPerSecond / Math.Abs(to - from)), Math.Min(to, from), Math.Max(to, from));
    }

    public static string CamelToSpaces(string camel)
    {
        // Each capital gets a leading space and the outer space is trimmed, so "MyName" becomes
        // "My Name" and "HPBar" becomes "H P Bar".
        return System.Text.RegularExpressions.Regex.Replace(
            camel,
            @"([A-Z])",
            @" $1"
            ).Trim();
    }

    public static double NowMs()
    {
        double ticks = Stopwatch.GetTimestamp();
        // Timestamp divided by Frequency is seconds; the net scaling converts that to
        // milliseconds.
        return (ticks * 1000000d / Stopwatch.Frequency) / 1000d;
    }


    public static double GetPulse(double time, double shakeTime, double duration)
    {
        // Amplitude scales with shakeTime / duration, and rounding snaps the oscillation to whole
        // steps.
        return Math.Round((shakeTime / duration) * Math.Sin(time * 60) * 1);
    }

    public static double TheWiggler(double time, double freq, double duration)
    {
        // The cosine amplitude falls linearly from 1 at time 0 to 0 at time == duration.
        return Math.Cos(freq * time) * (duration - time) / duration;
    }

    public static TAttr GetAttr<TAttr>(Type ty) where TAttr : System.Attribute, new()
    {
        // Returns the first attribute of type TAttr on ty, or a default-constructed one when none
        // is present.
        return System.Attribute.GetCustomAttributes(ty).FirstOrDefault(a => a is TAttr) as TAttr ?? new TAttr();
    }

    public static double MultiSinNoise(double t)
    {
        // Four equally weighted sines at unrelated frequencies keep the result within -1..1 while
        // avoiding a visible period.
        return 0.25 * Math.Sin(t * 5) + 0.25 * Math.Sin(t * 7) + 0.25 * Math.Sin(t * 13) + 0.25 * Math.Sin(t * 17);
    }

    public static T Roll<T>(double roll, (double weight, T value) first, params (double weight, T value)[] odds)
    {
        double total = first.weight;
        foreach (var o in odds)
            total += o.weight;
        // Weighted pick: with weights (1, a), (3, b) and roll 0.5, target is 2; the running sum 1
        // does not exceed it, 4 does, so b is chosen. If target reaches the total, as with roll =
        // 1, the loop finishes and odds[0] is returned.
        double target = roll * total;
        double acc = 0;
        acc += first.weight;
        if (target < acc)
            return first.value;
        for (int i = 0; i < odds.Length; i++)
        {
            acc += odds[i].weight;
            if (target < acc)
                return odds[i].value;
        }
        return odds[0].value;
    }
}
