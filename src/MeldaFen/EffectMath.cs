/*
 * Gathers the random helpers, rectangle tests, list and array helpers, and the additive blend
 * state that the falling effects share. Every random value comes from Random.Shared.
 */
using System.Numerics;
using Vortice.Direct3D11;

namespace MeldaFen;

/// <summary>Randomness and rectangle math shared by the falling effects.</summary>
internal static class EffectMath
{
    /// <summary>Uniform value in [low, high).</summary>
    public static float Rand(float low, float high) => low + (high - low) * Random.Shared.NextSingle();

    /// <summary>
    /// Uniform value in [low, high), as a double.
    /// </summary>
    public static double RandD(double low, double high) => low + (high - low) * Random.Shared.NextDouble();

    public static float Unit() => Random.Shared.NextSingle();

    /// <summary>
    /// Heads or tails with equal chance.
    /// </summary>
    public static bool Coin() => Random.Shared.Next(2) == 0;

    /// <summary>Integer in [low, high).</summary>
    public static int Whole(int low, int high) => Random.Shared.Next(low, high);

    public static double MidX(Frame frame) => frame.X + frame.Width / 2;

    public static bool SameSize(Frame a, Frame b) => a.Width == b.Width && a.Height == b.Height;

    /// <summary>True when a (0..1) point lands inside any blocked rectangle (x, y, right, bottom).</summary>
    public static bool Blocked(IReadOnlyList<Vector4> blockers, float x, float y)
    {
        for (var i = 0; i < blockers.Count; i++)
        {
            var r = blockers[i];
            // The right and bottom edges are exclusive.
            if (x >= r.X && x < r.Z && y >= r.Y && y < r.W) return true;
        }
        return false;
    }

    /// <summary>
    /// Removes index i in constant time by moving the last item into its place, so list order is
    /// not kept; i must be a valid index.
    /// </summary>
    public static T Take<T>(List<T> list, int i)
    {
        var last = list.Count - 1;
        var item = list[i];
        list[i] = list[last];
        list.RemoveAt(last);
        return item;
    }

    public static Span<T> Room<T>(ref T[] items, int count)
    {
        // Grows to one and a half times the larger of count and 256, without copying the old
        // contents. Count 300 gives 450 slots, and count 10 on an empty array gives 384.
        if (items.Length < count) items = new T[Math.Max(count, 256) * 3 / 2];
        // The span is exactly count long even when the array is larger.
        return items.AsSpan(0, count);
    }

    /// <summary>
    /// Throws InvalidOperationException when Gpu.Shared is null.
    /// </summary>
    public static Gpu RequireGpu() => Gpu.Shared ??
        throw new InvalidOperationException("No graphics device");

    /// <summary>Additive blend: glowing bodies add their light to what is already drawn.</summary>
    public static ID3D11BlendState AddedLight(Gpu gpu)
    {
        // Colour adds the source onto the destination. Alpha is source alpha plus destination
        // alpha times one minus source alpha.
        var description = default(BlendDescription);
        description.RenderTarget[0] = new RenderTargetBlendDescription
        {
            BlendEnable = true,
            SourceBlend = Vortice.Direct3D11.Blend.One,
            DestinationBlend = Vortice.Direct3D11.Blend.One,
            BlendOperation = Vortice.Direct3D11.BlendOperation.Add,
            SourceBlendAlpha = Vortice.Direct3D11.Blend.One,
            DestinationBlendAlpha = Vortice.Direct3D11.Blend.InverseSourceAlpha,
            BlendOperationAlpha = Vortice.Direct3D11.BlendOperation.Add,
            RenderTargetWriteMask = Vortice.Direct3D11.ColorWriteEnable.All,
        };
        return gpu.Device.CreateBlendState(description);
    }
}
