using System.Numerics;
using System.Windows;

namespace MeldaFen;

/// One surface the background's snow can accumulate on. Positions are frame-local and
/// Top-Left; blocker rectangles are min-x,min-y,max-x,max-y in the same space.
public sealed record SnowSurface(
    long Id,
    Frame Frame,
    IReadOnlyList<Vector4> Blockers,
    double CornerRadius)
{
    public const long Dock = 0;

    // Normal snow has no holes.
    public IReadOnlyList<Vector4> Covers { get; init; } = Array.Empty<Vector4>();
}

public sealed record SnowScreenState(
    Frame Frame,
    bool Shown,
    bool Ground,
    IReadOnlyList<SnowSurface> Surfaces);

public readonly record struct SnowBurst(Vector2 Point, float Area, Vector2 Velocity);

/// <summary>
/// ShowGround, DeepSnow and KeepClear have empty default bodies, so an implementation may leave
/// them out.
/// </summary>
public interface IFalling
{
    float Share { get; set; }
    void ShowGround(bool shown) { }
    void Step(float dt, Vector2? cursor);
    void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace);
    void DeepSnow(bool on) { }
    void KeepClear(bool clear) { }
    void Draw(Vortice.Direct3D11.ID3D11RenderTargetView target, int width, int height);
}
