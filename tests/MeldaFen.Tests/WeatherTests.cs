/*
 * Checks the weather simulations directly on their CPU-side fields. Each test builds a field,
 * drives it through repeated Step calls, and calls Update where ledges change. It then reads drift
 * heights or the sprite and stroke arrays the field writes out. The last two tests check the
 * season lookup and the parsing of wind settings.
 */
using System.Numerics;

namespace MeldaFen.Tests;

/// The rules the weather effects rest on, through the fields themselves (no GPU).
public sealed class WeatherTests
{
    /// <summary>
    /// Builds a ledge whose frame starts at top - 20 and is 20 tall, so the band ends at `top`; any
    /// blockers pass straight through.
    /// </summary>
    static SnowSurface Ledge(long id, double left, double top, double width, params Vector4[] blockers) =>
        new(id, new Frame(left, top - 20, width, 20), blockers, 0);

    /// <summary>
    /// Takes fixed dt steps until `seconds` is reached; for example, 40 s at 0.05 is about 800
    /// steps.
    /// </summary>
    static void Run(Action<float> step, float seconds, float dt = 0.05f)
    {
        for (var t = 0f; t < seconds; t += dt) step(dt);
    }

    /// <summary>
    /// Total snow on a drift, as the sum of every column's height.
    /// </summary>
    static float Mass(SnowDrift drift) => Enumerable.Range(0, drift.Count).Sum(drift.Height);

    [Fact]
    public void SnowLandsOnTheHighestVisibleLedgeOnly()
    {
        var field = new SnowField(400, 800, false);
        // Three ledges one over another: the top one hidden by a window standing in front of it,
        // the middle one across the whole field, so no wind blows flakes in under it.
        field.Update([
            Ledge(1, 100, 600, 200, new Vector4(90, 590, 310, 700)),
            Ledge(2, 0, 400, 400),
            Ledge(3, 150, 350, 100)], 0.05f, false);

        // Forty simulated seconds of snowfall with no cursor.
        Run(dt => field.Step(dt, null), 40);

        // Ledges are looked up by id. Ledge 1 sits behind a blocker covering x 90 to 310 and y 590
        // to 700, so no snow may settle there. Ledge 3 lies within ledge 2's span on the other
        // side, so it stays bare too.
        Assert.Equal(0, Mass(field.Ledges[1]));
        Assert.True(Mass(field.Ledges[2]) > 1);
        Assert.Equal(0, Mass(field.Ledges[3]));
    }

    [Fact]
    public void RelaxingADriftMovesSnowWithoutLosingAny()
    {
        var drift = new SnowDrift(Vector2.Zero, 100, 14, false, 0);
        // Two neighbouring columns with heights 30 and 12, a step of 18; RefreshTop runs after
        // these direct writes and before Relax.
        drift.SetHeight(25, 30);
        drift.SetHeight(26, 12);
        drift.RefreshTop();

        // Relax reports true when it moved snow. The sum stays 42 to three decimal places.
        Assert.True(drift.Relax(SnowDrift.Repose));
        Assert.True(drift.Height(25) < 30);
        Assert.Equal(42, Mass(drift), 3);
    }

    [Fact]
    public void SnowSlidesOffALedgeDraggedSideways()
    {
        var field = new SnowField(1600, 800, false);
        SnowSurface At(double x) => new(1, new Frame(x, 380, 200, 20), [], 0);
        field.Update([At(100)], 0.05f, false);
        var drift = field.Ledges[1];
        // Fills every column to 8, then runs one second at 60 fps with the ledge still, so the
        // starting mass is measured once the snow has settled.
        for (var i = 0; i < drift.Count; i++) drift.SetHeight(i, 8);
        const float dt = 1 / 60f;
        Run(_ => { field.Update([At(100)], dt, false); field.Step(dt, null); }, 1, dt);
        var before = Mass(drift);

        // Pulled to the right at 10,000 px/s², four times gravity: 450 px in 0.3 s.
        var t = 0f;
        // x = 100 + 5000t² gives an acceleration of 10,000; at t = 0.3 the offset is 5000 × 0.09 =
        // 450.
        Run(_ => { t += dt; field.Update([At(100 + 5000 * t * t)], dt, false); field.Step(dt, null); }, 0.3f, dt);

        Assert.True(Mass(drift) < before - 50);
    }

    [Fact]
    public void RainWritesAsManyStrokesAsItCounts()
    {
        var field = new RainField(400, 300, false);
        var bolts = 0;
        // Drops, splashes and, before long, a lightning bolt's segments.
        for (var t = 0f; t < 300 && bolts == 0; t += 0.05f)
        {
            field.Step(0.05f, null);
            // One slot more than StrokeCount. Every counted stroke must have width above 0, and
            // the extra slot must keep width 0. This shows WriteStrokes fills exactly StrokeCount
            // entries.
            var strokes = new RainStroke[field.StrokeCount + 1];
            field.WriteStrokes(strokes);
            Assert.All(strokes[..^1], s => Assert.True(s.Width > 0));
            Assert.Equal(0, strokes[^1].Width);
            bolts += strokes.Count(s => s.Glow == 2);
        }
        Assert.True(bolts > 0);
    }

    static Vector2[] Flies(FireflyField field)
    {
        var sprites = new FireflySprite[field.Count];
        field.Write(sprites);
        return [.. sprites.Select(s => s.Position)];
    }

    [Fact]
    public void FirefliesGatherRoundAStillCursorAndScatterFromAFastOne()
    {
        var field = new FireflyField(800, 600, false);
        var cursor = new Vector2(400, 300);
        // Indices of the fireflies that start within 300 px of the cursor.
        var near = Flies(field).Select((p, i) => (p, i)).Where(f => Vector2.Distance(f.p, cursor) < 300).Select(f => f.i).ToList();
        Assert.NotEmpty(near);

        // Six hundred steps with the cursor still; each of those fireflies must end within 120 px.
        Run(dt => field.Step(dt, cursor), 12, 0.02f);
        var gathered = near.Select(i => Vector2.Distance(Flies(field)[i], cursor)).ToList();
        Assert.All(gathered, d => Assert.True(d < 120, $"{d}"));

        // Swept back and forth through them, far faster than the scatter speed.
        var swing = 0;
        // The offset alternates between +10 and -10 each 0.02 s step, a 20 px jump or 1000 px/s.
        // The flies' average distance must more than double.
        Run(dt => field.Step(dt, cursor + new Vector2(++swing % 2 * 20 - 10, 0)), 0.4f, 0.02f);
        Assert.True(near.Average(i => Vector2.Distance(Flies(field)[i], cursor)) > 2 * gathered.Average());
    }

    [Fact]
    public void StarsRestingOnALedgeFallWhenItGoes()
    {
        var field = new StarfallField(1000, 1000, false);
        // Stars, not the bursts' flashes, lying still on the ledge's top at y 200.
        HashSet<Vector2> Lying()
        {
            var sprites = new StarSprite[field.SpriteCount];
            field.WriteSprites(sprites);
            // Small sprites lying just below y 204, strictly above the ledge's top at 200.
            return [.. sprites.Where(s => s.Size < 10 && s.Position.Y is > 200 and < 204).Select(s => s.Position)];
        }
        // Positions present both before and after one step, meaning sprites that did not move.
        HashSet<Vector2> Still()
        {
            var before = Lying();
            field.Step(0.05f, null);
            before.IntersectWith(Lying());
            return before;
        }
        field.Update([Ledge(1, 0, 200, 1000)]);
        Run(dt => field.Step(dt, null), 10);
        Assert.NotEmpty(Still());

        field.Update([]);
        Run(dt => field.Step(dt, null), 0.2f);
        Assert.Empty(Still());
    }

    [Fact]
    public void SeasonWeatherPicksTheSeasonForTheMonthAndHemisphere()
    {
        Assert.Equal(ScreenWeather.Snow, SeasonWeather.For(1, false));
        Assert.Equal(ScreenWeather.Fireflies, SeasonWeather.For(7, false));
        Assert.Equal(ScreenWeather.Fireflies, SeasonWeather.For(1, true));
        Assert.Equal(ScreenWeather.Snow, SeasonWeather.For(7, true));
        Assert.Equal(ScreenWeather.Leaves, SeasonWeather.For(4, true));

        Func<double?> unasked = () => throw new InvalidOperationException("only split zones ask");
        Assert.True(SeasonWeather.South("AUS Eastern Standard Time", unasked));
        Assert.False(SeasonWeather.South("W. Europe Standard Time", unasked));
        Assert.True(SeasonWeather.South("SE Asia Standard Time", () => -6.2));
        Assert.False(SeasonWeather.South("SE Asia Standard Time", () => 13.7));
        Assert.False(SeasonWeather.South("SE Asia Standard Time", () => null));
    }

    [Fact]
    public void WindSettingsRoundTripThroughTheirStoredStrings()
    {
        foreach (var wind in WindInfo.All)
            Assert.Equal(wind, WindInfo.Parse(wind.RawValue()));
        Assert.Equal(Wind.None, WindInfo.Parse("gale"));
    }
}
