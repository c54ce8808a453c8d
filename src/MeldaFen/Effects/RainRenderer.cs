/*
 * Draws a RainField with Direct3D 11 in up to four passes, all built from the shaders of
 * Rain.hlsl: the bow, the flash, the ripples and then the strokes. Later passes paint over earlier
 * ones. The renderer is shared per Gpu through Shared, while the buffers belong to a Frames that
 * each wall owns and passes into Draw. Draw writes the Scene constants first and binds them to
 * slot 0 of both stages, so every pass reads the same size, flash and height.
 */
using System.Numerics;
using Vortice.Direct3D11;

namespace MeldaFen;

/// <summary>
/// Paints the rain: the rainbow first, then the flash, the ripples and the strokes, so the strokes
/// cross the bow rather than disappearing behind it.
/// </summary>
public sealed class RainRenderer
{
    /// <summary>
    /// Asks the Gpu's Kept store for the instance and hands it a static factory that builds one;
    /// RequireGpu runs on every access.
    /// </summary>
    public static RainRenderer Shared => EffectMath.RequireGpu().Kept<RainRenderer>(static () => new RainRenderer());

    /// <summary>
    /// The bow pass issues BowSteps * 2 + 2 vertices, so 160 steps give 322 vertices.
    /// </summary>
    private const uint BowSteps = 160;

    private RainRenderer()
    {
        _gpu = EffectMath.RequireGpu();
        // All eight shaders come from this one source, so each entry-point name must exist in
        // Rain.hlsl.
        var source = Gpu.Source("Rain.hlsl");

        _strokeVertex = _gpu.VertexShader(source, "strokeVertex");
        _strokeFragment = _gpu.PixelShader(source, "strokeFragment");
        _rippleVertex = _gpu.VertexShader(source, "rippleVertex");
        _rippleFragment = _gpu.PixelShader(source, "rippleFragment");
        _flashVertex = _gpu.VertexShader(source, "flashVertex");
        _flashFragment = _gpu.PixelShader(source, "flashFragment");
        _bowVertex = _gpu.VertexShader(source, "bowVertex");
        _bowFragment = _gpu.PixelShader(source, "bowFragment");
    }

    public void Draw(RainField field, Frames frames, int height)
    {
        var context = _gpu.Context;
        // The int height parameter is stored as a float in Scene.Height.
        var scene = new Scene
        {
            Size = new Vector2(field.Width, field.Height),
            Flash = field.Flash,
            Height = height,
        };
        frames.Constants.Write(in scene);
        context.VSSetConstantBuffer(0, frames.Constants.Buffer);
        context.PSSetConstantBuffer(0, frames.Constants.Buffer);

        // The bow pass runs only when the field has a bow; its constants go to vertex slot 1 and
        // are not bound for the pixel stage.
        if (field.Bow is { } bow)
        {
            frames.Bow.Write(in bow);
            context.VSSetConstantBuffer(1, frames.Bow.Buffer);
            context.VSSetShader(_bowVertex);
            context.PSSetShader(_bowFragment);
            context.Draw(BowSteps * 2 + 2, 0);
        }

        // Flash values of 0.002 or below skip the quad. The quad draws 4 vertices and has no
        // instance data.
        if (scene.Flash > 0.002f)
        {
            context.VSSetShader(_flashVertex);
            context.PSSetShader(_flashFragment);
            context.Draw(4, 0);
        }

        int ripples = field.RippleCount;
        if (ripples > 0)
        {
            // Room is given frames.RippleItems by ref, so it can replace that array, and it yields
            // the storage that WriteRipples fills before the upload.
            var rippleItems = EffectMath.Room(ref frames.RippleItems, ripples);
            field.WriteRipples(rippleItems);
            frames.Ripples.Write(rippleItems);
            context.VSSetShader(_rippleVertex);
            context.PSSetShader(_rippleFragment);
            // Ripples read vertex resource slot 1 and strokes read slot 0; each pass draws 4
            // vertices per instance.
            context.VSSetShaderResource(1, frames.Ripples.View);
            context.DrawInstanced(4, (uint)ripples, 0, 0);
        }

        int strokes = field.StrokeCount;
        if (strokes > 0)
        {
            var strokeItems = EffectMath.Room(ref frames.StrokeItems, strokes);
            field.WriteStrokes(strokeItems);
            frames.Strokes.Write(strokeItems);
            context.VSSetShader(_strokeVertex);
            context.PSSetShader(_strokeFragment);
            context.VSSetShaderResource(0, frames.Strokes.View);
            context.DrawInstanced(4, (uint)strokes, 0, 0);
        }
    }

    /// <summary>One wall's buffers and the instances it draws with. Create one per wall.</summary>
    public sealed class Frames : IDisposable
    {
        public Frames(Gpu gpu)
        {
            Constants = new ConstantBuffer<Scene>(gpu);
            Bow = new ConstantBuffer<RainBow>(gpu);
            Strokes = new StructuredList<RainStroke>(gpu);
            Ripples = new StructuredList<RainRipple>(gpu);
        }

        internal readonly ConstantBuffer<Scene> Constants;
        internal readonly ConstantBuffer<RainBow> Bow;
        internal readonly StructuredList<RainStroke> Strokes;
        internal readonly StructuredList<RainRipple> Ripples;
        /// <summary>
        /// These scratch arrays are kept between frames and are handed to EffectMath.Room by ref.
        /// </summary>
        internal RainStroke[] StrokeItems = [];
        internal RainRipple[] RippleItems = [];

        /// <summary>
        /// Releases the buffers in the reverse of the order the constructor created them.
        /// </summary>
        public void Dispose()
        {
            Ripples.Dispose();
            Strokes.Dispose();
            Bow.Dispose();
            Constants.Dispose();
        }
    }

    // Must match Rain.hlsl.
    internal struct Scene
    {
        /// <summary>
        /// The layout is a Vector2 plus two floats, 16 bytes, and the field order must match the
        /// cbuffer in Rain.hlsl.
        /// </summary>
        public Vector2 Size;
        public float Flash;
        public float Height;
    }

    private readonly Gpu _gpu;
    private readonly ID3D11VertexShader _strokeVertex;
    private readonly ID3D11PixelShader _strokeFragment;
    private readonly ID3D11VertexShader _rippleVertex;
    private readonly ID3D11PixelShader _rippleFragment;
    private readonly ID3D11VertexShader _flashVertex;
    private readonly ID3D11PixelShader _flashFragment;
    private readonly ID3D11VertexShader _bowVertex;
    private readonly ID3D11PixelShader _bowFragment;
}
