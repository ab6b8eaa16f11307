/*
 * Xorshift generator whose whole state is the public seed field, advanced by 13/17/5 shifts on
 * every draw.
 */
using System;

public class Rand {
    public uint seed;

    public Rand(uint seed = 1) {
        // A zero state would stay zero forever under xorshift, so zero is remapped.
        this.seed = seed == 0 ? (uint)Int32.MaxValue : seed;
    }
    uint NextUint() {
        seed ^= seed << 13;
        seed ^= seed >> 17;
        seed ^= seed << 5;
        return seed;
    }
    public double Next() {
        return NextInt() / (double)int.MaxValue;
    }
    public int NextInt() {
        // halving keeps the result within the positive int range
        return (int)(NextUint() / 2);
    }
    public Rand Offshoot() {
        return new Rand(NextUint() ^ (seed << 19));
    }
}
