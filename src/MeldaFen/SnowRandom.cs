/*
 * Draws from the process-wide Random.Shared, scaling floats and doubles into low-to-high ranges
 * and giving integers bounded inclusively or from zero.
 */
using System;

namespace MeldaFen;

// Thin wrappers over the shared random generator.
internal static class SnowRandom
{
    public static float Float(float low, float high) => low + Random.Shared.NextSingle() * (high - low);
    public static double Double(double low, double high) => low + Random.Shared.NextDouble() * (high - low);
    /// <summary>
    /// Next excludes its upper bound, so adding one lets high itself be drawn.
    /// </summary>
    public static int Inclusive(int low, int high) => Random.Shared.Next(low, high + 1);
    public static int Below(int high) => Random.Shared.Next(high);
    public static float Unit() => Random.Shared.NextSingle();
}
