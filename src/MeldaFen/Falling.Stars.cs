/*
 * Wraps the firefly and shooting-star fields as IFalling effects, each pairing a field with a
 * shared renderer and its own GPU buffers. Step goes to the field, and Draw binds the target
 * before the renderer reads the field. Dispose frees only the buffers. The two differ in Update:
 * the fireflies ignore the surfaces entirely, while the stars take the surfaces but not the
 * interval or the space flag.
 */
using System.Numerics;
using Vortice.Direct3D11;

namespace MeldaFen;

/// <summary>One display's fireflies, drawn by the shared renderer.</summary>
public sealed class Glow : IFalling, IDisposable
{
    private readonly Gpu _gpu = EffectMath.RequireGpu();
    private readonly FireflyField _field;
    private readonly FireflyRenderer _renderer;
    private readonly FireflyRenderer.Frames _frames;

    public Glow(float width, float height, bool reduceMotion)
    {
        _renderer = FireflyRenderer.Shared;
        _frames = new FireflyRenderer.Frames(_gpu);
        _field = new FireflyField(width, height, reduceMotion);
    }

    public float Share
    {
        get => _field.Share;
        set => _field.Share = value;
    }

    public void Step(float dt, Vector2? cursor) => _field.Step(dt, cursor);

    /// <summary>
    /// FireflyField takes no surfaces, so this does nothing.
    /// </summary>
    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace) { }

    public void Draw(ID3D11RenderTargetView target, int width, int height)
    {
        _gpu.Bind(target, width, height);
        _renderer.Draw(_field, _frames);
    }

    public void Dispose() => _frames.Dispose();
}

/// <summary>One display's shooting stars, drawn by the shared renderer.</summary>
public sealed class Stars : IFalling, IDisposable
{
    private readonly Gpu _gpu = EffectMath.RequireGpu();
    private readonly StarfallField _field;
    private readonly StarfallRenderer _renderer;
    private readonly StarfallRenderer.Frames _frames;

    public Stars(float width, float height, bool reduceMotion)
    {
        _renderer = StarfallRenderer.Shared;
        _frames = new StarfallRenderer.Frames(_gpu);
        _field = new StarfallField(width, height, reduceMotion);
    }

    public float Share
    {
        get => _field.Share;
        set => _field.Share = value;
    }

    public void Step(float dt, Vector2? cursor) => _field.Step(dt, cursor);

    /// <summary>
    /// Only the surfaces reach the star field; the interval and toOtherSpace are dropped.
    /// </summary>
    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace) => _field.Update(surfaces);

    public void Draw(ID3D11RenderTargetView target, int width, int height)
    {
        _gpu.Bind(target, width, height);
        _renderer.Draw(_field, _frames);
    }

    public void Dispose() => _frames.Dispose();
}
