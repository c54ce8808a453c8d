/*
 * Draws a SnowField into a Direct3D 11 render target. Draw binds the target and the scene
 * constants, then draws the drifts, the falling flakes and the loose sprites in that order, with
 * the Parts flags picking which ones. Drifts are packed into two shared structured buffers, one
 * for column heights and one for occluder rectangles. Each drift is then drawn as its own quad,
 * with a constant buffer giving its offsets into those buffers. Each caller's Frames keeps CPU
 * arrays and GPU lists between frames, and the arrays only grow.
 */
using System.Diagnostics;
using System.Numerics;
using System.Runtime.InteropServices;
using Vortice.Direct3D11;
using Vortice.DXGI;
using static MeldaFen.EffectMath;

namespace MeldaFen;

/// <summary>
/// Draws one snow field in three parts: the drifts, the falling flakes, and the loose
/// settled pieces. The loose pieces draw after the flakes.
/// </summary>
public sealed class SnowRenderer
{
    public static SnowRenderer Shared => RequireGpu().Kept(() => new SnowRenderer());

    readonly Gpu _gpu;
    readonly ID3D11VertexShader _flakes, _falling, _drifts;
    readonly ID3D11PixelShader _flakeFragment, _driftFragment;
    readonly ConstantBuffer<Scene> _scene;
    readonly ConstantBuffer<Weather> _weather;
    readonly ConstantBuffer<Drift> _drift;
    /// <summary>
    /// Scene.Time is the number of seconds since this renderer was constructed, so every field
    /// drawn by it shares one clock.
    /// </summary>
    readonly Stopwatch _start = Stopwatch.StartNew();

    /// Buffers reused from frame to frame; Dispose releases the GPU lists.
    public sealed class Frames : IDisposable
    {
        internal readonly List<SnowDrift> Piles = [];
        /// <summary>
        /// These starting sizes are only a first guess; DrawDrifts and DrawSprites replace an array
        /// with one 1.5 times the needed length when it is too short.
        /// </summary>
        internal float[] Columns = new float[1024];
        internal Vector4[] Blocks = new Vector4[64];
        internal SnowSprite[] Pieces = new SnowSprite[256];
        internal readonly StructuredList<float> Heights;
        internal readonly StructuredList<Vector4> Occluders;
        internal readonly StructuredList<SnowFlake> Flakes;
        internal readonly StructuredList<SnowSprite> Sprites;

        public Frames(Gpu gpu)
        {
            Heights = new(gpu);
            Occluders = new(gpu);
            Flakes = new(gpu);
            Sprites = new(gpu);
        }

        public void Dispose()
        {
            Heights.Dispose();
            Occluders.Dispose();
            Flakes.Dispose();
            Sprites.Dispose();
        }
    }

    /// <summary>
    /// All five entry points are compiled from the single Snow.hlsl source, and flakeFragment
    /// serves both the falling flakes and the loose sprites.
    /// </summary>
    SnowRenderer()
    {
        _gpu = RequireGpu();
        var code = Gpu.Source("Snow.hlsl");
        _flakes = _gpu.VertexShader(code, "flakeVertex");
        _falling = _gpu.VertexShader(code, "fallingVertex");
        _drifts = _gpu.VertexShader(code, "driftVertex");
        _flakeFragment = _gpu.PixelShader(code, "flakeFragment");
        _driftFragment = _gpu.PixelShader(code, "driftFragment");
        _scene = new(_gpu);
        _weather = new(_gpu);
        _drift = new(_gpu);
    }

    public Frames MakeFrames() => new(_gpu);

    [Flags]
    public enum Parts
    {
        /// The frame bottom.
        Ground = 1,
        /// Every other drift.
        Ledges = 2,
        Flakes = 4,
        Loose = 8,
        All = Ground | Ledges | Flakes | Loose,
        /// <summary>
        /// Below and Above split All into two disjoint sets that differ only in the ledge drifts.
        /// </summary>
        Below = Ground | Flakes | Loose,
        Above = Ledges,
    }

    [StructLayout(LayoutKind.Sequential)]
    struct Scene { public Vector2 Size; public float Scale, Time; }

    /// The per-frame values the falling flakes need.
    [StructLayout(LayoutKind.Sequential)]
    struct Weather
    {
        public float Now, Wind, Breeze, Span, Margin;
    }

    [StructLayout(LayoutKind.Sequential)]
    struct Drift
    {
        public Vector2 Origin;
        public float ColumnWidth;
        public int Count;
        public float Bottom, Top;
        public int Occluders;
        public int ColumnStart, OccluderStart;
    }

    public void Draw(SnowField field, ID3D11RenderTargetView target,
        int width, int height, float scale, Frames frames, Parts parts = Parts.All)
    {
        // The constant buffers belong to the renderer and the context belongs to the GPU, so every
        // bind and write for one draw happens under the GPU lock.
        lock (_gpu.Lock)
        {
            _gpu.Bind(target, width, height);
            var context = _gpu.Context;
            _scene.Write(new()
            {
                Size = new(field.Width, field.Height), Scale = scale,
                Time = (float)_start.Elapsed.TotalSeconds,
            });
            context.VSSetConstantBuffer(0, _scene.Buffer);
            context.PSSetConstantBuffer(0, _scene.Buffer);

            // DrawDrifts runs on every call because it checks the Ground and Ledges flags for each
            // drift itself.
            DrawDrifts(field, frames, parts);
            if ((parts & Parts.Flakes) != 0) DrawFlakes(field, frames);
            if ((parts & Parts.Loose) != 0) DrawSprites(field, frames);
        }
    }

    /// Two slices: the column heights of every drift, then the occluder rectangles.
    void DrawDrifts(SnowField field, Frames frames, Parts parts)
    {
        var piles = frames.Piles;
        piles.Clear();
        int columns = 0, blocks = 0;
        foreach (var drift in field.ShownDrifts)
        {
            if (drift.IsEmpty) continue;
            bool ground = drift == field.Ground;
            // The ground drift is the one that equals field.Ground. For example, with parts set to
            // Above the ground drift is skipped and the other drifts are kept.
            if ((parts & (ground ? Parts.Ground : Parts.Ledges)) == 0) continue;
            piles.Add(drift);
            // Each drift takes 2 × Count floats. Drifts with Count 10 and 20 need 60 floats, and
            // their slices start at 0 and 20.
            columns += 2 * drift.Count;
            blocks += drift.Occluders.Length;
        }
        if (columns == 0) return;

        // The old contents can be thrown away because the loop below rewrites them. For example,
        // needing 1100 floats with 1024 on hand allocates 1650.
        if (frames.Columns.Length < columns) frames.Columns = new float[columns * 3 / 2];
        if (frames.Blocks.Length < blocks) frames.Blocks = new Vector4[blocks * 3 / 2];
        int column = 0, occluder = 0;
        foreach (var drift in piles)
        {
            drift.Write(frames.Columns.AsSpan(column));
            drift.Occluders.CopyTo(frames.Blocks, occluder);
            column += 2 * drift.Count;
            occluder += drift.Occluders.Length;
        }

        // Only the filled prefix is uploaded, not the spare capacity.
        frames.Heights.Write(frames.Columns.AsSpan(0, columns));
        frames.Occluders.Write(frames.Blocks.AsSpan(0, blocks));

        var context = _gpu.Context;
        context.VSSetShader(_drifts);
        context.PSSetShader(_driftFragment);
        context.VSSetConstantBuffer(2, _drift.Buffer);
        context.PSSetConstantBuffer(2, _drift.Buffer);
        context.PSSetShaderResource(2, frames.Heights.View);
        if (blocks > 0) context.PSSetShaderResource(3, frames.Occluders.View);

        // This second pass must visit piles in the same order as the packing pass, so that
        // ColumnStart and OccluderStart point at that drift's own slices.
        column = 0;
        occluder = 0;
        foreach (var drift in piles)
        {
            // The quad runs from one unit below the bed depth to two units above the drift's top.
            _drift.Write(new()
            {
                Origin = drift.Base,
                ColumnWidth = SnowDrift.ColumnWidth, Count = drift.Count,
                Bottom = -drift.BedDepth - 1, Top = drift.Top + 2,
                Occluders = drift.Occluders.Length,
                ColumnStart = column, OccluderStart = occluder,
            });
            // There is one four-vertex draw per drift, and the shared Drift buffer is rewritten
            // before each one.
            context.Draw(4, 0);
            column += 2 * drift.Count;
            occluder += drift.Occluders.Length;
        }
    }

    void DrawFlakes(SnowField field, Frames frames)
    {
        var flakes = field.Flakes;
        if (flakes.IsEmpty) return;
        frames.Flakes.Write(flakes);
        _weather.Write(new()
        {
            Now = field.Now, Wind = field.Wind, Breeze = field.Breeze,
            Span = field.Span, Margin = field.Margin,
        });
        var context = _gpu.Context;
        context.VSSetShader(_falling);
        context.PSSetShader(_flakeFragment);
        context.VSSetConstantBuffer(1, _weather.Buffer);
        context.VSSetShaderResource(1, frames.Flakes.View);
        // One instance per flake, four vertices each. The weather values are bound only to the
        // vertex stage, in slot 1.
        context.DrawInstanced(4, (uint)flakes.Length, 0, 0);
    }

    void DrawSprites(SnowField field, Frames frames)
    {
        int count = field.SpriteCount;
        if (count == 0) return;
        // WriteSprites receives the whole array, but only the first count entries are uploaded and
        // drawn.
        if (frames.Pieces.Length < count) frames.Pieces = new SnowSprite[count * 3 / 2];
        field.WriteSprites(frames.Pieces);
        frames.Sprites.Write(frames.Pieces.AsSpan(0, count));

        var context = _gpu.Context;
        // Loose sprites use flakeVertex and read their instances from slot 0.
        context.VSSetShader(_flakes);
        context.PSSetShader(_flakeFragment);
        context.VSSetShaderResource(0, frames.Sprites.View);
        context.DrawInstanced(4, (uint)count, 0, 0);
    }
}
