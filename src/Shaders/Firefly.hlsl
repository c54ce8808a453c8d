// Fireflies: a small bright body in a wide soft glow, added as light (FireflyRenderer.cs).
// Points, y up from the bottom left, as FireflyField keeps them. Output is premultiplied.

cbuffer Scene : register(b0)
{
    float2 Size;        // the field, in points
};

Buffer<float> Sprites : register(t0);   // FireflySprite, 6 floats

static const float2 Corners[4] = { float2(-1, -1), float2(1, -1), float2(-1, 1), float2(1, 1) };
static const float Halo = 14;           // the glow's reach, in body sizes

struct Fly
{
    float4 position : SV_Position;
    float2 local : TEXCOORD0;   // points from the body
    float3 look : TEXCOORD1;    // glow, hue, size
};

Fly flyVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 6;
    float2 centre = float2(Sprites.Load(at), Sprites.Load(at + 1));
    float size = Sprites.Load(at + 4);
    float2 local = Corners[vertex] * size * Halo;

    Fly o;
    o.position = float4((centre + local) / Size * 2 - 1, 0, 1);
    o.local = local;
    o.look = float3(Sprites.Load(at + 2), Sprites.Load(at + 3), size);
    return o;
}

float4 flyFragment(Fly i) : SV_Target
{
    float glow = i.look.x, size = i.look.z;
    float d = length(i.local) / size;
    float body = smoothstep(1.4, 0.5, d);
    float halo = exp(-d * d / 22) * saturate(1 - d / Halo);
    float a = saturate(glow * (body + 0.45 * halo));
    // Yellow-green to warm yellow, whiter in the middle.
    float3 colour = lerp(float3(0.72, 1, 0.32), float3(1, 0.86, 0.36), i.look.y);
    colour = lerp(colour, float3(1, 1, 0.85), body * 0.6);
    return float4(colour * a, a);
}
