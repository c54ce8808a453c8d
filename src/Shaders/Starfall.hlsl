// Falling stars: the streaks of the meteors and every star and spark, added as light (StarfallRenderer.cs).
// Points, y up from the bottom left, as StarfallField keeps them. Output is premultiplied.

cbuffer Scene : register(b0)
{
    float2 Size;        // the field, in points
};

Buffer<float> Trails : register(t0);    // StarTrail, 7 floats
Buffer<float> Stars : register(t1);     // StarSprite, 6 floats

static const float2 Corners[4] = { float2(-1, -1), float2(1, -1), float2(-1, 1), float2(1, 1) };

float4 Clip(float2 at)
{
    return float4(at / Size * 2 - 1, 0, 1);
}

// Warm white, through ice blue, to a meteor's green.
float3 Hued(float hue)
{
    return hue < 0.5
        ? lerp(float3(1, 0.94, 0.82), float3(0.74, 0.86, 1), hue * 2)
        : lerp(float3(0.74, 0.86, 1), float3(0.66, 1, 0.82), hue * 2 - 1);
}

struct Streak
{
    float4 position : SV_Position;
    float2 local : TEXCOORD0;   // 0 at the tail to 1 at the head; points across
    float4 look : TEXCOORD1;    // length, width, alpha, hue
};

// A strip from tail to head, wide enough for the glow about it.
Streak trailVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 7;
    float2 head = float2(Trails.Load(at), Trails.Load(at + 1));
    float2 tail = float2(Trails.Load(at + 2), Trails.Load(at + 3));
    float width = Trails.Load(at + 4);
    float2 way = head - tail;
    float span = length(way);
    float2 along = span > 0.0001 ? way / span : float2(0, -1);
    float2 across = float2(-along.y, along.x);
    float reach = width * 3;
    float2 c = Corners[vertex];
    float ahead = c.y < 0 ? -reach : span + reach;

    Streak o;
    o.position = Clip(tail + along * ahead + across * c.x * reach);
    o.local = float2(ahead / max(span, 0.0001), c.x * reach);
    o.look = float4(span, width, Trails.Load(at + 5), Trails.Load(at + 6));
    return o;
}

float4 trailFragment(Streak i) : SV_Target
{
    float s = i.local.x, width = i.look.y;
    // Thin and faint at the tail, full at the head, and a round glow on the head itself.
    float taper = saturate(s) * saturate(s);
    float across = i.local.y / (width * (0.25 + 0.5 * saturate(s)));
    float core = exp(-across * across);
    float body = s >= 0 && s <= 1 ? core * taper : 0;
    float2 fromHead = float2((s - 1) * i.look.x, i.local.y);
    float head = exp(-dot(fromHead, fromHead) / (width * width * 1.5));
    float a = saturate(i.look.z * (body + head));
    float3 colour = lerp(Hued(i.look.w), float3(1, 1, 1), saturate(core * 0.5 + head * 0.5));
    return float4(colour * a, a);
}

struct Star
{
    float4 position : SV_Position;
    float2 uv : TEXCOORD0;      // -1..1 across the star, turned with it
    float2 look : TEXCOORD1;    // alpha, hue
};

Star starVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 6;
    float2 centre = float2(Stars.Load(at), Stars.Load(at + 1));
    float size = Stars.Load(at + 2);
    float angle = Stars.Load(at + 3);
    float2 c = Corners[vertex];
    float2 local = c * size;
    float s = sin(angle), k = cos(angle);

    Star o;
    o.position = Clip(centre + float2(local.x * k - local.y * s, local.x * s + local.y * k));
    o.uv = c;
    o.look = float2(Stars.Load(at + 4), Stars.Load(at + 5));
    return o;
}

// A bright core with four rays.
float4 starFragment(Star i) : SV_Target
{
    float2 uv = i.uv;
    float d = length(uv);
    float core = exp(-d * d * 16);
    float rays = exp(-abs(uv.x) * 18) * saturate(1 - abs(uv.y)) + exp(-abs(uv.y) * 18) * saturate(1 - abs(uv.x));
    float a = saturate(i.look.x * (core + 0.7 * rays));
    float3 colour = lerp(Hued(i.look.y), float3(1, 1, 1), core);
    return float4(colour * a, a);
}
