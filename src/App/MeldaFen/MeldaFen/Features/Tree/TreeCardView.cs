/*
 * Draws the picker's contents and rebuilds the whole element tree from _look after each change.
 * Every edit goes through Update, which stores the new look, reports it through the changed
 * callback and rebuilds. A tap on a locked chip sets _sheet instead, and the sheet's dismiss
 * callback clears it and rebuilds. The card listens to the shared wardrobe while loaded, so a
 * change in what is owned also rebuilds it. The send row is one object kept across rebuilds and
 * laid over the stack, with the sheet on top when present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace MeldaFen;

/// <summary>
/// The card's insides.
/// </summary>
internal sealed class TreeCardView : Border
{
    private static readonly Color Ink = CardParts.Ink;
    private static readonly Color Berry = Brand.Rgb(0.8, 0.13, 0.2);
    private static readonly FontFamily Face = CardParts.Face;

    private readonly string _line;
    private readonly Action<TreeLook> _changed;
    private readonly Action _chop, _close;
    private TreeLook _look;
    private UnlockSheet? _sheet;
    /// <summary>
    /// Build assigns this, and the constructor calls Build before reading it.
    /// </summary>
    private StackPanel _stack = null!;
    private readonly SendToFriendRow _send;

    public TreeCardView(TreeLook look, string line, Action<TreeLook> changed, Action chop, Func<string?> send, Action close)
    {
        _send = new SendToFriendRow(send);
        _look = look;
        _line = line;
        _changed = changed;
        _chop = chop;
        _close = close;
        Margin = new Thickness(TreeCard.Room);
        Width = TreeCard.CardWidth;
        Height = TreeCard.CardHeight;
        CornerRadius = new CornerRadius(16);
        Background = CardParts.Glass;
        BorderBrush = Brand.Solid(Colors.White, 0.10);
        BorderThickness = new Thickness(1);
        ClipToBounds = true;
        Effect = new System.Windows.Media.Effects.DropShadowEffect
        { BlurRadius = 22, ShadowDepth = 5, Direction = 270, Opacity = 0.45 };
        Build();
        // The content can be taller than the card's default height, so it measures itself
        // afterwards and grows to fit.
        _stack.Measure(new Size(TreeCard.CardWidth - 2, double.PositiveInfinity));
        // The 2 px taken off the width and added back to the height cover the 1 px border; e.g. a
        // desired height of 470.3 gives 471 + 2 = 473, which beats 433.
        Height = Math.Max(TreeCard.CardHeight, Math.Ceiling(_stack.DesiredSize.Height) + 2);
        Wardrobe.Shared.Changed += Unlocked;
        // Unsubscribes on unload, so the shared wardrobe stops calling back into a card that has
        // been removed.
        Unloaded += (_, _) => Wardrobe.Shared.Changed -= Unlocked;
        // Runs after the handler is attached, so any Changed event it raises rebuilds this card.
        Wardrobe.Shared.Refresh(false);
    }

    /// <summary>Once everything is owned the unlock sheet goes; the card is rebuilt either way.</summary>
    private void Unlocked()
    {
        // The sheet is dropped only when everything is owned; otherwise an open sheet stays and is
        // laid over the rebuilt card.
        if (Wardrobe.Shared.All) _sheet = null;
        Build();
    }

    /// <summary>Any option you don't have is a locked one: tapping it opens this object's sheet.</summary>
    private void Locked(string item, string title, ImageSource icon)
    {
        Analytics.Capture("locked item tapped", new()
        {
            ["object"] = "tree",
            ["item"] = item,
        });

        // Opening a sheet replaces any earlier one, and its dismiss callback clears the field and
        // rebuilds without it.
        _sheet = new UnlockSheet(item, title, icon, "tree", () => { _sheet = null; Build(); });
        Build();
    }

    private void Update(Func<TreeLook, TreeLook> change)
    {
        // The look is stored before the callback and the rebuild, so both see the new value.
        _look = change(_look);
        _changed(_look);
        Build();
    }

    private void Build()
    {
        var wardrobe = Wardrobe.Shared;

        var stack = new StackPanel { Margin = new Thickness(16) };
        var head = new DockPanel { LastChildFill = true };
        var close = CardParts.Round(CardParts.CloseGlyph, 9, _close, true);
        DockPanel.SetDock(close, Dock.Right);
        head.Children.Add(close);
        head.Children.Add(new TextBlock
        {
            Text = _line,
            FontFamily = Face,
            FontSize = 15,
            FontWeight = FontWeights.Bold,
            Foreground = Brand.Solid(Ink),
            VerticalAlignment = VerticalAlignment.Center,
            TextTrimming = TextTrimming.CharacterEllipsis,
        });
        stack.Children.Add(head);

        var heightRow = new DockPanel { Margin = new Thickness(0, 11, 0, 0) };
        var steps = new StackPanel { Orientation = Orientation.Horizontal };
        // Minus is live only above level 0 and plus only below the last index, which keeps Level a
        // valid index into Heights; e.g. with 4 heights, level 3 disables plus.
        steps.Children.Add(Step(plus: false, _look.Level > 0, () => Update(look => look with
        { Level = look.Level - 1 })));
        steps.Children.Add(new TextBlock
        {
            Text = TreeLook.Heights[_look.Level],
            FontFamily = Face,
            FontSize = 13,
            FontWeight = FontWeights.SemiBold,
            Foreground = Brand.Solid(Ink),
            Width = 92,
            TextAlignment = TextAlignment.Center,
            TextWrapping = TextWrapping.Wrap,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(8, 0, 8, 0),
        });
        steps.Children.Add(Step(plus: true, _look.Level < TreeLook.Heights.Length - 1, () => Update(look => look with
        { Level = look.Level + 1 })));
        // Docked right before the label is added, so the label fills the space that is left.
        DockPanel.SetDock(steps, Dock.Right);
        heightRow.Children.Add(steps);
        heightRow.Children.Add(Label(Localized.L.Tree.HowTall));
        stack.Children.Add(heightRow);

        stack.Children.Add(Label(Localized.L.Tree.OnTop, above: 11));
        var tops = new UniformGrid
        {
            Columns = 5,
            Margin = new Thickness(-3, 8, -3, 0),
        };
        // One chip per enum value in a 5-column grid, so a sixth topper would start a second row.
        foreach (var topper in Enum.GetValues<TreeTopper>())
        {
            var item = Wardrobe.Item(topper);
            var on = _look.Topper == topper;
            var locked = !wardrobe.Has(item);
            tops.Children.Add(CardParts.Chip(TreeNames.Title(topper), TreeIcons.Topper(topper),
                34, on, locked, () =>
                {
                    // A locked chip that is already on can still be tapped to turn it off, and
                    // tapping the chosen topper again clears it to null.
                    if (locked && !on) Locked(item, TreeNames.Title(topper), TreeIcons.Topper(topper));
                    else Update(look => look with
                    { Topper = look.Topper == topper ? null : topper });
                }));
        }
        stack.Children.Add(tops);

        stack.Children.Add(Label(Localized.L.Tree.HangingOffIt, above: 11));
        var trims = new UniformGrid
        {
            Columns = 4,
            Margin = new Thickness(-3, 8, -3, 0),
        };
        foreach (var trim in Enum.GetValues<TreeTrim>())
        {
            var item = Wardrobe.Item(trim);
            // Trims are a set rather than a single choice: Toggled adds or removes this one.
            var on = _look.Has(trim);
            var locked = !wardrobe.Has(item);
            trims.Children.Add(CardParts.Chip(TreeNames.Title(trim), TreeIcons.Trim(trim),
                34, on, locked, () =>
                {
                    if (locked && !on) Locked(item, TreeNames.Title(trim), TreeIcons.Trim(trim));
                    else Update(look => look.Toggled(trim));
                }));
        }
        stack.Children.Add(trims);

        var actions = new DockPanel { Margin = new Thickness(0, 12, 0, 0) };
        var chop = Pill(Localized.L.Tree.ChopItDown, Brand.Rgb(1, 1, 1, 0.10),
            Brand.Rgb(1, 0.6, 0.6), _chop);
        DockPanel.SetDock(chop, Dock.Right);
        actions.Children.Add(chop);
        // Keeps Level and picks only owned items: a random topper, or null when none is owned,
        // plus each owned trim on a coin flip, so the result may have no trims.
        var surprise = Pill(Localized.L.Tree.SurpriseMe, Berry, Colors.White, () => Update(look =>
        {
            var tops = Enum.GetValues<TreeTopper>().Where(topper => wardrobe.Has(Wardrobe.Item(topper))).ToArray();
            var trims = new List<TreeTrim>();
            foreach (var trim in Enum.GetValues<TreeTrim>())
                if (wardrobe.Has(Wardrobe.Item(trim)) && SnowballRandom.Coin()) trims.Add(trim);
            return look with
            {
                Topper = tops.Length == 0 ? null : tops[System.Random.Shared.Next(tops.Length)],
                Trims = trims.ToArray(),
            };
        }));
        surprise.HorizontalAlignment = HorizontalAlignment.Left;
        actions.Children.Add(surprise);
        stack.Children.Add(actions);

        // Keeps the newest stack so the constructor can measure it right after building.
        _stack = stack;
        // Leaves room at the bottom for the send row laid over it.
        stack.Margin = new Thickness(16, 16, 16, 52);
        var layered = new Grid();
        layered.Children.Add(stack);
        layered.Children.Add(_send.Free());
        // Added last so the sheet draws over the stack and the send row.
        if (_sheet is not null)
        {
            // An element can only have one parent, so the sheet leaves the old layout first.
            if (_sheet.Parent is Panel former) former.Children.Remove(_sheet);
            layered.Children.Add(_sheet);
        }
        // Setting Child drops the previous layout as a whole.
        Child = layered;
    }

    private static TextBlock Label(string text, double above = 0) => new()
    {
        Text = text,
        FontFamily = Face,
        FontSize = 12,
        Foreground = Brand.Solid(Ink, 0.55),
        VerticalAlignment = VerticalAlignment.Center,
        Margin = new Thickness(0, above, 0, 0),
    };

    private static FrameworkElement Step(bool plus, bool enabled, Action clicked)
    {
        var icon = new Path
        {
            Data = Geometry.Parse(plus ? "M0,4 H8 M4,0 V8" : "M0,4 H8"),
            Width = 8,
            Height = 8,
            Stroke = Brand.Solid(Ink, enabled ? 0.8 : 0.25),
            StrokeThickness = 1.8,
            StrokeStartLineCap = PenLineCap.Round,
            StrokeEndLineCap = PenLineCap.Round,
            HorizontalAlignment = HorizontalAlignment.Center,
            VerticalAlignment = VerticalAlignment.Center,
        };
        var button = new Border
        {
            Width = 26,
            Height = 22,
            CornerRadius = new CornerRadius(11),
            Background = Brand.Solid(Ink, 0.10),
            Child = icon,
        };
        // A disabled step only looks dimmer: it gets no cursor change and no mouse handlers.
        return enabled ? Clickable(button, clicked) : button;
    }

    private static Border Pill(string text, Color fill, Color ink, Action clicked)
    {
        var button = new Border
        {
            Height = 26,
            Padding = new Thickness(11, 0, 11, 0),
            CornerRadius = new CornerRadius(13),
            Background = Brand.Solid(fill),
            Child = new TextBlock
            {
                Text = text,
                FontFamily = Face,
                FontSize = 12,
                FontWeight = FontWeights.SemiBold,
                Foreground = Brand.Solid(ink),
                VerticalAlignment = VerticalAlignment.Center,
            },
        };
        return Clickable(button, clicked);
    }

    /// <summary>
    /// Shrinks the element to 95% around its centre while pressed and captures the mouse, so the
    /// release is seen even off the element. The action runs only when the release lands inside it,
    /// and losing capture resets the state without a click.
    /// </summary>
    private static Border Clickable(Border element, Action clicked)
    {
        var scale = new ScaleTransform(1, 1);
        var pressed = false;
        element.Cursor = Cursors.Hand;
        element.RenderTransformOrigin = new Point(0.5, 0.5);
        element.RenderTransform = scale;
        element.MouseLeftButtonDown += (_, e) =>
        {
            pressed = true;
            scale.ScaleX = scale.ScaleY = 0.95;
            element.CaptureMouse();
            // Marked handled so the press doesn't reach parent elements.
            e.Handled = true;
        };
        element.MouseLeftButtonUp += (_, e) =>
        {
            if (!pressed) return;
            pressed = false;
            scale.ScaleX = scale.ScaleY = 1;
            element.ReleaseMouseCapture();
            e.Handled = true;
            // Tests against RenderSize in the element's own coordinates, so the pressed scale
            // doesn't shrink the hit area.
            if (new Rect(element.RenderSize).Contains(e.GetPosition(element))) clicked();
        };
        element.LostMouseCapture += (_, _) => { pressed = false; scale.ScaleX = scale.ScaleY = 1; };
        return element;
    }
}
