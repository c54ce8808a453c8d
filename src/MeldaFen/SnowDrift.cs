using System;
using System.Collections.Generic;
using System.Numerics;

namespace MeldaFen;

// Snow piled on the sill, one height per column 2 px wide.
//
// Heights sit on a bed with rounded bottom corners. Column i covers a fixed span of the
// ledge measured from its corner, so the heights follow the ledge as it moves, and a
// resize or a shift moves whole columns rather than throwing the snow away.
public sealed class SnowDrift
{
    public const float ColumnWidth = 2f;

    public const float Repose = 0.5f;    // steepest slope the snow holds, in ledge space
    const float Rounding = 0.3f;         // fraction of a step the smoothing moves each sweep
    const int RelaxPasses = 6;           // most sweeps Relax will take in one frame
    const int WidestSpread = 24;         // widest a deposit spreads, in columns either side
    const int WidestRoll = 60;           // cap on the long way, in columns

    public Vector2 Origin;               // ledge corner of column zero before the shift
    public Vector2 Offset;               // extra travel since then, timed with the bed
    public Vector2 OffsetVelocity;
    public Vector2 Track;                // where the owner's last step left the origin
    public (float Start, float End) Spill;   // snow sent off either end this step, logical px
    public Vector2 Velocity;             // the ledge's travel, for what the wind pushes
    public float Agitation;
    public float SwingPeak;              // the largest rear swing since the owner's step began
    public float PreviousSwingPeak;      // the step before that
    public Vector2 SwingDirection;       // which way that swing pointed at its largest
    public Vector4[] Occluders = Array.Empty<Vector4>();
    /// <summary>
    /// Each end draws its own value from the same range.
    /// </summary>
    public (float Start, float End) SpillAt =
        (SnowRandom.Float(SnowField.SpillSizes.Start, SnowField.SpillSizes.End),
         SnowRandom.Float(SnowField.SpillSizes.Start, SnowField.SpillSizes.End));
    public double MovedAt = -10;
    float[] _heights;
    float[] _bed;
    float _depth;                        // snow per column the capacity is scaled from
    float[] _capacity = Array.Empty<float>();
    float[] _shape = Array.Empty<float>();
    readonly bool _opensAtEnds;          // air underneath, so mass at an end has nowhere to rest
    readonly (float Start, float End) _phases;
    bool _forwardFirst;                  // which end a relax sweep starts from, alternating
    bool[] _visible;

    public SnowDrift(Vector2 origin, float width, float depth, bool opensAtEnds,
                     float cornerRadius)
    {
        var n = Columns(width);
        Origin = origin;
        Track = origin;
        _depth = depth;
        _opensAtEnds = opensAtEnds;
        CornerRadius = cornerRadius;
        _phases = (SnowRandom.Float(0f, MathF.PI * 2f), SnowRandom.Float(0f, MathF.PI * 2f));
        // Sized before Reshape, which reads Count from it.
        _heights = new float[n];
        _bed = new float[n];
        _visible = new bool[n]; Array.Fill(_visible, true);
        Reshape();
    }

    // Whether each column shows: inside the screen and not covered by a blocker.
    public bool[] Visible => _visible;
    public float Top { get; private set; }

    // Radius of the rounded bottom corners of the bed.
    public float CornerRadius { get; private set; }
    public float BedDepth { get; private set; }

    /// <summary>
    /// At least two columns, rounded up so the drift covers the whole width. Example: width 5 gives
    /// ceil(2.5) = 3 columns.
    /// </summary>
    public static int Columns(float width) => Math.Max(2, (int)MathF.Ceiling(width / ColumnWidth));
    public int Count => _heights.Length;
    public float Width => Count * ColumnWidth;
    public bool IsEmpty => Top < 0.05f;

    // Where the ledge's corner is now. Column i covers the half-open span from here,
    // so every pixel belongs to exactly one.
    public Vector2 Base => Origin + Offset;

    public int? Index(float x)
    {
        // Floor rather than truncation, so a point just left of the corner gives -1 and maps to
        // null instead of column 0.
        var i = (int)MathF.Floor((x - Base.X) / ColumnWidth);
        return i >= 0 && i < Count ? i : null;
    }

    /// <summary>
    /// Points past either end map to the first or last column.
    /// </summary>
    public int ClampedIndex(float x) => Math.Min(Math.Max((int)MathF.Floor((x - Base.X) / ColumnWidth), 0), Count - 1);
    public float CenterX(int i) => Base.X + (i + 0.5f) * ColumnWidth;
    public float Floor(int i) => Base.Y + _bed[i];           // the bed's surface: where a run slides to
    public float Surface(int i) => Base.Y + _bed[i] + _heights[i];
    public float Height(int i) => _heights[i];

    // How far this column is from its capacity. 1 empty, 0 at capacity or above.
    public float Fill(int i) => MathF.Max(0f, 1f - _heights[i] / _capacity[i]);

    public void SetHeight(int i, float height) { _heights[i] = MathF.Max(0f, height); }

    // Spreads the deposit as a triangle whose radius grows with the root of the area,
    // at least two columns either side when wide. The landing column first rolls down
    // to where it would rest.
    // Returns the mass that spread off the end of the drift rather than landing in one.
    public float Deposit(float area, float x, bool wide)
    {
        if (area <= 0f) return 0f;
        // Off the drift the start column lies outside the range, so the near side of the triangle
        // can still land and the rest is spilled.
        var start = Index(x) is { } i ? RestingColumn(i) : (int)MathF.Floor((x - Base.X) / ColumnWidth);
        // Example: area 50 gives sqrt(25) = 5 columns either side, capped at WidestSpread.
        var radius = Math.Max(wide ? 2 : 1, Math.Min(WidestSpread, (int)MathF.Sqrt(area / ColumnWidth)));
        // The weights radius + 1 - |k| over -radius..radius sum to (radius + 1)^2, so the column
        // masses add up to exactly the area. Example: radius 1 gives 1, 2, 1 over 4.
        var span = (radius + 1) * (radius + 1);
        var spilled = 0f;

        for (var k = -radius; k <= radius; k++)
        {
            var mass = area * (radius + 1 - Math.Abs(k)) / span;
            var c = start + k;
            // Heights store area per pixel of width, so mass is divided by the column width.
            if (c >= 0 && c < Count) _heights[c] += mass / ColumnWidth;
            else spilled += mass;
        }
        return spilled;
    }

    // No snow hangs in the air: while a neighbour's surface lies more than a pixel
    // below this column's, the landing point rolls over to the lower one.
    int RestingColumn(int i)
    {
        var c = i;
        // WidestRoll bounds the walk even on a long slope.
        for (var step = 0; step < WidestRoll; step++)
        {
            var support = _bed[c] + _heights[c];
            // A missing neighbour counts as infinitely high, so the walk never leaves the drift.
            var left = c > 0 ? _bed[c - 1] + _heights[c - 1] : float.MaxValue;
            var right = c < Count - 1 ? _bed[c + 1] + _heights[c + 1] : float.MaxValue;
            // On a tie the left neighbour wins.
            if (left < support - 1f && left <= right) c--;
            else if (right < support - 1f) c++;
            else break;
        }
        return c;
    }

    // A column shows only while its centre is on the screen and the point just below
    // its bed is not inside one of the blocking rects.
    public void UpdateVisibility(float screenWidth, IReadOnlyList<Vector4> blockers)
    {
        for (var i = 0; i < Count; i++)
        {
            var center = CenterX(i);
            // One pixel past the bed, so a blocker whose edge lies exactly on the bed does not
            // hide the column.
            var bedY = Floor(i) + 1f;
            var visible = center >= 0f && center <= screenWidth;
            for (var k = 0; visible && k < blockers.Count; k++)
            {
                var b = blockers[k];
                // Half-open on both axes: X and Y are inside, Z and W are not.
                if (center >= b.X && center < b.Z && bedY >= b.Y && bedY < b.W) visible = false;
            }
            _visible[i] = visible;
        }
    }

    public void RefreshTop()
    {
        var top = Count > 0 ? _heights[0] : 0f;
        for (var i = 1; i < Count; i++) top = MathF.Max(top, _heights[i]);
        Top = top;

        // The visible surface: bed plus snow smoothed with a 1-4-6-4-1 kernel, clamped
        // at the ends, so the ridge is not a grid of single-pixel steps. The bare bed
        // follows it.
        for (var i = 0; i < Count; i++)
        {
            // Indices are clamped, so the end columns count themselves more than once.
            var far = _heights[Math.Max(i - 2, 0)] + _heights[Math.Min(i + 2, Count - 1)];
            var near = _heights[Math.Max(i - 1, 0)] + _heights[Math.Min(i + 1, Count - 1)];
            // Weights 1/16, 4/16 and 6/16 add up to one, so smoothing keeps the mean height.
            _shape[i] = _bed[i] + 0.0625f * far + 0.25f * near + 0.375f * _heights[i];
            // The second half of the buffer holds the bed; the buffer holds 2 * Count values.
            _shape[Count + i] = _bed[i];
        }
    }

    // One column either way, with the new edge arriving empty. Columns hold the ledge
    // span, so a multi-pixel shift is a batch of these.
    // Returns the mass and surface of the column the edge left.
    public (float Height, Vector2 At) Shift(int direction)
    {
        // Any direction not above zero shifts toward the start.
        var last = direction > 0 ? Count - 1 : 0;
        // Captured before the copy overwrites that column. Mass is height times width, as in
        // Deposit.
        var left = (_heights[last] * ColumnWidth, new Vector2(CenterX(last), Surface(last)));
        if (direction > 0)
        {
            // Array.Copy handles the overlap within the same array. The bed stays put because it
            // depends only on the column index.
            Array.Copy(_heights, 0, _heights, 1, Count - 1);
            _heights[0] = 0f;
        }
        else
        {
            Array.Copy(_heights, 1, _heights, 0, Count - 1);
            _heights[Count - 1] = 0f;
        }
        return left;
    }

    // Changes how many columns the drift holds, keeping the ones at the left end or
    // at the right end. The columns that went off the other end are returned as mass,
    // so the caller can put it back through Deposit. The bed is recomputed from the
    // new width, new columns open empty.
    public float Resize(float width, bool keepingLeft)
    {
        var n = Columns(width);
        if (n == Count) return 0f;

        var lost = 0f;
        var heights = new float[n];
        if (n < Count)
        {
            var removed = Count - n;
            // Example: 10 columns cut to 7 keeping the left end lose columns 7 to 9.
            var from = keepingLeft ? n : 0;
            for (var i = 0; i < removed; i++) lost += _heights[from + i];
            lost *= ColumnWidth;
            Array.Copy(_heights, keepingLeft ? 0 : removed, heights, 0, n);
        }
        else Array.Copy(_heights, 0, heights, keepingLeft ? 0 : n - Count, Count);

        // Must come before Reshape, which sizes the bed, capacity and shape from Count.
        _heights = heights;
        // Everything is visible again until the next UpdateVisibility.
        _visible = new bool[n]; Array.Fill(_visible, true);
        Reshape();
        return lost;
    }

    // Heights are relative to the bed, so the corners change under the snow.
    public void SetCornerRadius(float radius)
    {
        if (radius == CornerRadius) return;
        CornerRadius = radius;
        Reshape();
    }

    // The capacity is rebuilt from the new depth.
    public void SetDepth(float depth)
    {
        if (depth == _depth) return;
        _depth = depth;
        Reshape();
    }

    // Relaxes the pile in place and returns whether anything moved or spilled. The
    // transport is conservative: whatever one column sheds its neighbour takes. Each
    // step steeper than the repose limit sheds half its excess per sweep; sweeps
    // alternate their starting end and stop once nothing moves. An open end sheds its
    // excess into Spill. A final pass rounds off single steps against the slope of
    // their neighbours.
    public bool Relax(float repose)
    {
        if (Count <= 3 || Top <= 0f) return false;
        // Example: repose 0.5 allows a one-pixel step between neighbours.
        var limit = repose * ColumnWidth;
        var last = Count - 1;
        var moved = false;
        var lostStart = 0f;
        var lostEnd = 0f;
        // The alternation carries across calls, so neither end is always swept first.
        _forwardFirst = !_forwardFirst;

        var heights = _heights;
        var bed = _bed;
        for (var pass = 0; pass < RelaxPasses; pass++)
        {
            var any = false;
            // Parsed as (pass % 2 == 0) == _forwardFirst.
            var fromStart = pass % 2 == 0 == _forwardFirst;
            for (var n = 0; n < last; n++)
            {
                var i = fromStart ? n : last - 1 - n;
                var dip = bed[i] + heights[i] - (bed[i + 1] + heights[i + 1]);
                if (dip > limit)
                {
                    // Moving half the excess brings the step exactly to the limit. Example: dip 3
                    // and limit 1 shed 1, leaving a dip of 1. Only snow moves, never the bed.
                    var shed = MathF.Min((dip - limit) / 2f, heights[i]);
                    heights[i] -= shed;
                    heights[i + 1] += shed;
                    // Tiny moves do not count, so residual noise cannot use up every pass.
                    any |= shed > 0.001f;
                }
                else if (dip < -limit)
                {
                    var shed = MathF.Min((-dip - limit) / 2f, heights[i + 1]);
                    heights[i + 1] -= shed;
                    heights[i] += shed;
                    any |= shed > 0.001f;
                }
            }
            if (_opensAtEnds && heights[0] > limit)
            {
                var shed = (heights[0] - limit) / 2f;
                heights[0] -= shed;
                lostStart += shed;
            }
            if (_opensAtEnds && heights[last] > limit)
            {
                var shed = (heights[last] - limit) / 2f;
                heights[last] -= shed;
                lostEnd += shed;
            }
            moved |= any;
            if (!any) break;
        }

        // Moves part of each step that stands out from the slope around it, never more
        // than the column giving it holds.
        for (var i = 1; i < last - 1; i++)
        {
            var before = bed[i - 1] + heights[i - 1];
            var here = bed[i] + heights[i];
            var next = bed[i + 1] + heights[i + 1];
            var after = bed[i + 2] + heights[i + 2];
            // The step to the next column minus the mean of the two steps beside it. Example:
            // surfaces 4, 3, 1, 0 give 2 - (1 + 1) / 2 = 1, so 0.3 moves.
            var gradient = here - next - ((before - here) + (next - after)) / 2f;
            if (MathF.Abs(gradient) > 0.02f)
            {
                var move = gradient > 0f ? MathF.Min(gradient * Rounding, heights[i]) : MathF.Max(gradient * Rounding, -heights[i + 1]);
                heights[i] -= move;
                heights[i + 1] += move;
            }
        }

        // Added to what is already there, so Spill grows until the owner clears it.
        Spill = (Spill.Start + lostStart * ColumnWidth, Spill.End + lostEnd * ColumnWidth);
        return moved || lostStart > 0f || lostEnd > 0f;
    }

    // A constant rate, plus a part proportional to the height above the floor.
    public void Thaw(float dt, float floor, float rate, float settle)
    {
        if (Top <= 0f) return;
        for (var i = 0; i < Count; i++)
        {
            if (_heights[i] <= 0f) continue;
            // Capped at the column's height, so a column never goes negative. Example: rate 1,
            // floor 4, settle 2, height 10 and dt 0.1 remove 0.4. Top is left as it was until
            // RefreshTop.
            _heights[i] -= MathF.Min(_heights[i], (rate + MathF.Max(0f, _heights[i] - floor) / settle) * dt);
        }
    }

    // The smoothed surface of every column, then the bed of every column.
    public void Write(Span<float> buffer)
    {
        _shape.CopyTo(buffer);
    }

    // The bed and everything derived from it: the rounded corners, the bed depth, the
    // per-column capacity and the shape buffer. Capacity is the depth with a slow
    // two-wave wobble along the ledge. Heights are expected to have been sized already.
    void Reshape()
    {
        var width = Width;
        // Capped at half the width so the two corners never overlap.
        var radius = MathF.Min(CornerRadius, width / 2f);
        var n = Count;

        // Within the radius of either end the bed curves up from the flat level to
        // meet the side; the lowest point found sets the bed depth.
        _bed = new float[n];
        var floor = 0f;
        for (var i = 0; i < n; i++)
        {
            if (radius > 0f)
            {
                var x = (i + 0.5f) * ColumnWidth;
                // 1 at the very end, falling to 0 one radius in; beyond that the bed stays flat at
                // 0.
                var measure = 1f - MathF.Min(x, width - x) / radius;
                // Reaches -radius at the very end and 0 where the corner meets the flat part.
                if (measure > 0f) _bed[i] = -radius * (1f - MathF.Pow(MathF.Max(0f, 1f - MathF.Pow(measure, 2.5f)), 0.4f));
            }
            if (i == 0 || _bed[i] < floor) floor = _bed[i];
        }
        // Never more than the radius, and 0 when there are no corners.
        BedDepth = -floor;

        _capacity = new float[n];
        for (var i = 0; i < n; i++)
        {
            var x = i * ColumnWidth;
            // The factor ranges from 0.76 to 1.14 of the depth. The phases are fixed at
            // construction, so each index keeps its capacity across rebuilds.
            _capacity[i] = _depth * (0.95f + 0.12f * MathF.Sin(x * 0.0105f + _phases.Start) + 0.07f * MathF.Sin(x * 0.037f + _phases.End));
        }
        _shape = new float[2 * n];
        // After _shape is sized, because RefreshTop writes all 2 * n entries.
        RefreshTop();
    }
}
