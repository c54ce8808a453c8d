using System.IO;

namespace MeldaFen;

/// <summary>Where the app's files are: what ships beside the program, and what it writes for this user.</summary>
public static class AppFolder
{
    /// <summary>A file shipped beside the program, such as AppIcon.ico or Wallpapers/preview-snow.jpg.</summary>
    public static string Asset(params string[] parts) => Path.Combine([AppContext.BaseDirectory, .. parts]);

    /// <summary>The folder this user's downloads and lists are written to.</summary>
    public static string Data => Prefs.DataFolder;
}
