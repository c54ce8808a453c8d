/*
 * Describes a decorated tree and derives its geometry. TreeLook holds the chosen size level,
 * topper and trims. TreeShape turns a level into a trunk, a stack of overlapping tapering tiers, a
 * canvas size and a hit test. TreeRandom is a small seeded generator that gives repeatable values.
 */
using System.Windows;
using static MeldaFen.Localized;

namespace MeldaFen;

internal sealed record TreeLook
{
    /// <summary>
    /// Six labels, one per row of TreeShape.Levels, indexed by Level.
    /// </summary>
    public static string[] Heights => new[] { L.Tree.Bonsai, L.Tree.Shrub, L.Tree.Tree, L.Tree.BigTree, L.Tree.TooBig, L.Tree.CallSomeone };

    public int Level { get; init; } = 2;
    public TreeTopper? Topper { get; init; } = TreeTopper.Star;
    public TreeTrim[] Trims { get; init; } = { TreeTrim.Baubles, TreeTrim.Lights };

    public bool Has(TreeTrim trim) => Array.IndexOf(Trims, trim) >= 0;

    /// <summary>
    /// Rebuilds the list in enum declaration order and flips only the given trim, so duplicates in
    /// Trims collapse to a single entry.
    /// </summary>
    public TreeLook Toggled(TreeTrim trim)
    {
        var trims = new List<TreeTrim>();
        foreach (TreeTrim item in Enum.GetValues<TreeTrim>())
            if (item == trim ? !Has(item) : Has(item)) trims.Add(item);
        return this with { Trims = trims.ToArray() };
    }
}

// Датный генератор: ёлка должна выглядеть одинаково из дня в день целый сезон,
// а не плясать при каждой перерисовке. Никакого Random.Shared.
internal struct TreeRandom
{
    private ulong _state;
    /// <summary>
    /// OR-ing in 1 keeps the state odd, so even a zero seed starts from a nonzero state.
    /// </summary>
    public TreeRandom(ulong seed) { _state = seed | 1; }

    public double Next()
    {
        _state = _state * 6364136223846793005 + 1442695040888963407;
        // The top 53 bits of the state divided by 2^53 give a double in [0, 1).
        return (_state >> 11) / (double)(1UL << 53);
    }

    public double Range(double low, double high) => low + Next() * (high - low);
}

internal sealed class TreeShape
{
    private static readonly (double Height, double HalfWidth, int Tiers)[] Levels =
    {
        (96, 42, 2),       // Бонсай
        (150, 64, 3),      // Куст
        (230, 94, 4),      // Ёлка
        (320, 124, 5),     // Большая
        (430, 152, 6),     // Очень большая
        (560, 180, 8),     // Такую выращивают сами
    };

    public int Level { get; }
    public double Height { get; }
    public double Half { get; }
    public double TrunkTop { get; }
    public double TrunkHalf { get; }

    public IReadOnlyList<Tier> Tiers { get; }

    public TreeShape(int level)
    {
        Level = Math.Min(Math.Max(level, 0), Levels.Length - 1);
        (double height, double half, int tiers) = Levels[Level];
        Height = height;
        Half = half;
        TrunkTop = height * 0.08 + 4;
        TrunkHalf = Math.Max(5, half * 0.13);
        // Each tier is one step tall and starts 0.56 step above the tier below, so the top tier's
        // apex lands exactly on Height. For level 2, TrunkTop is 22.4 and step is 207.6 / 2.68 ≈
        // 77.46. The tiers start at 22.4, 65.8, 109.2 and 152.5, and the last one ends at 230.
        double step = (height - TrunkTop) / (1 + (tiers - 1) * 0.56);
        var built = new Tier[tiers];
        for (int index = 0; index < tiers; index++)
        {
            double low = (double)index / Math.Max(tiers - 1, 1);
            double fromBottom = TrunkTop + index * 0.56 * step;
            // Width shrinks linearly with the tier index, from the full half-width at the bottom
            // tier to 38% of it at the top tier.
            built[index] = new Tier(fromBottom, fromBottom + step, half * (1 - low * 0.62));
        }
        Tiers = built;
    }

    public double Unit => 8.5 + Level * 1.6;
    public double TopperSize => 15 + Level * 5;

    public (Size Size, Point Origin) Canvas
    {
        get
        {
            double wide = Half + Height * 0.16 + 26;
            double tall = TopperSize * 2.4 + 18;
            double ground = 8;
            // For level 2 this gives a 313.6 by 316 canvas with its origin at (156.8, 8).
            return (new Size(wide * 2, ground + Height + tall), new Point(wide, ground));
        }
    }

    // Попал ли экранный мончик в ёлку (y — у дома, вверх положительное).
    public bool Contains(double x, double y, TreeTopper? topper)
    {
        // Every test allows a 12-unit margin. In the trunk band the hit area is the trunk, widened
        // to the full half-width within two Units of the trunk top. Points in this band return
        // here and never reach the tier checks.
        if (y >= -12 && y <= TrunkTop)
            return Math.Abs(x) <= TrunkHalf + 12 || (Math.Abs(x) <= Half && y >= TrunkTop - Unit * 2);
        foreach (Tier tier in Tiers)
            if (y >= tier.Hem - 12 && y <= tier.Apex + 12 && Math.Abs(x) <= tier.HalfWidth(y) + 12)
                return true;
        return topper != null && Math.Abs(x) <= TopperSize * 1.4 + 12 && y > Height - 12 && y <= Height + TopperSize * 2 + 12;
    }

    // Один ярус елки: шатер от лапника у ствола до верхушки.
    internal readonly record struct Tier(double Hem, double Apex, double Half)
    {
        public double Height => Apex - Hem;
        /// <summary>
        /// The half-width tapers linearly from Half at the hem to zero at the apex and is clamped
        /// to that range outside the tier.
        /// </summary>
        public double HalfWidth(double y) => Half * Math.Max(0, Math.Min(1, (Apex - y) / Height));
    }
}
