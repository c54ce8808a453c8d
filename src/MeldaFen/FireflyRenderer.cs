/*
 * Holds one set of firefly shaders and an additive blend state. It draws a FireflyField by copying
 * the field's sprites into that field's Frames buffers and issuing one instanced draw. The shared
 * instance comes from the GPU's Kept call, while each display owns its own Frames.
 */
using System.Numerics;
using Vortice.Direct3D11;

namespace MeldaFen;

/// <summary>Draws every FireflyField onto any target with one shared set of shaders.</summary>
public sealed class FireflyRenderer
{
    private readonly Gpu _gpu;
    private readonly ID3D11VertexShader _flyVertex;
    private readonly ID3D11PixelShader _flyFragment;
    private readonly ID3D11BlendState _light;

    public static FireflyRenderer Shared => EffectMath.RequireGpu().Kept(() => new FireflyRenderer());

    private FireflyRenderer()
    {
        _gpu = EffectMath.RequireGpu();
        var source = Gpu.Source("Firefly.hlsl");
        _flyVertex = _gpu.VertexShader(source, "flyVertex");
        _flyFragment = _gpu.PixelShader(source, "flyFragment");
        _light = EffectMath.AddedLight(_gpu);
    }

    public void Draw(FireflyField field, Frames frames)
    {
        var count = field.Count;
        // An empty field issues no draw and leaves the buffers untouched.
        if (count <= 0) return;
        var context = _gpu.Context;

        frames.Constants.Write(new Scene { Size = new Vector2(field.Width, field.Height) });
        // The staging array grows through Room and is reused across paints; only the first count
        // entries are filled and uploaded.
        var sprites = EffectMath.Room(ref frames.SpriteItems, count);
        field.Write(sprites);
        frames.Sprites.Write(sprites);

        context.OMSetBlendState(_light);
        context.VSSetShader(_flyVertex);
        context.PSSetShader(_flyFragment);
        context.VSSetConstantBuffer(0, frames.Constants.Buffer);
        context.VSSetShaderResource(0, frames.Sprites.View);
        // Four vertices per instance, one instance per fly. The sprites are bound to vertex shader
        // slot 0 and the field size to constant buffer 0.
        context.DrawInstanced(4, (uint)count, 0, 0);
    }

    /// <summary>The GPU buffers one display's fireflies are drawn from each paint.</summary>
    public sealed class Frames : IDisposable
    {
        internal readonly ConstantBuffer<Scene> Constants;
        internal readonly StructuredList<FireflySprite> Sprites;
        /// <summary>
        /// CPU-side staging for the sprites, grown on demand and kept between draws.
        /// </summary>
        internal FireflySprite[] SpriteItems = [];

        public Frames(Gpu gpu)
        {
            Constants = new(gpu);
            Sprites = new(gpu);
        }

        public void Dispose()
        {
            Sprites.Dispose();
            Constants.Dispose();
        }
    }

    internal struct Scene
    {
        public Vector2 Size;
    }
}
