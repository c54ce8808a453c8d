/*
 * A popup window placed beside a screen point that walks the user through the steps of a
 * SendModel: typing a name or a note, picking a friend, choosing cargo, then sending, done or
 * failed. The constructor builds the fixed chrome once: a header with cancel, the rounded bubble,
 * a tail and a pop-in animation. Build, subscribed to Model.Changed, clears and refills only the
 * body panel for the current step. One TextBox is shared by the Name and Note steps; typing flows
 * through Typed into the model, and Enter flows through Submitted into SubmitName or Next. FadeOut
 * sets _closing and unsubscribes so nothing rebuilds during the fade before Close.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;

namespace MeldaFen;

/// The conversational bubble that lets the collector choose a friend and bring a gift to that
/// specific friend's heart. It opens next to the tapped snowball and grows with the conversation,
/// so the experience reads like texting the person rather than opening a form. Its content is
/// rebuilt from `SendModel` on every change while the window stays put.
internal sealed class SendBubble : SnowballWindow
{
    //------------------------------------------------------------------- style

    private static readonly Color Ink = Brand.Rgb(0.09, 0.17, 0.33);
    private static readonly Color Berry = Brand.Rgb(0.80, 0.13, 0.20);
    private static readonly FontFamily Face = CardParts.Face;

    // ------------------------------------------------------------- the bubble

    /// The body it is showing.
    public SendModel Model { get; }

    /// <summary>
    /// The window is this size. The visible bubble is 30 narrower (see its Width), which leaves
    /// room for the right margin and the tail.
    /// </summary>
    private const double BubbleWidth = 360;
    private const double BubbleHeight = 340;

    private readonly Grid _stage;
    private readonly Border _bubble;
    private readonly StackPanel _body = new() { Margin = new Thickness(12) };
    private readonly ScaleTransform _pop = new(0.85, 0.85);
    /// <summary>
    /// The single text field reused by the Name and Note steps. It survives rebuilds, so a Changed
    /// event raised while the user types does not wipe out their text or caret.
    /// </summary>
    private readonly TextBox _field = new();
    /// <summary>
    /// The step last built, null before the first Build. Comparing it with Model.Now separates
    /// entering a step (load the model's text and focus the field) from rebuilding the same step
    /// (keep the field as it is).
    /// </summary>
    private SendModel.Step? _built;
    private bool _closing;
    /// <summary>
    /// These point into the current body so Typed can update them in place. Build resets all four
    /// to null, and only the step that creates one sets it again.
    /// </summary>
    private TextBlock _hint;
    private TextBlock _count;
    private TextBlock _nextLabel;
    private Border _save;

    public SendBubble(SnowballVector point, Frame screen, SendModel model)
        : this(point, screen, model, new Grid())
    { }

    private SendBubble(SnowballVector point, Frame screen, SendModel model, Grid stage)
        : base(stage, BubbleWidth, BubbleHeight)
    {
        Model = model;
        _stage = stage;

        // Beside the snowball and clamped to the screen.
        double x = Math.Min(Math.Max(point.X + 30 - BubbleWidth,
                screen.MinX + 8), screen.MaxX - BubbleWidth - 8);
        // x = point.X + 30 - 360, clamped to stay 8 px inside both screen edges. For example,
        // point.X 1000 gives 670, while point.X 100 on a screen starting at 0 gives -230, which
        // becomes 8. The top sits 54 px below the point.
        Place(new Frame(x, point.Y + 54, BubbleWidth, BubbleHeight));
        IgnoresMouse = false;
        TakeKeys();

        // The one thing on the card that takes typing.
        _field.FontFamily = Face;
        _field.FontSize = 13;
        _field.Foreground = Brand.Solid(Ink);
        _field.CaretBrush = Brand.Solid(Ink);
        _field.Background = Brushes.Transparent;
        _field.BorderThickness = new Thickness(0);
        _field.Padding = new Thickness(0);
        // TextChanged also fires when code assigns Text, both in Build and in Typed's truncation,
        // so Typed runs on those writes too.
        _field.TextChanged += (_, _) => Typed();
        _field.KeyDown += Submitted;

        // The head: a quiet title with a cancel beside it.
        var head = new StackPanel { Orientation = Orientation.Horizontal, VerticalAlignment = VerticalAlignment.Center };
        head.Children.Add(Flake());
        head.Children.Add(new TextBlock
        {
            Text = Localized.L.Friends.BubbleTitle, FontFamily = Face, FontSize = 11,
            FontWeight = FontWeights.Black, Foreground = Brushes.White,
            Margin = new Thickness(6, 0, 6, 0), VerticalAlignment = VerticalAlignment.Center,
        });
        head.Children.Add(Flake());
        // The null-conditional makes the button do nothing when the model has no Cancel handler.
        Border cancel = CardParts.Clickable(new Border
        {
            Width = 20, Height = 20, CornerRadius = new CornerRadius(10),
            Background = Brand.Solid(Colors.White, 0.20),
            Child = CardParts.Symbol("\uE711", 8, Colors.White, 0.9),
        }, () => Model.Cancel?.Invoke());
        // The button shows only a glyph, so screen readers get its name here.
        AutomationProperties.SetName(cancel, Localized.L.Friends.Cancel);
        var header = new DockPanel { Height = 30, Margin = new Thickness(12, 0, 12, 0) };
        // The docked cancel must be added before head, because the DockPanel's last child fills
        // whatever space remains.
        DockPanel.SetDock(cancel, Dock.Right);
        header.Children.Add(cancel);
        header.Children.Add(head);
        var headband = new Border
        {
            Background = Brand.Vertical(Berry, Brand.Rgb(0.62, 0.08, 0.14)),
            Child = header,
        };

        var column = new StackPanel();
        column.Children.Add(headband);
        column.Children.Add(_body);

        // ClipToBounds alone clips to a square-cornered rectangle. The rounded clip below is set
        // once on Loaded and then redone on every SizeChanged, because each step's body changes
        // the bubble's height.
        _bubble = new Border
        {
            Width = BubbleWidth - 30,
            CornerRadius = new CornerRadius(18),
            Background = Brand.Vertical(Brand.Rgb(0.97, 0.98, 1), Brand.Rgb(0.86, 0.92, 0.99)),
            Child = column,
            ClipToBounds = true,
        };
        // Clip to the rounded shape once sized so the header reads as part of the card.
        _bubble.Loaded += (_, _) => _bubble.Clip = new System.Windows.Media.RectangleGeometry(
            new Rect(_bubble.RenderSize), 18, 18);
        _bubble.SizeChanged += (_, _) => _bubble.Clip = new System.Windows.Media.RectangleGeometry(
            new Rect(_bubble.RenderSize), 18, 18);

        // A tail at the bubble's lower edge, lined up with the snowball.
        double tailLeft = point.X - x;
        // tailLeft is the point's offset from the window's left edge, and the right margin formula
        // lines the 18-wide tail up under it, with a floor of 12. Point 1000 with x 670 gives
        // tailLeft 330 and 360-15-330-9 = 6, which is raised to 12. Point 100 with x 8 gives
        // tailLeft 92 and a margin of 244. The -14 bottom margin hangs the tail below the grid's
        // edge.
        var tail = new System.Windows.Shapes.Path
        {
            Data = System.Windows.Media.Geometry.Parse("M18,0 Q9,12 0,15 Q9,13.5 18,11.25 Z"),
            Fill = Brand.Solid(Brand.Rgb(0.86, 0.92, 0.99)),
            Width = 18,
            Height = 15,
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(0, 0, Math.Max(12, BubbleWidth - 15 - tailLeft - 9), -14),
        };

        // The whole thing pops into place.
        var whole = new Grid
        {
            HorizontalAlignment = HorizontalAlignment.Right,
            VerticalAlignment = VerticalAlignment.Bottom,
            Margin = new Thickness(0, 0, 15, 16),
            RenderTransformOrigin = new Point(1, 1),
            RenderTransform = _pop,
            Opacity = 0,
            Effect = new System.Windows.Media.Effects.DropShadowEffect
            {
                Color = Brand.Rgb(0.1, 0.2, 0.45), BlurRadius = 20, ShadowDepth = 4,
                Direction = 270, Opacity = 0.28,
            },
        };
        // Grid draws children in order, so adding the tail first puts the bubble on top of the
        // tail's upper edge.
        whole.Children.Add(tail);
        whole.Children.Add(_bubble);
        _stage.Children.Add(whole);

        // The subscription comes before the first Build, so no change raised after construction is
        // missed.
        model.Changed += Build;
        Build();
        OrderFront();
        // Activation works because TakeKeys already cleared the no-activate style.
        Activate();
        // The pop starts once the window has been laid out.
        Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Loaded, new Action(() =>
        {
            // BackEase with EaseOut overshoots past 1 before settling, starting from 0.85. One
            // animation drives both axes so the scale stays uniform, and the (1,1) origin makes it
            // grow out of the bottom-right corner.
            var spring = new System.Windows.Media.Animation.BackEase { Amplitude = 0.3, EasingMode = System.Windows.Media.Animation.EasingMode.EaseOut };
            var pop = new System.Windows.Media.Animation.DoubleAnimation(1, TimeSpan.FromSeconds(0.3)) { EasingFunction = spring };
            _pop.BeginAnimation(ScaleTransform.ScaleXProperty, pop);
            _pop.BeginAnimation(ScaleTransform.ScaleYProperty, pop);
            whole.BeginAnimation(UIElement.OpacityProperty,
                new System.Windows.Media.Animation.DoubleAnimation(1, TimeSpan.FromSeconds(0.2)));
        }));
    }

    /// Taking keystrokes while the window never takes focus, for just as long as this one is up.
    private void TakeKeys()
    {
        nint hwnd = new System.Windows.Interop.WindowInteropHelper(this).Handle;
        const int GWL_EXSTYLE = -20;
        const long WS_EX_NOACTIVATE = 0x08000000L;
        long ex = SnowballNative.GetWindowLongPtrW(hwnd, GWL_EXSTYLE).ToInt64();
        // Masking with ~WS_EX_NOACTIVATE drops only that bit and keeps every other extended style.
        // This lets the window become active and receive keyboard input.
        SnowballNative.SetWindowLongPtrW(hwnd, GWL_EXSTYLE, (nint)(ex & ~WS_EX_NOACTIVATE));
    }

    public void FadeOut()
    {
        // A second call returns here, so the fade and the Close run only once.
        if (_closing) return;
        _closing = true;
        Model.Changed -= Build;       // nothing rebuilds underneath the fade
        IgnoresMouse = true;          // the next window may already be taking over this spot
        var fade = new System.Windows.Media.Animation.DoubleAnimation(0, TimeSpan.FromSeconds(0.30));
        fade.Completed += (_, _) => Close();
        // This fades the whole stage, which is separate from the opacity animation that popped in
        // the inner grid.
        _stage.BeginAnimation(UIElement.OpacityProperty, fade);
    }

    // ------------------------------------------------------------- the steps

    private void Typed()
    {
        // Only the Name and Note steps copy the text into the model. Every step then falls through
        // to the hint check, where _hint is null outside those two steps.
        switch (Model.Now)
        {
            case SendModel.Step.Name:
                // Text past the limit, for example from a paste, is cut to the first NameLength
                // characters, and the caret goes to min(old caret, limit). That Text write raises
                // TextChanged again, and the nested call finds the text within the limit.
                if (_field.Text.Length > Friends.NameLength)
                {
                    int caret = Math.Min(_field.CaretIndex, Friends.NameLength);
                    _field.Text = _field.Text[..Friends.NameLength];
                    _field.CaretIndex = caret;
                }
                Model.Name = _field.Text;
                // This matches the opacity rule in Build: half opacity while the trimmed name is
                // empty or a save is in progress. Only the opacity changes here.
                if (_save != null) _save.Opacity = Model.Name.Trim().Length > 0 && !Model.SavingName ? 1.0 : 0.5;
                break;
            case SendModel.Step.Note:
                if (_field.Text.Length > Friends.NoteLength)
                {
                    int caret = Math.Min(_field.CaretIndex, Friends.NoteLength);
                    _field.Text = _field.Text[..Friends.NoteLength];
                    _field.CaretIndex = caret;
                }
                Model.Note = _field.Text;
                // Shows the current note length against the limit, for example 12 typed characters
                // as "12/" followed by NoteLength.
                if (_count != null) _count.Text = $"{Model.Note.Length}/{Friends.NoteLength}";
                // The button label follows Model.CleanNote live: the skip text while it is null,
                // otherwise Next.
                if (_nextLabel != null) _nextLabel.Text = Model.CleanNote == null
                    ? Localized.L.Friends.SkipNote : Localized.L.Friends.Next;
                break;
        }
        if (_hint != null) _hint.Visibility = _field.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed;
    }

    private void Submitted(object sender, System.Windows.Input.KeyEventArgs e)
    {
        // Only a plain Enter submits. Shift+Enter and all other keys pass through untouched.
        if (e.Key != System.Windows.Input.Key.Enter || (System.Windows.Input.Keyboard.Modifiers & System.Windows.Input.ModifierKeys.Shift) != 0)
            return;
        // Marking the key handled stops it from routing any further once it has been acted on.
        e.Handled = true;
        if (Model.Now == SendModel.Step.Name) Model.SubmitName();
        else if (Model.Now == SendModel.Step.Note) Model.Next();
    }

    private void Build()
    {
        // A pending rebuild after FadeOut has started does nothing, which backs up the unsubscribe
        // in FadeOut.
        if (_closing) return;
        bool keepsFocus = Model.Now is SendModel.Step.Name or SendModel.Step.Note;
        // The shared field still sits in the previous body's Decorator even after the Clear below.
        // A WPF element can have only one logical parent, so it must be detached before Field
        // places it in a new Decorator.
        if (_field.Parent is Decorator d) d.Child = null;
        _body.Children.Clear();
        _hint = null;
        _nextLabel = null;
        _count = null;
        _save = null;

        switch (Model.Now)
        {
            case SendModel.Step.Name:
            {
                _body.Children.Add(Line(Localized.L.Friends.AskName));
                // The model's name is loaded only on entering the step. The Text write runs Typed,
                // which writes the value straight back to Model.Name.
                if (_built != Model.Now) _field.Text = Model.Name;
                _body.Children.Add(Field(Localized.L.Friends.NamePlaceholder, tall: false));
                if (Model.NameError != null) _body.Children.Add(Small(Model.NameError, Berry, 1));
                // The label switches to the saving text while SavingName is set.
                _save = Pill(Model.SavingName ? Localized.L.Friends.Saving : Localized.L.Friends.Next,
                    Berry, Colors.White, Model.SubmitName);
                _save.Opacity = Model.Name.Trim().Length > 0 && !Model.SavingName ? 1.0 : 0.5;
                _save.HorizontalAlignment = HorizontalAlignment.Right;
                _save.Margin = new Thickness(0, 10, 0, 0);
                _body.Children.Add(_save);
                break;
            }
            case SendModel.Step.Note:
            {
                _body.Children.Add(Line(Localized.L.Friends.AskNote));
                if (_built != Model.Now) _field.Text = Model.Note;
                _body.Children.Add(Field(Localized.L.Friends.NotePlaceholder, tall: true));
                var row = new DockPanel { Margin = new Thickness(0, 10, 0, 0) };
                var next = Pill(Model.CleanNote == null ? Localized.L.Friends.SkipNote : Localized.L.Friends.Next,
                    Berry, Colors.White, Model.Next);
                // The label is kept so Typed can swap between the skip and next texts without a
                // rebuild. The cast relies on the returned border's Child being Pill's TextBlock.
                _nextLabel = (TextBlock)next.Child;
                DockPanel.SetDock(next, Dock.Right);
                row.Children.Add(next);
                _count = Small($"{Model.Note.Length}/{Friends.NoteLength}", Ink, 0.45);
                _count.FontSize = 10;
                _count.Margin = new Thickness(0);
                _count.VerticalAlignment = VerticalAlignment.Center;
                row.Children.Add(_count);
                _body.Children.Add(row);
                break;
            }
            case SendModel.Step.Who:
            {
                _body.Children.Add(Line(Localized.L.Friends.AskWho));
                // With no friends, a message and a cancel pill appear, and the empty list below is
                // still added.
                if (Model.Friends.Count == 0)
                {
                    _body.Children.Add(Small(Localized.L.Friends.NoFriendsForTrain, Ink, 0.7));
                    var back = Pill(Localized.L.Friends.Cancel, Brand.Rgb(0.93, 0.95, 0.98), Ink,
                        () => Model.Cancel?.Invoke());
                    back.HorizontalAlignment = HorizontalAlignment.Left;
                    back.Margin = new Thickness(0, 10, 0, 0);
                    _body.Children.Add(back);
                }
                var list = new StackPanel();
                foreach (Friend friend in Model.Friends) list.Children.Add(WhoRow(friend));
                // Each row takes 42 px (32 tall plus a 10 top margin), so five rows need 210. With
                // more than five, the rows scroll inside a 218-high viewer; with five or fewer,
                // the bubble simply grows.
                _body.Children.Add(Model.Friends.Count > 5
                    ? (FrameworkElement)new ScrollViewer { Height = 218, Content = list,
                        VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                        Margin = new Thickness(0, 10, 0, 0) }
                    : list);
                break;
            }
            case SendModel.Step.Cargo:
            {
                // If no friend is set, the empty string is passed in place of a name.
                _body.Children.Add(Line(Localized.L.Friends.AskCargo(Model.Friend?.Name ?? "")));
                if (Model.Trees.Count == 0 && Model.Snowmen.Count == 0)
                    _body.Children.Add(Small(Localized.L.Friends.AskCargoHint, Ink, 0.65));
                // If there is a note, this pill ships the note alone with Ship(null, null).
                // Otherwise the pill just cancels.
                Border ship = Model.CleanNote != null
                    ? Pill(Localized.L.Friends.NoGiftJustNote, Berry, Colors.White, () => Model.Ship(null, null))
                    : Pill(Localized.L.Friends.NothingThisTime, Brand.Rgb(0.09, 0.17, 0.33, 0.08), Ink,
                        () => Model.Cancel?.Invoke());
                ship.HorizontalAlignment = HorizontalAlignment.Right;
                ship.Margin = new Thickness(0, 10, 0, 0);
                _body.Children.Add(ship);
                break;
            }
            case SendModel.Step.Sending:
                _body.Children.Add(Line(Localized.L.Friends.Sending));
                break;
            case SendModel.Step.Done:
                // Explains picks the long or the short message. Both are functions of the friend's
                // name.
                _body.Children.Add(Line((Model.Explains
                    ? Localized.L.Friends.AllAboard : Localized.L.Friends.AllAboardShort)(Model.Friend?.Name ?? "")));
                break;
            case SendModel.Step.Failed:
            {
                // A null Problem falls back to the generic error text.
                _body.Children.Add(Line(Model.Problem ?? Localized.L.Errors.Generic));
                var row = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 10, 0, 0) };
                row.Children.Add(Pill(Localized.L.Friends.TryAgain, Berry, Colors.White, Model.Retry));
                var back = Pill(Localized.L.Friends.Cancel, Brand.Rgb(0.93, 0.95, 0.98), Ink,
                    () => Model.Cancel?.Invoke());
                back.Margin = new Thickness(8, 0, 0, 0);
                row.Children.Add(back);
                _body.Children.Add(row);
                break;
            }
        }

        // Focus is claimed only on entering a new text step. It is posted at Input priority so it
        // runs after the new tree is in place, then the caret moves to the end of the loaded text.
        if (keepsFocus)
        {
            if (_built != Model.Now)
            {
                _built = Model.Now;
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    Activate();
                    _field.Focus();
                    _field.CaretIndex = _field.Text.Length;
                }));
            }
        }
        else _built = Model.Now;
    }

    private FrameworkElement Field(string placeholder, bool tall)
    {
        // Enter never inserts a line break, which leaves it to Submitted.
        _field.AcceptsReturn = false;
        _field.TextWrapping = tall ? TextWrapping.Wrap : TextWrapping.NoWrap;
        _field.MinHeight = tall ? 36 : 0;
        // The tall Note field is between 36 and 72 high. The Name field shrinks to one line with
        // no height cap.
        _field.MaxHeight = tall ? 72 : double.PositiveInfinity;
        AutomationProperties.SetName(_field, placeholder);

        // The hint sits in the same grid cell under the transparent field. Hit testing is off so
        // clicks reach the field, and Typed toggles its visibility.
        _hint = new TextBlock
        {
            Text = placeholder, FontFamily = Face, FontSize = 13,
            Foreground = Brand.Solid(Ink, 0.45), IsHitTestVisible = false,
            Visibility = _field.Text.Length == 0 ? Visibility.Visible : Visibility.Collapsed,
        };
        var layer = new Grid();
        layer.Children.Add(_hint);
        // The fresh Decorator is the parent that Build detaches the field from on the next
        // rebuild.
        layer.Children.Add(new Decorator { Child = _field });

        return new Border
        {
            Margin = new Thickness(0, 10, 0, 0),
            Padding = new Thickness(9),
            CornerRadius = new CornerRadius(10),
            Background = Brand.Solid(Ink, 0.06),
            Child = layer,
        };
    }

    private FrameworkElement WhoRow(Friend friend)
    {
        var line = new DockPanel { Height = 32, Margin = new Thickness(10, 0, 10, 0) };
        line.Children.Add(new System.Windows.Shapes.Ellipse
        {
            Width = 8, Height = 8, VerticalAlignment = VerticalAlignment.Center,
            Fill = friend.Online ? Brand.Solid(Brand.Rgb(0.20, 0.78, 0.35)) : Brand.Solid(Ink, 0.2),
            Stroke = Brand.Solid(Ink, 0.1), Margin = new Thickness(0, 0, 8, 0),
        });
        TextBlock symbol = CardParts.Symbol("\uE76C", 10, Ink, 0.4);
        // The glyph is docked right, so the name, added last, fills the remaining width and trims
        // with an ellipsis.
        DockPanel.SetDock(symbol, Dock.Right);
        line.Children.Add(symbol);
        line.Children.Add(new TextBlock
        {
            Text = friend.Name, FontFamily = Face, FontSize = 13, FontWeight = FontWeights.SemiBold,
            Foreground = Brand.Solid(Ink), VerticalAlignment = VerticalAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis,
        });

        var row = new Border
        {
            Margin = new Thickness(0, 10, 0, 0),
            CornerRadius = new CornerRadius(9),
            Background = Brand.Solid(Ink, 0.05),
            Child = line,
        };
        // Each row's lambda captures its own friend, so a tap passes that exact friend to
        // Model.Pick.
        Border tap = CardParts.Clickable(row, () => Model.Pick(friend));
        AutomationProperties.SetName(tap, friend.Name);
        return tap;
    }

    private static TextBlock Line(string text) => new()
    {
        Text = text, FontFamily = Face, FontSize = 13.5, FontWeight = FontWeights.Bold,
        Foreground = Brand.Solid(Ink), TextWrapping = TextWrapping.Wrap,
    };

    /// <summary>
    /// The 8 top margin spaces these lines under the question. The Note step's counter resets it to
    /// 0.
    /// </summary>
    private static TextBlock Small(string text, Color color, double opacity) => new()
    {
        Text = text, FontFamily = Face, FontSize = 12, Foreground = Brand.Solid(color, opacity),
        TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 8, 0, 0),
    };

    private static Border Pill(string text, Color fill, Color ink, Action clicked, bool enabled = true)
    {
        var pill = new Border
        {
            Height = 28, Padding = new Thickness(14, 0, 14, 0), CornerRadius = new CornerRadius(14),
            Background = Brand.Solid(fill), Opacity = enabled ? 1.0 : 0.5,
            Child = new TextBlock
            {
                Text = text, FontFamily = Face, FontSize = 12, FontWeight = FontWeights.Bold,
                Foreground = Brand.Solid(ink), VerticalAlignment = VerticalAlignment.Center,
            },
        };
        AutomationProperties.SetName(pill, text);
        // When enabled is false, the half-opacity border is returned without Clickable, so taps on
        // it do nothing.
        return enabled ? CardParts.Clickable(pill, clicked) : pill;
    }

    private static TextBlock Flake() => new()
    {
        Text = "❄", FontFamily = new FontFamily("Segoe UI Symbol"), FontSize = 11,
        Foreground = Brushes.White, VerticalAlignment = VerticalAlignment.Center,
    };
}
