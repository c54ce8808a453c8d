namespace MeldaFen;

using System.Windows;
using System.Windows.Controls;
using static System.Windows.VerticalAlignment;
using static System.Windows.Controls.Orientation;

/// <summary>
/// Two joined options side by side. Picking one reports which was picked and then runs the follow-up.
/// </summary>
internal sealed class TwoWays : Grid {

    private readonly ChoicePill _light;
    private readonly ChoicePill _heavy;

    public TwoWays(string first, string other, Action<bool> pick, Action picked) {
        Height = 30;

        // The first option reports false and the second true; the flag is set before the follow-up
        // runs.
        _light = new(first, 11, 22, 10, "", "Ink75Brush", picked: () => {
            pick(false);
            picked();
        });
        _heavy = new(other, 11, 22, 10, "", "Ink75Brush", picked: () => {
            pick(true);
            picked();
        });
        _heavy.Margin = new(2, 0, 0, 0);

        var row = new StackPanel { Orientation = Horizontal, Children = { _light, _heavy } };
        var rail = new Border {
            Padding = new(2), CornerRadius = new(13),
            HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = Top,
            Child = row,
        };
        rail.SetResourceReference(BackgroundProperty, "Ink07");
        Children.Add(rail);
    }

    /// <summary>Marks the second option when heavy, otherwise the first.</summary>
    public void Show(bool heavy) {
        // Only marks an option; pick and the follow-up are not called.
        _light.On = !heavy;
        _heavy.On = heavy;
    }
}
