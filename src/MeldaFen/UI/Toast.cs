using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;

namespace MeldaFen;

/// <summary>A short line at the bottom of the window that says what just happened, then fades.
/// The window lays it over its pages; the pages call <see cref="Show"/>.</summary>
internal sealed class Toast : Border
{
    readonly TextBlock _line = Ui.White("", 13, FontWeights.SemiBold);
    readonly DispatcherTimer _timer = new() { Interval = TimeSpan.FromSeconds(2.5) };

    public Toast()
    {
        Child = _line;
        Padding = new Thickness(16, 9, 16, 9);
        Margin = new Thickness(0, 0, 0, 28);
        CornerRadius = new CornerRadius(18);
        Background = Brand.Solid(Brand.Rgb(0.08, 0.11, 0.18), 0.94);
        Effect = Ui.Shadow(Colors.Black, 0.3, 10, 3);
        HorizontalAlignment = HorizontalAlignment.Center;
        VerticalAlignment = VerticalAlignment.Bottom;
        IsHitTestVisible = false;
        Opacity = 0;
        _timer.Tick += (_, _) =>
        {
            _timer.Stop();
            Ui.To(this, OpacityProperty, 0, 0.4);
        };
    }

    public void Show(string text)
    {
        _line.Text = text;
        Ui.To(this, OpacityProperty, 1, 0.2);
        _timer.Stop();
        _timer.Start();
    }
}
