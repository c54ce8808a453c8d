/*
 * Checks the send bubble's steps, the bounds a received delivery is held to, the timing of daily
 * visits and a whole snowman fight. SendModel is driven through its steps with SaveName and Send
 * replaced by lambdas that record what they get. A delivery is parsed from JSON with out-of-range
 * values and then written back and parsed again to check that the clamped values survive. The
 * fight's Story and Bout types are private, so they are built and stepped through reflection, one
 * variant at a time, without loading their window.
 */
using System.Collections;
using System.Reflection;
using System.Text.Json;
using MeldaFen;
using Xunit;

namespace MeldaFen.Tests;

/// Visitors and sending: the send bubble's steps, what a delivery carries, when visitors come, a snowmen fight.
public class VisitorsTests
{
    static readonly Friend Ann = new("1", "Ann", true);
    /// <summary>
    /// A tree in the outbox with id 7, whose Sent part is what a delivery carries.
    /// </summary>
    static readonly OutboxTree Pine = new(7, new SentTree(new TreeLook(), 5, [], 0), 100);

    [Fact]
    public void SendingWalksNameNoteWhoCargoAndShips()
    {
        using var folder = new TestFolder();
        string? saved = null;
        (Friend Friend, Cargo Cargo)? sent = null;
        // With askName true the bubble opens on the Name step; SaveName and Send record what they
        // are given.
        var model = new SendModel([Ann], null, askName: true)
        {
            SaveName = name => { saved = name; return Task.CompletedTask; },
            Send = (friend, cargo) => { sent = (friend, cargo); return Task.CompletedTask; },
            Trees = [Pine],
            Snowmen = [],
        };
        Assert.Equal(SendModel.Step.Name, model.Now);
        // The spaces around the name are trimmed before SaveName gets it.
        model.Name = "  Ann  ";
        model.SubmitName();
        Assert.Equal("Ann", saved);
        Assert.Equal(SendModel.Step.Note, model.Now);
        // The note is trimmed too: the cargo carries "Merry Christmas".
        model.Note = " Merry Christmas ";
        model.Next();
        Assert.Equal(SendModel.Step.Who, model.Now);
        model.Pick(Ann);
        Assert.Equal(SendModel.Step.Cargo, model.Now);
        model.Ship(Pine);
        Assert.Equal(SendModel.Step.Done, model.Now);
        Assert.Equal(Ann, sent?.Friend);
        // The snowman slot is null because a tree was shipped.
        Assert.Equal(new Cargo("Merry Christmas", Pine.Sent, null), sent?.Cargo);
    }

    [Fact]
    public void AFriendAndPresentAskedForShipStraightAfterTheNote()
    {
        using var folder = new TestFolder();
        Cargo? sent = null;
        // Ann is picked in advance and no name is asked, so the bubble opens on the Note step.
        var model = new SendModel([Ann], Ann, askName: false)
        {
            Send = (_, cargo) => { sent = cargo; return Task.CompletedTask; },
            Trees = [Pine],
            Snowmen = [],
            Asked = new SendModel.Picked(Tree: true, Pine.Id),
        };
        Assert.Equal(SendModel.Step.Note, model.Now);
        model.Next();
        Assert.Equal(SendModel.Step.Done, model.Now);
        Assert.Same(Pine.Sent, sent?.Tree);
    }

    [Fact]
    public void ADeliveryKeepsItsCargoWithinBounds()
    {
        var json = """
            {"id": 3, "from": "Bo", "cargo": {
              "note": "  ",
              "tree": {"look": {"level": 99, "topper": "star", "trims": ["lights", "nonsense", "baubles", "lights"]}, "seed": 9, "depths": [300, -4, 7], "cap": 999},
              "snowman": {"radii": [1, 40, 900, "big"], "seeds": [2, 3], "look": {"hat": "topHat", "face": "happy", "outfit": "stripedScarf"}}}}
            """;
        // Each value is out of bounds or unknown, and Parse clamps or drops it instead of failing.
        var delivery = Delivery.Parse(JsonDocument.Parse(json).RootElement)!;
        var cargo = delivery.Cargo;
        // A note of spaces only comes out as null.
        Assert.Null(cargo.Note);
        // A level of 99 is lowered to the last index of TreeLook.Heights.
        Assert.Equal(TreeLook.Heights.Length - 1, cargo.Tree!.Look.Level);
        // The unknown trim and the second lights are dropped, and the two left come out as Baubles
        // then Lights, not in the order given.
        Assert.Equal([TreeTrim.Baubles, TreeTrim.Lights], cargo.Tree.Look.Trims);
        // Each depth is held to 0 to 255: 300 becomes 255, -4 becomes 0, and 7 stays.
        Assert.Equal([255, 0, 7], cargo.Tree.Depths);
        Assert.Equal(255, cargo.Tree.Cap);
        // Radius 1 is raised to 3, 900 is lowered to 300, 40 stays, and the entry that is not a
        // number is dropped.
        Assert.Equal([3.0, 40, 300], cargo.Snowman!.Radii);
        // Arms are absent from the JSON and come out as Sticks; an empty look gives Classic, as
        // the next line checks.
        Assert.Equal(new SnowmanLook(SnowmanHat.TopHat, SnowmanFace.Happy, SnowmanArms.Sticks, SnowmanOutfit.StripedScarf), cargo.Snowman.Look);
        Assert.Equal(SnowmanLook.Classic, SnowmanLook.FromJson(JsonDocument.Parse("{}").RootElement));

        // A round trip through ToJson and Parse keeps the sender, id and every clamped value.
        var again = Delivery.Parse(JsonDocument.Parse(delivery.ToJson().ToJsonString()).RootElement)!;
        Assert.Equal(("Bo", 3), (again.From, again.Id));
        Assert.Equal(cargo.Tree.Look.Trims, again.Cargo.Tree!.Look.Trims);
        Assert.Equal(cargo.Tree.Depths, again.Cargo.Tree.Depths);
        Assert.Equal(cargo.Snowman.Radii, again.Cargo.Snowman!.Radii);
        Assert.Equal(cargo.Snowman.Seeds, again.Cargo.Snowman.Seeds);
        Assert.Equal(cargo.Snowman.Look, again.Cargo.Snowman.Look);
    }

    [Fact]
    public void AVisitorComesWithinItsWaitAndNotWhileAway()
    {
        using var folder = new TestFolder();
        // Visits are kept under the Prefs key testVisit, with a wait of 3 to 4 hours given in
        // seconds.
        var visits = new DailyVisits("testVisit", Visitor.Train, 3 * 3600, 4 * 3600);
        visits.Start(0);
        Assert.InRange(visits.NextAt, 3 * 3600, 4 * 3600);

        // None came today: the day's first comes sooner.
        visits.Tick(0);
        // When none has come today, Tick brings the next visit forward to 25 to 45 minutes.
        Assert.InRange(visits.NextAt, 25 * 60, 45 * 60);
        Assert.False(visits.Due(visits.NextAt - 1));
        Assert.True(visits.Due(visits.NextAt));
        // Away is shared static state, so it is restored in finally even if the assertion fails.
        VisitorInfo.Away = new HashSet<Visitor> { Visitor.Train };
        try
        {
            Assert.False(visits.Due(visits.NextAt));
        }
        finally
        {
            VisitorInfo.Away = new HashSet<Visitor>();
        }

        // Once a visit is recorded, the next day's schedule goes back to the full 3 to 4 hour
        // wait.
        visits.NoteCame();
        visits.Start(0);
        visits.Tick(0);
        Assert.InRange(visits.NextAt, 3 * 3600, 4 * 3600);
    }

    // The fight's parts are private to it, and its panel is a window: the bout is driven on its own.
    const BindingFlags Every = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Reads a field if there is one, otherwise a property of that name, public or not.
    /// </summary>
    static object? Get(object of, string name) =>
        of.GetType().GetField(name, Every) is { } field ? field.GetValue(of) : of.GetType().GetProperty(name, Every)!.GetValue(of);

    [Fact]
    public void EveryBoutWalksItsMenToTheirMarksAndEnds()
    {
        // By full name: listing the nested types would load the panel, a window.
        Type Nested(string name) => typeof(SnowmanFight).Assembly.GetType("MeldaFen.SnowmanFight+" + name, true)!;
        foreach (var variant in Enum.GetValues<SnowmanFight.Variant>())
        {
            // The first act is the men's arrival; the To of the third entry in each of the first
            // two lists is where that man should stop.
            var story = Activator.CreateInstance(Nested("Story"), variant, 0.0, 900.0, 1.0, null)!;
            var arrival = (Array)((IList)Get(story, "Acts")!)[0]!;
            var marks = Enumerable.Range(0, 2).Select(i => (double)Get(((Array)arrival.GetValue(i)!).GetValue(2)!, "To")!).ToArray();
            // The bout plays on a 1000 by 600 frame with the story built above.
            var bout = Activator.CreateInstance(Nested("Bout"), new Frame(0, 0, 1000, 600), 0.0, 1.0, false, story)!;
            var advance = bout.GetType().GetMethod("Advance")!;
            var men = (Array)Get(bout, "Men")!;
            var arrived = false;
            // At most one simulated minute of 60 frames a second; the loop stops as soon as the
            // bout reports Finished.
            for (var frame = 0; frame < 60 * 60 && !(bool)Get(bout, "Finished")!; frame++)
            {
                advance.Invoke(bout, [1 / 60.0]);
                // The first frame in which _act is 1 is where both men must stand exactly on their
                // marks.
                if (!arrived && (int)Get(bout, "_act")! == 1)
                {
                    arrived = true;
                    Assert.Equal(marks, men.Cast<object>().Select(man => (double)Get(man, "X")!));
                }
            }
            Assert.True(arrived, variant.ToString());
            Assert.True((bool)Get(bout, "Finished")!, variant.ToString());
            // By the end, at least one man has a PileAt value.
            Assert.Contains(men.Cast<object>(), man => Get(man, "PileAt") is double);
        }
    }
}
