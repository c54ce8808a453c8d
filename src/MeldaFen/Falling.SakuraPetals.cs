/*
 * Wraps a petal or leaf field and the shared petal renderer as one IFalling effect, forwarding
 * Step and Update to the field and binding the target before each draw.
 */
using System.Numerics;
using Vortice.Direct3D11;

namespace MeldaFen;

/// <summary>One overlay-sized field of falling petals, drawn by the shared renderer.</summary>
public sealed class Blossom : IFalling, IDisposable
{
    private readonly Gpu _gpu = EffectMath.RequireGpu();
    private readonly SakuraField _field;
    private readonly SakuraRenderer _renderer;
    private readonly SakuraRenderer.Frames _frames;

    public Blossom(float width, float height, bool leaves, bool reduceMotion)
    {
        _renderer = SakuraRenderer.Shared;
        _frames = new SakuraRenderer.Frames(_gpu);
        // The leaves flag only picks the field's kind; the renderer and buffers are the same
        // either way.
        _field = new SakuraField(width, height, leaves ? SakuraField.Kind.Leaves : SakuraField.Kind.Petals, reduceMotion);
    }

    /// <summary>Fraction (0..1) of the petal count; zero removes them all.</summary>
    public float Share
    {
        get => _field.PetalShare;
        set => _field.PetalShare = value;
    }

    public void Step(float dt, Vector2? cursor) => _field.Step(dt, cursor);

    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace) =>
        _field.Update(surfaces, interval, toOtherSpace);

    public void Draw(ID3D11RenderTargetView target, int width, int height)
    {
        _gpu.Bind(target, width, height);
        _renderer.Draw(_field, _frames);
    }

    /// <summary>
    /// Releases only this instance's buffers; the shared renderer stays available to other
    /// instances.
    /// </summary>
    public void Dispose() => _frames.Dispose();
}
