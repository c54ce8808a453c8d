using System;
using System.Collections.Generic;
using System.Numerics;
using Vortice.Direct3D11;

namespace MeldaFen;

// The snow layer for one panel: its own field, drawn with the shared renderer.
public sealed class Snowfall : IFalling, IDisposable
{
    // A panel's share of the flakes is scaled up by this much.
    const float Heavier = 1.25f;

    readonly SnowField _field;
    readonly SnowRenderer _renderer;
    // Frames for the main pass and for the pass above.
    readonly SnowRenderer.Frames _frames;
    readonly SnowRenderer.Frames _aboveFrames;

    // Set when the drift is split; the main pass then leaves out the face.
    public bool Split;
    public Snowfall(float width, float height, bool reduceMotion, ISnowWatcher? watcher, Frame frame)
    {
        _renderer = SnowRenderer.Shared;
        _frames = _renderer.MakeFrames();
        _aboveFrames = _renderer.MakeFrames();
        _field = new SnowField(width, height, reduceMotion);

        // With a watcher the field's splashes, ploughs and bursts go through it for
        // this frame; without one the field runs on its own.
        if (watcher is null) return;
        // The lambdas capture this panel's frame, so the watcher can tell panels apart.
        _field.Gather = (area, point, velocity) => watcher.Gather(area, point, velocity, frame);
        _field.Plough = depth => watcher.Plough(depth, frame);
        _field.Bursts = () => watcher.Bursts(frame);
    }

    public float Share
    {
        // Dividing here undoes the scaling in the setter. Example: a share of 0.4 gives the field
        // 0.5 and reads back as 0.4.
        get => _field.FlakeShare / Heavier;
        set => _field.FlakeShare = value * Heavier;
    }

    // Whether any drift other than the ground holds snow.
    public bool HasAbove
    {
        get
        {
            var d = _field.Drifts;
            // The ground counts by reference, not by content; below IsEmpty's threshold a ledge
            // counts as bare.
            for (var i = 0; i < d.Count; i++) if (!ReferenceEquals(d[i], _field.Ground) && !d[i].IsEmpty) return true;
            return false;
        }
    }

    public void Step(float dt, Vector2? cursor) => _field.Step(dt, cursor);

    public void Update(IReadOnlyList<SnowSurface> surfaces, float interval, bool toOtherSpace) => _field.Update(surfaces, interval, toOtherSpace);

    public void Draw(ID3D11RenderTargetView target, int width, int height)
    {
        var parts = SnowRenderer.Parts.All;
        // Split leaves the ledges to DrawAbove, which uses its own frames.
        if (Split) parts &= ~SnowRenderer.Parts.Above;
        _renderer.Draw(_field, target, width, height, 1f, _frames, parts);
    }

    // The ledges only, for the second pass.
    public void DrawAbove(ID3D11RenderTargetView target, int width, int height) =>
        _renderer.Draw(_field, target, width, height, 1f, _aboveFrames, SnowRenderer.Parts.Ledges);

    public void ShowGround(bool shown) => _field.GroundShown = shown;

    // Accumulation ends while a cursor is over the panel.
    public void KeepClear(bool clear) => _field.KeepClear = clear;
    public void DeepSnow(bool on) => _field.Deeper = on;                  // winter deepens on this monitor's own drifts

    /// <summary>
    /// The renderer is shared, so only this panel's frames are released.
    /// </summary>
    public void Dispose()
    {
        _frames.Dispose();
        _aboveFrames.Dispose();
    }
}
