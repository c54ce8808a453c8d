using System.Diagnostics;
using System.Text.Json;

namespace MeldaFen;

// The snowmen left standing around the desktop, kept between runs: the twin of TreeMemory.
//
// A snowman is rebuilt from its balls (their sizes, seeds and turns) and its look, on the ledge it stood on.
internal sealed class SnowmanMemory
{
    private const string Key = "standingSnowmen";

    private string? _written;

    public List<SavedStack> Load() => Prefs.Get<List<SavedStack>>(Key) ?? [];

    // Only writes when the list changed, the same as every other preference here.
    public void Save(List<SavedStack> stacks)
    {
        string json = JsonSerializer.Serialize(stacks);
        if (json == _written) { return; }
        _written = json;

        Prefs.Set(Key, stacks);
    }

    public void Forget()
    {
        _written = null;
        Prefs.Set(Key, (List<SavedStack>?)null);
    }

    // The program each window belongs to, by a name that stays the same from run to run, so a snowman saved on a
    // window finds the same program's window again. Windows whose program can't be told are left out.
    public static Dictionary<long, string> Owners(IEnumerable<long> windowIds)
    {
        var owners = new Dictionary<long, string>();
        foreach (long id in windowIds.Distinct())
        {
            SnowNative.GetWindowThreadProcessId((nint)id, out uint process);
            if (process == 0) continue;
            try
            {
                using var owner = Process.GetProcessById((int)process);
                owners[id] = owner.ProcessName;
            }
            catch (ArgumentException) { }
            catch (InvalidOperationException) { }
        }
        return owners;
    }
}

// One standing snowman, and what is needed to rebuild it: the patch it is on, its window there, the program
// that owns the window, where it stood, and its balls and look.
internal sealed record SavedStack(SavedPlace Place, long Id, string Owner, double Middle, double Top,
    double ScreenX, double ScreenY, double Across, double[] Radii, ulong[]? Seeds, double[]? Angles, SnowmanLook? Look);
