namespace MeldaFen.Tests;

public sealed class CoreTests
{
    [Fact]
    public void PrefsKeepEachKindOfValueAcrossAReloadAndNullRemovesTheKey()
    {
        // The Set calls below all go to this folder's store, and the Open further down reads them
        // back from it.
        using var folder = new TestFolder();
        var when = new DateTime(2026, 12, 24, 18, 30, 0, DateTimeKind.Local);
        Prefs.Set("on", true);
        Prefs.Set("name", "Melda");
        Prefs.Set("count", 7);
        Prefs.Set("share", 2.5);
        Prefs.Set("away", new[] { "santa", "yeti" });
        Prefs.Set("when", when);
        Prefs.Set("sums", new Dictionary<string, string> { ["a.jpg"] = "00ff" });
        Prefs.Set("gone", "soon");
        // Setting null after a value is how a key is removed; the null check further down reads
        // the same key.
        Prefs.Set("gone", null);

        // Reopening the folder means each read below sees the stored form of a value, not what Set
        // was last handed.
        Prefs.Open(folder.Path);

        Assert.True(Prefs.Bool("on"));
        // A key that was never set reads as false, not as an error.
        Assert.False(Prefs.Bool("missing"));
        Assert.Equal("Melda", Prefs.String("name"));
        Assert.Equal(7, Prefs.Number("count"));
        Assert.Equal(2.5, Prefs.Get<double>("share"));
        Assert.Equal(["santa", "yeti"], Prefs.Get<string[]>("away"));
        var kept = Prefs.Get<DateTime>("when");
        // A Local time comes back with Kind Utc, so it only equals the original after ToLocalTime.
        Assert.Equal(DateTimeKind.Utc, kept.Kind);
        Assert.Equal(when, kept.ToLocalTime());
        Assert.Equal("00ff", Prefs.Get<Dictionary<string, string>>("sums")?["a.jpg"]);
        Assert.Null(Prefs.String("gone"));
        // Reading a string value as bool? gives null rather than throwing.
        Assert.Null(Prefs.Get<bool?>("name"));
    }

    [Fact]
    public void LookNamesMatchTheTextAndTheFreeItems()
    {
        // For every value of an enum: its raw name parses back to the same value, names a Wardrobe
        // item ending in ":" plus that name, and, when dressUp is set, has English dress-up text.
        void RoundTrips<T>(Func<T, string> item, bool dressUp = true) where T : struct, Enum
        {
            foreach (T value in Enum.GetValues<T>())
            {
                Assert.Equal(value, SnowmanLook.Parse<T>(SnowmanLook.Raw(value)));
                if (dressUp) Assert.Contains(SnowmanLook.Raw(value), DressUpText.English.Names.Keys);
                Assert.Contains(item(value), Wardrobe.Everything);
                Assert.EndsWith(":" + SnowmanLook.Raw(value), item(value));
            }
        }
        RoundTrips<SnowmanHat>(SnowmanLook.Item);
        RoundTrips<SnowmanFace>(SnowmanLook.Item);
        RoundTrips<SnowmanArms>(SnowmanLook.Item);
        RoundTrips<SnowmanOutfit>(SnowmanLook.Item);
        // Toppers and trims have no dress-up text, so only the item checks apply to them.
        RoundTrips<TreeTopper>(Wardrobe.Item, dressUp: false);
        RoundTrips<TreeTrim>(Wardrobe.Item, dressUp: false);
        foreach (var decoration in Enum.GetValues<Decoration>())
            Assert.Contains(SnowmanLook.Raw(decoration), DecorText.English.Names.Keys);
        // The first set is the superset here: every free item must also be a known item.
        Assert.Subset(Wardrobe.Everything.ToHashSet(), Wardrobe.Free);
        // An unknown name parses to null rather than throwing.
        Assert.Null(SnowmanLook.Parse<SnowmanHat>("bowler"));
    }

    [Fact]
    public void StandingSnowmenAndTreesAreKeptAcrossAReload()
    {
        using var folder = new TestFolder();
        var stack = new SavedStack(SavedPlace.Window, 42, "notepad", 300, 500, 0, 0, 12, [30, 22], [7, 8], [0.1, 0.2],
            new SnowmanLook(null, SnowmanFace.Happy, SnowmanArms.Mittens, SnowmanOutfit.Scarf));
        var tree = new SavedTree(SavedPlace.Ground, 0, "", 0, 0, 0, 0, 400,
            new TreeLook { Level = 3, Topper = TreeTopper.Bell, Trims = [TreeTrim.Tinsel] }, 99, [1, 2, 3], 4);
        new SnowmanMemory().Save([stack]);
        new TreeMemory().Save([tree]);

        Prefs.Open(folder.Path);

        var stood = Assert.Single(new SnowmanMemory().Load());
        Assert.Equal(stack.Look, stood.Look);
        Assert.Equal(stack.Radii, stood.Radii);
        Assert.Equal((stack.Place, stack.Id, stack.Owner, stack.Across), (stood.Place, stood.Id, stood.Owner, stood.Across));
        var grown = Assert.Single(new TreeMemory().Load());
        Assert.Equal((tree.Look.Level, tree.Look.Topper, tree.Seed, tree.Cap), (grown.Look.Level, grown.Look.Topper, grown.Seed, grown.Cap));
        Assert.Equal(tree.Look.Trims, grown.Look.Trims);

        // After Forget, a Load finds no stacks at all.
        new SnowmanMemory().Forget();
        Assert.Empty(new SnowmanMemory().Load());
    }
}
