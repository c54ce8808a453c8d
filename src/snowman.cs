/*
 * A dress-up card for the snowman: the window sizes itself around its view, sits beside the
 * snowman within the screen and stops its outside-click watcher on close. The view shows four tabs
 * of item chips and rebuilds all its content through Build after each tap, tab switch or wardrobe
 * change. A tap either applies the item's pick to the look and reports it through the changed
 * callback, or, for a locked item not worn, opens an unlock sheet over the card. Chip icons are
 * drawn with the snowman's art code and cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MeldaFen;

internal sealed class SnowmanCard : SnowballWindow
{
    /// <summary>
    /// Room pads the card on every side inside the window, so the window is 340 + 2 × 22 = 384
    /// wide.
    /// </summary>
    public const double CardWidth = 340, CardHeight = 292, Room = 22;
    private readonly OutsideClicks _clicks;
    private readonly double _height;

    /// <summary>
    /// The title line is a random quip from the localized list; the view is built first so its Fit
    /// can size the window.
    /// </summary>
    public SnowmanCard(SnowmanLook look, Action<SnowmanLook> changed, Func<string> send, Action close)
        : this(new SnowmanCardView(look, Localized.L.DressUp.Quips[Random.Shared.Next(Localized.L.DressUp.Quips.Length)], changed, send, close), close) { }

    private SnowmanCard(SnowmanCardView view, Action close) : base(view, CardWidth + Room * 2, view.Fit + Room * 2)
    {
        _height = view.Fit;
        IgnoresMouse = false; // chips take taps in all the card's space
        _clicks = new OutsideClicks(close, anywhere: false);
    }

    public void Beside(Frame snowman, Frame screen)
    {
        // Prefers 10 right of the snowman if 8 stays clear of the screen's right edge:
        // snowman.MaxX 1000 and screen.MaxX 1440 give 1350 ≤ 1432, so left is 1010; otherwise 10
        // left of it, but at least 8 in from the screen's left edge.
        var left = snowman.MaxX + 10 + CardWidth <= screen.MaxX - 8
            ? snowman.MaxX + 10
            : Math.Max(screen.MinX + 8, snowman.MinX - 10 - CardWidth);
        // The outer Min is applied last, so a card taller than the screen keeps 8 clear of MaxY
        // even if it then passes MinY.
        var top = Math.Min(Math.Max(snowman.MinY + 20, screen.MinY + 8), screen.MaxY - _height - 8);
        Place(new Frame(left - Room, top - Room, CardWidth + Room * 2, _height + Room * 2));
    }

    public void Open() => OrderFront();

    protected override void OnClosed(EventArgs e)
    {
        _clicks.Stop();
        base.OnClosed(e);
    }
}

/// <summary>
/// Vector icons for the dress-up chips, drawn with the snowman's own art code so the chips
/// match what the snowman actually wears.
/// </summary>
internal static class SnowmanIcons
{
    public const double Side = 44;
    /// <summary>
    /// Keyed by kind plus enum value, so each icon is drawn and frozen once and shared by every
    /// card.
    /// </summary>
    private static readonly Dictionary<string, ImageSource> Cache = new();

    private static ImageSource Image(string name, Action<DrawingContext> draw)
    {
        if (Cache.TryGetValue(name, out var done)) return done;
        var group = new DrawingGroup();
        using (var context = group.Open())
        {
            // y is up in the card's drawings, so flip the picture upright.
            var icon = new Rect(0, 0, Side, Side);
            // The transparent square fixes the drawing's bounds to the full 44 × 44 box however
            // little art is drawn.
            context.DrawRectangle(Brushes.Transparent, null, icon);
            context.PushClip(new RectangleGeometry(icon));
            // Maps y to 44 − y: y = 0 lands on the bottom edge, y = 44 on the top.
            context.PushTransform(new MatrixTransform(1, 0, 0, -1, 0, Side));
            draw(context);
            context.Pop();
            context.Pop();
        }
        group.Freeze();
        var image = new DrawingImage(group);
        image.Freeze();
        Cache[name] = image;
        return image;
    }

    private static void Ball(DrawingContext context, Point center, double radius)
    {
        // DrawBall takes only a radius, so the origin moves to center minus radius to centre the
        // ball on center.
        context.PushTransform(new TranslateTransform(center.X - radius, center.Y - radius));
        SnowballView.DrawBall(context, radius);
        context.Pop();
    }

    public static ImageSource Hat(SnowmanHat hat) => Image($"hat-{hat}", context =>
    {
        // A radius-15 head at y = −3 reaches only up to y = 12, so the clip hides most of it and
        // leaves the icon to what Head draws above it.
        var center = new Point(22, -3);
        Ball(context, center, 15);
        SnowmanArt.Head(context,
            new SnowmanLook(Hat: hat, Face: SnowmanFace.Classic, Arms: SnowmanArms.Sticks, Outfit: null),
            center, 15);
    });

    public static ImageSource Face(SnowmanFace face) => Image($"face-{face}", context =>
    {
        var center = new Point(19, 20);
        Ball(context, center, 16);
        SnowmanArt.Head(context,
            new SnowmanLook(Hat: null, Face: face, Arms: SnowmanArms.Sticks, Outfit: null),
            center, 16);
    });

    public static ImageSource Arms(SnowmanArms arms) => Image($"arms-{arms}", context =>
    {
        var center = new Point(20, 17);
        var look = new SnowmanLook(Hat: null, Face: SnowmanFace.Classic, Arms: arms, Outfit: null);
        // Back before the ball and Front after it layers the arms behind and in front of the body.
        SnowmanArt.Back(context, look, center, 11);
        Ball(context, center, 11);
        SnowmanArt.Front(context, look, center, 11);
    });

    public static ImageSource Outfit(SnowmanOutfit outfit) => Image($"outfit-{outfit}", context =>
    {
        var full = new SnowmanLook(Hat: null, Face: SnowmanFace.Classic, Arms: SnowmanArms.Sticks, Outfit: outfit);
        // The body spans y −3 to 27 and is clipped at the bottom; the head spans 22.5 to 42.5 and
        // overlaps the body's top.
        var body = new Point(21, 12);
        var head = new Point(21, 32.5);
        Ball(context, body, 15);
        SnowmanArt.Front(context, full with { }, body, 15);
        Ball(context, head, 10);
        SnowmanArt.Head(context, full, head, 10);
    });
}

/// <summary>
/// Holds only the card border and swaps that border's content on each Build.
/// </summary>
internal sealed class SnowmanCardView : Grid
{
    private enum Tab { Hat, Face, Arms, Outfit }

    private readonly string _line;
    private readonly Action<SnowmanLook> _changed;
    private readonly Action _close;
    private readonly Border _card;
    private readonly SendToFriendRow _send;
    private SnowmanLook _look;
    private Tab _tab;
    /// <summary>
    /// Kept across rebuilds until it dismisses itself, the tab changes, or the wardrobe reports
    /// All.
    /// </summary>
    private UnlockSheet? _sheet;
    private StackPanel _stack = null!;
    private static readonly Color Ink = CardParts.Ink;

    public SnowmanCardView(SnowmanLook look, string line, Action<SnowmanLook> changed, Func<string> send,
        Action close)
    {
        _send = new SendToFriendRow(send);
        _look = look;
        _line = line;
        _changed = changed;
        _close = close;
        _card = CardParts.Card(SnowmanCard.CardWidth, SnowmanCard.CardHeight, 16, SnowmanCard.Room);
        _card.ClipToBounds = true;
        Children.Add(_card);
        Build();
        ((UIElement)_stack).Measure(new Size(SnowmanCard.CardWidth - 2, double.PositiveInfinity));
        // Measured stack height plus 2, never below CardHeight: 301.3 gives 304, 250 gives 292. It
        // is taken once, on the default Hat tab, so taller content later is clipped.
        Fit = Math.Max(SnowmanCard.CardHeight, Math.Ceiling(((UIElement)_stack).DesiredSize.Height) + 2);
        _card.Height = Fit;
        Wardrobe.Shared.Changed += Unlocked;
        // Unsubscribing on unload stops the shared wardrobe from keeping this view alive and
        // rebuilding it.
        Unloaded += (_, _) => Wardrobe.Shared.Changed -= Unlocked;
        Wardrobe.Shared.Refresh(now: false);
    }

    public double Fit { get; }

    private static string Event(Tab tab) => tab switch
    {
        Tab.Hat => "hat",
        Tab.Face => "face",
        Tab.Arms => "body",
        _ => "clothes",
    };

    private void Unlocked()
    {
        if (Wardrobe.Shared.All) _sheet = null;
        Build();
    }

    /// <summary>
    /// Applies a pick, reports the new look and the tab and item, then rebuilds so the On marks
    /// follow.
    /// </summary>
    private void Update(string what, Func<SnowmanLook, SnowmanLook> change)
    {
        _look = change(_look);
        _changed(_look);
        Analytics.Capture("snowman dressed", new()
        {
            ["tab"] = Event(_tab),
            ["item"] = what,
        });
        Build();
    }

    private sealed record Item(string Id, string Group, string Title, ImageSource Icon, bool On, bool Locked,
        Func<SnowmanLook, SnowmanLook> Pick);

    private IEnumerable<Item> Items()
    {
        var wardrobe = Wardrobe.Shared;
        var text = Localized.L.DressUp;
        // Hat and outfit picks toggle, so tapping the worn hat sets Hat to null; face and arms
        // picks always set, so those can't be emptied. Locked means the shared wardrobe lacks the
        // item.
        return _tab switch
        {
            Tab.Hat => Enum.GetValues<SnowmanHat>().Select(hat => new Item(
                SnowmanLook.Raw(hat), "hat", text.Name(SnowmanLook.Raw(hat)), SnowmanIcons.Hat(hat),
                _look.Hat == hat, !wardrobe.Has(SnowmanLook.Item(hat)),
                look => look with { Hat = look.Hat is { } worn && worn == hat ? null : hat })),
            Tab.Face => Enum.GetValues<SnowmanFace>().Select(face => new Item(
                SnowmanLook.Raw(face), "face", text.Name(SnowmanLook.Raw(face)), SnowmanIcons.Face(face),
                _look.Face == face, !wardrobe.Has(SnowmanLook.Item(face)),
                look => look with { Face = face })),
            Tab.Arms => Enum.GetValues<SnowmanArms>().Select(arms => new Item(
                SnowmanLook.Raw(arms), "arms", text.Name(SnowmanLook.Raw(arms)), SnowmanIcons.Arms(arms),
                _look.Arms == arms, !wardrobe.Has(SnowmanLook.Item(arms)),
                look => look with { Arms = arms })),
            _ => Enum.GetValues<SnowmanOutfit>().Select(outfit => new Item(
                SnowmanLook.Raw(outfit), "outfit", text.Name(SnowmanLook.Raw(outfit)), SnowmanIcons.Outfit(outfit),
                _look.Outfit == outfit, !wardrobe.Has(SnowmanLook.Item(outfit)),
                look => look with { Outfit = look.Outfit is { } worn && worn == outfit ? null : outfit })),
        };
    }

    private void Build()
    {
        var text = Localized.L.DressUp;
        var round = new Grid();

        var stack = new StackPanel { Margin = new Thickness(16) };
        var head = new DockPanel();
        var closeButton = CardParts.Round("\uE711", 9, _close);
        closeButton.Margin = new Thickness(6, 0, 0, 0);
        // Right-docked children stack inward in add order: close at the far right, back beside it,
        // and the title fills the rest.
        DockPanel.SetDock(closeButton, Dock.Right);
        head.Children.Add(closeButton);
        var classic = _look == SnowmanLook.Classic;
        var back = CardParts.Round("\uE72C", 10, () =>
        {
            _look = SnowmanLook.Classic;
            _changed(_look);
            Analytics.Capture("snowman back to classic");
            Build();
        }, enabled: !classic);
        back.ToolTip = text.StartOver;
        DockPanel.SetDock(back, Dock.Right);
        head.Children.Add(back);
        var title = CardParts.Text(_line, 15, FontWeights.Bold, Ink, 1);
        title.TextTrimming = TextTrimming.CharacterEllipsis;
        head.Children.Add(title);
        stack.Children.Add(head);

        var tabs = new UniformGrid { Columns = 4 };
        foreach (Tab tab in Enum.GetValues<Tab>())
        {
            // The selected tab gets full opacity and a tinted pill, the others 0.65; the Viewbox
            // only shrinks long labels.
            var label = CardParts.Text(tab == Tab.Hat ? text.Hat : tab == Tab.Face ? text.Face : tab == Tab.Arms ? text.Body : text.Clothes, 12,
                FontWeights.SemiBold, Ink, _tab == tab ? 1 : 0.65);
            label.HorizontalAlignment = HorizontalAlignment.Center;
            var chip = new Border { Height = 26, CornerRadius = new CornerRadius(13), Background = _tab == tab ? Brand.Solid(Ink, 0.18) : Brushes.Transparent,
                Child = new Viewbox { StretchDirection = StretchDirection.DownOnly, Margin = new Thickness(4, 0, 4, 0), Child = label } };
            tabs.Children.Add(CardParts.Clickable(chip, () => { _tab = tab; _sheet = null; Build(); }));
        }
        stack.Children.Add(new Border
        {
            Margin = new Thickness(0, 12, 0, 0), Padding = new Thickness(3), CornerRadius = new CornerRadius(16),
            Background = Brand.Solid(Ink, 0.07), Child = tabs,
        });

        var grid = new UniformGrid { Columns = 4, Margin = new Thickness(-3, 8, -3, 0) };
        foreach (var item in Items())
            grid.Children.Add(CardParts.Chip(item.Title, item.Icon, SnowmanIcons.Side, item.On, item.Locked,
                () =>
                {
                    // A locked item that is already worn skips the sheet and goes through Update,
                    // so it can still be toggled off.
                    if (item.Locked && !item.On)
                    {
                        // The sheet key uses the item group, e.g. arms:Id, while analytics uses
                        // the tab's name, e.g. body:Id.
                        var key = $"{item.Group}:{item.Id}";
                        Analytics.Capture("locked item tapped", new()
                        {
                            ["object"] = "snowman",
                            ["item"] = $"{Event(_tab)}:{item.Id}",
                        });
                        _sheet = new UnlockSheet(key, item.Title, item.Icon, "snowman", () => { _sheet = null; Build(); });
                        Build();
                    }
                    else Update(item.Id, item.Pick);
                }));
        stack.Children.Add(grid);
        _stack = stack;
        // Set before the constructor measures this stack, so the 52 bottom margin counts toward
        // Fit.
        stack.Margin = new Thickness(16, 16, 16, 52);
        stack.ClipToBounds = true;
        round.Children.Add(stack);
        round.Children.Add(_send.Free());
        if (_sheet is not null)
        {
            // The reused sheet must leave its old grid first, since a WPF element can have only
            // one parent; added last, it draws above the card.
            if (_sheet.Parent is System.Windows.Controls.Panel parent) parent.Children.Remove(_sheet);
            round.Children.Add(_sheet);
        }
        _card.Child = round;
    }
}
