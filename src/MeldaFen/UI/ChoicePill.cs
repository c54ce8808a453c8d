using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>One of a few options side by side: its words, an icon before them if it has one, on a
/// pill that fills in while it is the one chosen. Clicking it reports the pick; the owner says
/// which one is on.</summary>
internal sealed class ChoicePill : Border
{
    readonly TextBlock _label;
    readonly TextBlock? _icon;
    readonly string _ink;
    bool _on;

    public ChoicePill(string text, double size, double height, double pad, string icon, string ink, Action picked)
    {
        _ink = ink;
        Height = height;
        Padding = new Thickness(pad, 0, pad, 0);
        CornerRadius = new CornerRadius(height / 2);
        var row = new StackPanel { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center };
        if (icon.Length > 0)
        {
            _icon = Ui.Symbol(icon[0], size, null, ink);
            _icon.Margin = new Thickness(0, 0, 5, 0);
            row.Children.Add(_icon);
        }
        _label = Ui.Label(text, size, FontWeights.SemiBold, ink);
        _label.VerticalAlignment = VerticalAlignment.Center;
        row.Children.Add(_label);
        Child = row;
        AutomationProperties.SetName(this, text);
        MouseEnter += (_, _) => { if (!_on) SetResourceReference(BackgroundProperty, "Ink06"); };
        MouseLeave += (_, _) => Paint();
        Paint();
        CardParts.Clickable(this, picked);
    }

    public bool On
    {
        get => _on;
        set { _on = value; Paint(); }
    }

    void Paint()
    {
        if (_on) SetResourceReference(BackgroundProperty, "Ink16");
        else Background = Brushes.Transparent;
        _label.SetResourceReference(TextBlock.ForegroundProperty, _on ? "InkBrush" : _ink);
        _icon?.SetResourceReference(TextBlock.ForegroundProperty, _on ? "InkBrush" : _ink);
    }
}

/// <summary>A rail of choice pills, one per value, the current one filled in. Showing the values
/// again redraws it; picking one reports its value.</summary>
internal sealed class Chips<T> : Border
{
    readonly Func<T, string> _title;
    readonly Action<T> _picked;
    readonly WrapPanel _row = new();

    public Chips(Func<T, string> title, Action<T> picked)
    {
        _title = title;
        _picked = picked;
        Padding = new Thickness(2);
        CornerRadius = new CornerRadius(15);
        HorizontalAlignment = HorizontalAlignment.Left;
        SetResourceReference(BackgroundProperty, "Ink07");
        Child = _row;
    }

    /// <summary>The room between two pills.</summary>
    public double Spacing { get; set; } = 2;

    public void Show(IEnumerable<T> values, T current)
    {
        _row.Children.Clear();
        foreach (T value in values)
        {
            var pill = new ChoicePill(_title(value), 12, 26, 11, "", "Ink75Brush", () => _picked(value))
            {
                On = EqualityComparer<T>.Default.Equals(value, current),
                Margin = new Thickness(_row.Children.Count == 0 ? 0 : Spacing, 0, 0, 0),
            };
            _row.Children.Add(pill);
        }
    }
}
