using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>The sliding pill the Settings toggles wear. One control in a big and a small size,
/// so they could never drift apart: move the knob between two x
/// coordinates, animate it, tint the pill on. Announced as a two-state toggle.</summary>
internal sealed class Switch : Border
{
    const double Seconds = 0.18;
    readonly Border _knob;
    readonly TranslateTransform _slide;
    readonly bool _big;
    bool _on;

    /// <summary>
    /// Raised only by Flip, with the new state. Setting On directly raises nothing.
    /// </summary>
    public event Action<bool>? Toggled;

    public Switch() : this(false) { }

    public Switch(bool big)
    {
        _knob = new Border { Background = Brushes.White, HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Center };
        _slide = new TranslateTransform(3, 0);
        _big = big;
        Width = big ? 62 : 40;
        Height = big ? 30 : 22;
        CornerRadius = new CornerRadius(Height / 2);
        _knob.Width = big ? 38 : 16;
        _knob.Height = big ? 24 : 16;
        _knob.CornerRadius = new CornerRadius(_knob.Height / 2);
        if (big) _knob.Effect = Ui.Shadow(Colors.Black, 0.28, 2.5, 1);
        // Only the big pill has a border, so Paint subtracts it from the knob's x.
        if (big) BorderThickness = new Thickness(1);     // the off-state ring, give or take its brush
        Cursor = Cursors.Hand;
        Focusable = true;
        _knob.RenderTransform = _slide;
        Child = _knob;
        // The first paint jumps straight to place.
        Paint(false);

        MouseLeftButtonUp += (_, _) => Flip();
        KeyDown += (_, e) =>
        {
            // Other keys stay unhandled, so they still reach the rest of the window.
            if (e.Key is not (Key.Space or Key.Enter)) return;
            e.Handled = true;
            Flip();
        };

        // Half opacity while disabled.
        IsEnabledChanged += (_, _) => Opacity = IsEnabled ? 1 : 0.5;
    }

    public bool On
    {
        get => _on;
        set
        {
            if (_on == value) return;
            _on = value;
            // The knob animates only once loaded; before that it jumps.
            Paint(IsLoaded);
        }
    }

    internal void Flip()
    {
        // A disabled switch ignores the mouse, the keyboard and the screen reader's Toggle alike.
        if (!IsEnabled) return;
        On = !On;
        Toggled?.Invoke(On);
    }

    protected override AutomationPeer OnCreateAutomationPeer() => new SwitchPeer(this);

    void Paint(bool animated)
    {
        Background = _on ? Brand.AccentBrush : Brand.Solid(Colors.White, _big ? 0.10 : 0.20);
        // The big one's ring reads only while off, so it is the brush that changes, not the thickness.
        BorderBrush = (_big && !_on) ? Brand.Solid(Colors.White, 0.10) : Brushes.Transparent;
        // Examples: big and on gives 62 - 38 - 3 - 1 = 20, and off gives 3 - 1 = 2. Small and on
        // gives 40 - 16 - 3 = 21.
        double x = (_on ? Width - _knob.Width - 3 : 3) - BorderThickness.Left;
        if (animated) Ui.To(_slide, TranslateTransform.XProperty, x, Seconds);
        else { _slide.BeginAnimation(TranslateTransform.XProperty, null); _slide.X = x; }
    }

    /// <summary>The toggle the screen reader names, instead of a visual tree of a colour and a dot.</summary>
    sealed class SwitchPeer(Switch owner) : FrameworkElementAutomationPeer(owner), IToggleProvider
    {
        Switch Owner_ => (Switch)base.Owner;
        public ToggleState ToggleState => Owner_.On ? ToggleState.On : ToggleState.Off;
        public void Toggle() => Owner_.Flip();
        protected override AutomationControlType GetAutomationControlTypeCore() => AutomationControlType.CheckBox;
        protected override string GetClassNameCore() => nameof(Switch);
        /// <summary>
        /// Only the Toggle pattern is answered here; every other pattern goes to the base peer.
        /// </summary>
        public override object? GetPattern(PatternInterface patternInterface)
            => patternInterface == PatternInterface.Toggle ? this : base.GetPattern(patternInterface);
    }
}
