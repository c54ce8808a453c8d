using MeldaFen;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MeldaFen.Tests;

/// A fresh data folder for Prefs, the same one the app uses, for each test that keeps anything.
public sealed class TestFolder : IDisposable
{
    public string Path { get; } = Directory.CreateTempSubdirectory("meldafen-").FullName;

    /// <summary>
    /// Prefs is opened on this folder for the test's life. Tests run one at a time (assembly
    /// attribute above) because Prefs is shared.
    /// </summary>
    public TestFolder() => Prefs.Open(Path);

    /// <summary>
    /// Deletes recursively, so whatever the test saved goes with the folder.
    /// </summary>
    public void Dispose() => Directory.Delete(Path, true);
}
