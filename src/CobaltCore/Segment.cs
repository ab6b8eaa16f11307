/*
 * Pairs a duration with a render callback taking G and a double.
 */
using System;


namespace CobaltCore;

internal class Segment
{
    public double duration;
    public Action<G, double> render;
}
