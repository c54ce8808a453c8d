/*
 * Wraps a rain field and the shared rain renderer as one IFalling effect. Step and Update pass
 * straight to the field, and Draw binds the target before the renderer reads the field.
 */
using System.Numerics;
using Vortice.Direct3D11;

namespace MeldaFen;

/// <summary>One overlay-sized field of falling rain, lit by the shared renderer.</summary>
public sealed class Rainfall : IFalling, IDisposable
{
    private readonly Gpu _gpu = EffectMath.RequireGpu();
    private readonly RainField _field;
    private readonly RainRenderer _renderer;
    /// <summary>
    /// These GPU buffers belong to this instance; the renderer itself is shared, so Dispose
    /// releases only the buffers.
    /// </summary>
    private readonly RainRenderer.Frames _frames;

    public Rainfall(float width, float height, bool reduceMotion)
    {
        _renderer = RainRenderer.Shared;
        _frames = new RainRenderer.Frames(_gpu);
        _field = new RainField(width, height, reduceMotion);
    }

    public float Share
    {
        get => _field.DropShare;
        set => _field.DropShare = value;
    }

    public void Step(float dt, Vector2? cursor) => _field.Step(dt, cursor);

    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace) =>
        _field.Update(surfaces, interval, toOtherSpace);

    public void Draw(ID3D11RenderTargetView target, int width, int height)
    {
        _gpu.Bind(target, width, height);
        // The renderer here also receives the target height, which the other effects' draws do not
        // take.
        _renderer.Draw(_field, _frames, height);
    }

    public void Dispose() => _frames.Dispose();
}
