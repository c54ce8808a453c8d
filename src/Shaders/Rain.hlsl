// Rain: the bow, the lightning flash, the ripples and the strokes (RainRenderer.cs).
// Points, y up from the bottom left, as RainField keeps them. Output is premultiplied.

cbuffer Scene : register(b0)
{
    float2 Size;        // the field, in points
    float Flash;        // how bright the sky is lit
    float Height;       // the target's height in pixels
};

cbuffer Bow : register(b1)
{
    float2 Center;
    float Radius, Width;
    float From, To;     // the arc's ends, radians from the right
    float Alpha;
    float Padding;
};

Buffer<float> Strokes : register(t0);   // RainStroke, 8 floats
Buffer<float> Ripples : register(t1);   // RainRipple, 4 floats

static const float2 Corners[4] = { float2(-1, -1), float2(1, -1), float2(-1, 1), float2(1, 1) };
static const float3 Water = float3(0.74, 0.81, 0.92);
static const float3 Bolt = float3(0.9, 0.94, 1);

float4 Clip(float2 at)
{
    return float4(at / Size * 2 - 1, 0, 1);
}

float Pixel()
{
    return Size.y / Height;
}

struct Stroke
{
    float4 position : SV_Position;
    float2 local : TEXCOORD0;   // points along from the tail, and across
    float4 look : TEXCOORD1;    // length, half the width, alpha, glow
};

// A capsule from tail to head, a pixel wider all round so its edge can fade.
Stroke strokeVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 8;
    float2 head = float2(Strokes.Load(at), Strokes.Load(at + 1));
    float2 tail = float2(Strokes.Load(at + 2), Strokes.Load(at + 3));
    float halfWidth = Strokes.Load(at + 4) * 0.5;
    float alpha = Strokes.Load(at + 5);
    float glow = Strokes.Load(at + 6);

    // Thinner than a pixel: drawn a pixel wide and fainter instead.
    float least = Pixel() * 0.5;
    if (halfWidth < least)
    {
        alpha *= halfWidth / least;
        halfWidth = least;
    }
    float2 way = head - tail;
    float span = length(way);
    float2 along = span > 0.0001 ? way / span : float2(0, -1);
    float2 across = float2(-along.y, along.x);
    float reach = halfWidth + Pixel();
    float2 c = Corners[vertex];
    float2 local = float2(c.y < 0 ? -reach : span + reach, c.x * reach);

    Stroke o;
    o.position = Clip(tail + along * local.x + across * local.y);
    o.local = local;
    o.look = float4(span, halfWidth, alpha, glow);
    return o;
}

float4 strokeFragment(Stroke i) : SV_Target
{
    float span = i.look.x, halfWidth = i.look.y, glow = i.look.w;
    float beyond = max(0, max(-i.local.x, i.local.x - span));
    float d = length(float2(beyond, i.local.y));
    // A halo falls off softly; a drop or a bolt's core has a crisp edge, fading towards its tail.
    float a = glow > 1.5
        ? pow(saturate(1 - d / halfWidth), 2)
        : saturate((halfWidth - d) / Pixel() + 0.5) * lerp(0.35, 1, saturate(i.local.x / max(span, 0.001)));
    a *= i.look.z;
    float3 colour = lerp(Water, Bolt, saturate(glow));
    return float4(colour * a, a);
}

struct Ring
{
    float4 position : SV_Position;
    float2 uv : TEXCOORD0;      // 1 on the ring
    float2 look : TEXCOORD1;    // alpha, ring width in uv
};

// A ring seen from the side: flat, wide, growing.
Ring rippleVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 4;
    float2 centre = float2(Ripples.Load(at), Ripples.Load(at + 1));
    float2 radius = Ripples.Load(at + 2) * float2(1, 0.3);
    float2 c = Corners[vertex] * 1.4;

    Ring o;
    o.position = Clip(centre + c * radius);
    o.uv = c;
    o.look = float2(Ripples.Load(at + 3), max(0.18, Pixel() / max(radius.y, 0.001)));
    return o;
}

float4 rippleFragment(Ring i) : SV_Target
{
    float d = length(i.uv);
    float a = i.look.x * saturate(1 - abs(d - 1) / i.look.y);
    return float4(Water * a, a);
}

struct Sky
{
    float4 position : SV_Position;
    float up : TEXCOORD0;       // 0 at the bottom, 1 at the top
};

// The whole target.
Sky flashVertex(uint vertex : SV_VertexID)
{
    float2 c = Corners[vertex];
    Sky o;
    o.position = float4(c, 0, 1);
    o.up = c.y * 0.5 + 0.5;
    return o;
}

float4 flashFragment(Sky i) : SV_Target
{
    float a = saturate(Flash * (0.6 + 0.8 * i.up));
    return float4(Bolt * a, a);
}

struct Band
{
    float4 position : SV_Position;
    float2 local : TEXCOORD0;   // -1 inside to 1 outside; height in points
};

// A strip of BowSteps + 1 pairs, inner and outer edge, from one foot of the arc to the other.
Band bowVertex(uint vertex : SV_VertexID)
{
    float part = (float)(vertex / 2) / 160;
    float side = (vertex & 1) ? 1 : -1;
    float angle = lerp(From, To, part);
    float r = Radius + side * (Width * 0.5 + Pixel());
    float2 at = Center + float2(cos(angle), sin(angle)) * r;

    Band o;
    o.position = Clip(at);
    o.local = float2(side * (Width * 0.5 + Pixel()) / (Width * 0.5), at.y);
    return o;
}

float4 bowFragment(Band i) : SV_Target
{
    float across = i.local.x;
    // Red outside to violet inside.
    float hue = 0.78 * (1 - saturate(across * 0.5 + 0.5));
    float3 colour = saturate(abs(frac(hue + float3(1, 2.0 / 3, 1.0 / 3)) * 6 - 3) - 1);
    colour = lerp(float3(1, 1, 1), colour, 0.75);
    float a = Alpha * smoothstep(1, 0.55, abs(across)) * saturate(i.local.y / (Size.y * 0.2));
    return float4(colour * a, a);
}
