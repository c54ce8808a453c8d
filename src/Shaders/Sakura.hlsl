// Sakura: petals, or leaves in autumn, one instanced pass (SakuraRenderer.cs).
// Points, y up from the bottom left, as SakuraField keeps them. Output is premultiplied.

cbuffer Scene : register(b0)
{
    float2 Size;        // the field, in points
};

Buffer<float> Sprites : register(t0);   // SakuraSprite, 10 floats

static const float2 Corners[4] = { float2(-1, -1), float2(1, -1), float2(-1, 1), float2(1, 1) };

struct Petal
{
    float4 position : SV_Position;
    float2 uv : TEXCOORD0;      // -1..1 across, -1 at the stem to 1 at the tip
    float4 look : TEXCOORD1;    // alpha, soft edge, tint, shape
    float back : TEXCOORD2;     // 1 when the underside shows
};

// Turned by its angle, narrowed as it tumbles edge on.
Petal petalVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 10;
    float2 centre = float2(Sprites.Load(at), Sprites.Load(at + 1));
    float size = Sprites.Load(at + 2);
    float angle = Sprites.Load(at + 3);
    float flip = Sprites.Load(at + 4);
    float2 c = Corners[vertex];
    float2 reach = float2(size * 0.5 * max(abs(flip), 0.12), size * 0.5);
    float2 local = c * reach;
    float s = sin(angle), k = cos(angle);

    Petal o;
    o.position = float4((centre + float2(local.x * k - local.y * s, local.x * s + local.y * k)) / Size * 2 - 1, 0, 1);
    o.uv = c;
    o.look = float4(Sprites.Load(at + 5), Sprites.Load(at + 6), Sprites.Load(at + 7), Sprites.Load(at + 8));
    o.back = flip < 0 ? 1 : 0;
    return o;
}

// How far inside the outline a point is: positive inside, in uv.
float Inside(float2 uv, float shape)
{
    float y = uv.y;
    if (shape < 0.5)
    {
        // A petal: narrow at the stem, round at the tip, with a notch in it.
        float width = 0.95 * sqrt(saturate(1 - y * y)) * (0.45 + 0.55 * saturate(y * 0.5 + 0.6));
        float notch = y - (0.72 + 1.3 * abs(uv.x));
        return min(width - abs(uv.x), -notch * 0.5);
    }
    if (shape < 1.5)
    {
        // A long leaf pointed at both ends.
        return 0.62 * (1 - y * y) - abs(uv.x);
    }
    // A round leaf with five lobes.
    float lobes = 0.78 + 0.14 * cos(5 * atan2(uv.x, y));
    return lobes - length(uv);
}

float4 petalFragment(Petal i) : SV_Target
{
    float shape = i.look.w;
    float inside = Inside(i.uv, shape);
    float edge = max(i.look.y * 0.5, fwidth(inside));
    float a = i.look.x * saturate(inside / edge + 0.5);
    if (a <= 0) discard;

    float tint = i.look.z;
    float3 colour;
    if (shape < 0.5)
        colour = lerp(float3(1, 0.86, 0.91), float3(0.97, 0.68, 0.8), tint)
            * lerp(1, 0.93, saturate(1 - i.uv.y));             // paler towards the tip
    else
    {
        colour = tint < 0.5
            ? lerp(float3(0.96, 0.78, 0.25), float3(0.93, 0.52, 0.16), tint * 2)
            : lerp(float3(0.93, 0.52, 0.16), float3(0.75, 0.22, 0.12), tint * 2 - 1);
        colour *= 1 - 0.25 * saturate(1 - abs(i.uv.x) / 0.05);  // the middle vein
    }
    colour *= i.back > 0.5 ? 0.85 : 1;
    return float4(colour * a, a);
}
