namespace MeldaFen;

using System.Windows;
using System.Windows.Controls;
using static System.Windows.VerticalAlignment;

/// <summary>
/// The settings page's check-for-updates button. Asking replaces it with the result line for a few seconds, a check
/// mark when the app is up to date, then the button comes back.
/// </summary>
internal sealed class UpdateButton : ContentControl {

    private const string StoreUpdates = "ms-windows-store://downloadsandupdates";
    /// <summary>
    /// True while the result line stands in place of the button.
    /// </summary>
    private bool _asked;

    public UpdateButton() {
        Paint();

        // The line changes while the page is open, so the button repaints with it.
        Ui.Watch(
            this,
            () => Updates.Changed += Paint,
            () => Updates.Changed -= Paint
        );
    }

    /// <summary>The check button, or the result line after asking.</summary>
    private void Paint() {
        if (!_asked) {
            Content = Ui.Button(Localized.L.Settings.CheckForUpdates, "GhostButton", Ask);
            return;
        }

        // A plain line where the button was; the latest version reads as a check mark.
        var result = Ui.Label(
            Updates.Line == Localized.L.Updates.Latest ? $"✓  {Localized.L.Settings.UpToDate}" : Updates.Line,
            size: 12, weight: FontWeights.Medium, ink: "SecondaryBrush"
        );
        result.VerticalAlignment = Center;
        result.TextTrimming = TextTrimming.CharacterEllipsis;
        result.MaxWidth = 300;
        Content = result;
    }

    private async void Ask() {
        // A store install updates through the store, so the button opens its updates page.
        if (LaunchAtLogin.Packaged) {
            Web.Open(StoreUpdates);
            return;
        }

        // Set before checking so the line shows during the check; the button is gone meanwhile, so
        // no second check can start.
        _asked = true;
        Paint();
        await Updates.Check(manual: true);
        Paint();

        // The result stays for a few seconds, then the button comes back.
        await Task.Delay(4000);
        _asked = false;
        Paint();
    }
}
