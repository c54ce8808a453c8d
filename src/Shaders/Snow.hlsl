// Snow: the drifts, the falling flakes and the loose grains and puffs (SnowRenderer.cs).
// Points, y up from the bottom left, as SnowField keeps them. Output is premultiplied.

cbuffer Scene : register(b0)
{
    float2 Size;        // the field, in points
    float Scale;        // pixels per point
    float Time;
};

cbuffer Weather : register(b1)
{
    float Now, Wind, Breeze, Span, Margin;
};

cbuffer Drift : register(b2)
{
    float2 Origin;      // the ledge's corner of column zero
    float ColumnWidth;
    int Count;
    float Bottom, Top;  // the quad's reach below and above the corner
    int Occluders;
    int ColumnStart, OccluderStart;
};

Buffer<float> Loose : register(t0);     // SnowSprite, 8 floats
Buffer<float> Flakes : register(t1);    // SnowFlake, 13 floats
Buffer<float> Heights : register(t2);   // per drift: Count surfaces, then Count beds
Buffer<float> Blocks : register(t3);    // per drift: Occluders rects as x, y, right, top

struct Sprite
{
    float4 position : SV_Position;
    float2 uv : TEXCOORD0;      // -1..1 across the sprite
    float4 look : TEXCOORD1;    // alpha, soft edge, lump, seed
};

static const float2 Corners[4] = { float2(-1, -1), float2(1, -1), float2(-1, 1), float2(1, 1) };

float4 Clip(float2 at)
{
    return float4(at / Size * 2 - 1, 0, 1);
}

// A round sprite stretched a little along the way it moves, at least a pixel across.
Sprite Place(float2 centre, float2 velocity, float size, float alpha, float soft, float lump, float seed, uint corner)
{
    float radius = size * 0.5;
    float least = 0.6 / Scale;
    if (radius < least)
    {
        alpha *= radius / least;
        radius = least;
    }
    float speed = length(velocity);
    float2 along = speed > 0.001 ? velocity / speed : float2(0, -1);
    float2 across = float2(-along.y, along.x);
    float2 c = Corners[corner];
    float stretch = radius + speed * 0.006;

    Sprite o;
    o.position = Clip(centre + along * c.y * stretch + across * c.x * radius);
    o.uv = c;
    o.look = float4(alpha, soft, lump, seed);
    return o;
}

// The grains and puffs thrown up off the drifts.
Sprite flakeVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 8;
    float2 centre = float2(Loose.Load(at), Loose.Load(at + 1));
    float2 velocity = float2(Loose.Load(at + 2), Loose.Load(at + 3));
    return Place(centre, velocity, Loose.Load(at + 4), Loose.Load(at + 5), Loose.Load(at + 6),
        Loose.Load(at + 7), (float)instance * 0.618, vertex);
}

// Where a flake is, worked out as SnowField.Position does, so it lands where it is drawn.
Sprite fallingVertex(uint vertex : SV_VertexID, uint instance : SV_InstanceID)
{
    uint at = instance * 13;
    float x = Flakes.Load(at);
    float top = Flakes.Load(at + 1);
    float born = Flakes.Load(at + 2);
    float fall = Flakes.Load(at + 3);
    float drift = Flakes.Load(at + 4);
    float windAtBirth = Flakes.Load(at + 5);
    float phase = Flakes.Load(at + 6);
    float swayRate = Flakes.Load(at + 7);
    float sway = Flakes.Load(at + 8);
    float size = Flakes.Load(at + 9);
    float alpha = Flakes.Load(at + 10);
    float soft = Flakes.Load(at + 11);
    float gone = Flakes.Load(at + 12);

    float age = Now - born;
    float nowPhase = phase + swayRate * age;
    float y = top - fall * (age + 0.12 / (1.3 * swayRate) * (cos(1.3 * phase) - cos(1.3 * nowPhase)));
    float cradle = sway / swayRate
        * (sin(nowPhase) - sin(phase) + 0.3 / 2.3 * (sin(2.3 * nowPhase) - sin(2.3 * phase)));
    float unwrapped = x + drift * (Wind - windAtBirth) + cradle;
    float2 centre = float2(unwrapped - Span * floor((unwrapped + Margin) / Span), y);

    // The rates of the same terms, for the stretch.
    float2 velocity = float2(drift * Breeze + sway * (cos(nowPhase) + 0.3 * cos(2.3 * nowPhase)),
        -fall * (1 + 0.12 * sin(1.3 * nowPhase)));

    Sprite o = Place(centre, velocity, size, alpha, soft, 0, phase, vertex);
    if (Now >= gone) o.position = float4(-2, -2, 0, 1);   // landed: one point off screen, nothing drawn
    return o;
}

float4 flakeFragment(Sprite i) : SV_Target
{
    float d = length(i.uv);
    // A lump is a rough ball: its rim wanders with the angle.
    float angle = atan2(i.uv.y, i.uv.x);
    float rim = 1 - i.look.z * 0.22 * (0.5 + 0.5 * sin(3 * angle + i.look.w * 6.28) * cos(5 * angle - i.look.w * 3.1));
    float edge = max(i.look.y, fwidth(d));
    float a = i.look.x * saturate((rim - d) / edge);
    float3 colour = lerp(float3(0.86, 0.9, 0.97), float3(1, 1, 1), saturate(1.2 - d));
    return float4(colour * a, a);
}

struct Pile
{
    float4 position : SV_Position;
    float2 local : TEXCOORD0;   // points from the drift's corner
};

// One quad over the whole drift, from under its bed to over its top.
Pile driftVertex(uint vertex : SV_VertexID)
{
    float2 c = Corners[vertex] * 0.5 + 0.5;
    float2 local = float2(c.x * ColumnWidth * Count, lerp(Bottom, Top, c.y));
    Pile o;
    o.position = Clip(Origin + local);
    o.local = local;
    return o;
}

// Column i's surface and bed, heights above the corner.
float Surface(int i)
{
    return Heights.Load(ColumnStart + clamp(i, 0, Count - 1));
}

float Bed(int i)
{
    return Heights.Load(ColumnStart + Count + clamp(i, 0, Count - 1));
}

float4 driftFragment(Pile i) : SV_Target
{
    float2 p = i.local;
    // Between the centres of the columns either side, so the ridge runs smooth.
    float along = p.x / ColumnWidth - 0.5;
    int left = (int)floor(along);
    float t = along - left;
    float surface = lerp(Surface(left), Surface(left + 1), t);
    float bed = lerp(Bed(left), Bed(left + 1), t);
    if (surface - bed < 0.05) discard;

    // What stands on the ledge hides the snow behind it.
    float2 at = Origin + p;
    [loop] for (int k = 0; k < Occluders; k++)
    {
        uint b = (OccluderStart + k) * 4;
        if (at.x >= Blocks.Load(b) && at.x < Blocks.Load(b + 2) && at.y >= Blocks.Load(b + 1) && at.y < Blocks.Load(b + 3))
            discard;
    }

    float pixel = 1 / Scale;
    float a = saturate((surface - p.y) / pixel + 0.5) * saturate((p.y - bed) / pixel + 0.5);
    if (a <= 0) discard;

    // Bright at the crest, a cool shade deeper in.
    float depth = surface - p.y;
    float3 colour = lerp(float3(1, 1, 1), float3(0.8, 0.86, 0.95), saturate(depth / 10));
    colour = lerp(colour, float3(0.72, 0.78, 0.9), saturate(1 - (p.y - bed) / 1.5) * 0.5);
    return float4(colour * a, a);
}
