/*
 * Draws a SakuraField's petals or leaves in one instanced Direct3D 11 pass from Sakura.hlsl. The
 * renderer is shared per Gpu through Shared. Each wall owns a Frames with its own constant buffer,
 * sprite buffer and scratch array. Draw returns early when there are no sprites. Otherwise it
 * writes the field size, has the field fill the scratch array and uploads it, then draws four
 * vertices per sprite.
 */
using System.Numerics;
using Vortice.Direct3D;
using Vortice.Direct3D11;

namespace MeldaFen;

/// <summary>Draws <see cref="SakuraField"/>'s petals and leaves — one instanced pass.</summary>
public sealed class SakuraRenderer
{
    public static SakuraRenderer Shared => EffectMath.RequireGpu().Kept<SakuraRenderer>(static () => new SakuraRenderer());

    private SakuraRenderer()
    {
        _gpu = EffectMath.RequireGpu();
        var source = Gpu.Source("Sakura.hlsl");
        _petalVertex = _gpu.VertexShader(source, "petalVertex");
        _petalFragment = _gpu.PixelShader(source, "petalFragment");
    }

    public void Draw(SakuraField field, Frames frames)
    {
        int count = field.SpriteCount;
        if (count <= 0) return;
        var context = _gpu.Context;

        // The constant buffer is bound to the vertex stage only.
        frames.Constants.Write(new Scene { Size = new Vector2(field.Width, field.Height) });
        // The scratch array is passed by ref, so Room can replace it.
        var items = EffectMath.Room(ref frames.SpriteItems, count);
        field.WriteSprites(items);
        frames.Sprites.Write(items);
        context.VSSetShader(_petalVertex);
        context.PSSetShader(_petalFragment);
        context.VSSetConstantBuffer(0, frames.Constants.Buffer);
        context.VSSetShaderResource(0, frames.Sprites.View);
        context.DrawInstanced(4, (uint)count, 0, 0);
    }

    /// <summary>One wall's buffers and the instances it draws with. Create one per wall.</summary>
    public sealed class Frames : IDisposable
    {
        public Frames(Gpu gpu)
        {
            Constants = new ConstantBuffer<Scene>(gpu);
            Sprites = new StructuredList<SakuraSprite>(gpu);
        }

        internal readonly ConstantBuffer<Scene> Constants;
        internal readonly StructuredList<SakuraSprite> Sprites;
        /// <summary>
        /// The scratch array is kept between frames.
        /// </summary>
        internal SakuraSprite[] SpriteItems = [];

        public void Dispose()
        {
            // Releases the buffers in the reverse of the order they were created.
            Sprites.Dispose();
            Constants.Dispose();
        }
    }

    // Must match Sakura.hlsl.
    internal struct Scene
    {
        public Vector2 Size;
    }

    private readonly Gpu _gpu;
    private readonly ID3D11VertexShader _petalVertex;
    private readonly ID3D11PixelShader _petalFragment;
}
