/*
 * Returns a random offset below 5e-7 in magnitude, used to break exact zero distances.
 */
using System;

internal class Jitter
{
    private static Random random = new Random();

    public Jitter()
    {
    }

    public static double NextJitter()
    {
        return (random.NextDouble() - 0.5) * 1e-6;
    }
}
