using System;
using System.Numerics;
using System.Runtime.InteropServices;
using Vortice.D3DCompiler;
using Vortice.Direct3D11;

namespace MeldaFen;

// How falling stars are drawn: every star and spark in one instanced draw, every streak of starlight in another, each
// instance described by its records.
// Remove StarfallRenderer.cs to remove Falling Stars from MeldaFen.
public sealed class StarfallRenderer
{
    /// <summary>
    /// Sequential so the bytes written to the GPU keep field order: the field size as two floats.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct Scene
    {
        public Vector2 Size;
    }

    // The shared renderer, built the first time a star field needs it and kept by the GPU.
    public static StarfallRenderer Shared =>
        EffectMath.RequireGpu().Kept(() => new StarfallRenderer());

    // One field's frame's worth of buffers; a single one suffices, since every instance is built before it is drawn.
    public sealed class Frames : IDisposable
    {
        internal readonly ConstantBuffer<Scene> Constants;
        internal readonly StructuredList<StarTrail> Trails;
        internal readonly StructuredList<StarSprite> Stars;
        internal StarTrail[] TrailItems = [];
        internal StarSprite[] StarItems = [];

        public Frames(Gpu gpu)
        {
            Constants = new ConstantBuffer<Scene>(gpu);
            Trails = new StructuredList<StarTrail>(gpu);
            Stars = new StructuredList<StarSprite>(gpu);
        }

        /// <summary>
        /// Released in the reverse order of creation.
        /// </summary>
        public void Dispose()
        {
            Stars.Dispose();
            Trails.Dispose();
            Constants.Dispose();
        }
    }

    private readonly ID3D11PixelShader _starFragment;
    private readonly ID3D11BlendState _light;
    private readonly Gpu _gpu;
    private readonly ID3D11VertexShader _starVertex;
    private readonly ID3D11PixelShader _trailFragment;
    private readonly ID3D11VertexShader _trailVertex;

    private StarfallRenderer()
    {
        _gpu = EffectMath.RequireGpu();
        var source = Gpu.Source("Starfall.hlsl");
        _trailVertex = _gpu.VertexShader(source, "trailVertex");
        _trailFragment = _gpu.PixelShader(source, "trailFragment");
        _starVertex = _gpu.VertexShader(source, "starVertex");
        _starFragment = _gpu.PixelShader(source, "starFragment");
        _light = EffectMath.AddedLight(_gpu);
    }

    public void Draw(StarfallField field, Frames frames)
    {
        var context = _gpu.Context;

        frames.Constants.Write(new Scene { Size = new Vector2(field.Width, field.Height) });
        // Both draws share this blend state and constant slot 0.
        context.OMSetBlendState(_light);
        context.VSSetConstantBuffer(0, frames.Constants.Buffer);

        // The count and the records written must come from the same state of the field, so nothing
        // may step it between them.
        var count = field.SpriteCount;
        // With nothing to draw, the buffers are left untouched.
        if (count > 0)
        {
            var items = EffectMath.Room(ref frames.StarItems, count);
            field.WriteSprites(items);
            frames.Stars.Write(items);
            // Stars are drawn before trails; stars read resource slot 1, trails slot 0.
            context.VSSetShader(_starVertex);
            context.PSSetShader(_starFragment);
            context.VSSetShaderResource(1, frames.Stars.View);
            // Four vertices per instance, one instance per record.
            context.DrawInstanced(4, (uint)count, 0, 0);
        }
        count = field.TrailCount;
        if (count > 0)
        {
            var items = EffectMath.Room(ref frames.TrailItems, count);
            field.WriteTrails(items);
            frames.Trails.Write(items);
            context.VSSetShader(_trailVertex);
            context.PSSetShader(_trailFragment);
            context.VSSetShaderResource(0, frames.Trails.View);
            context.DrawInstanced(4, (uint)count, 0, 0);
        }
    }
}
