using System.Diagnostics;
using System.Numerics;
using System.Windows.Input;

namespace MeldaFen;

/// <summary>Christmas trees grown by double-clicking anywhere on the screen.</summary>
/// <remarks>
/// A tree stands on any ledge — desktop, window or taskbar — and rides along with it. Each is
/// its own tiny window, so it can never be covered.
/// </remarks>
internal sealed class ChristmasTrees
{
    // Falling feels better a little brisker than weight.
    private const double Gravity = 2500;

    // Read the shelves a little thicker than they are, so a tree sitting on the shelf
    // reads as STANDING on it rather than poking straight through it.
    private const double Sink = 1;

    // At most this many trees at once.
    private const int MostTrees = 3;

    // A tree takes three strikes of a snowball to fell.
    private const int ExtraClicks = 3;

    // How often the yard is remembered.
    private const double RememberEvery = 6;

    // How long a tree waits on the dock for the screen under it before it goes to the yard.
    private const double DockWait = 6;

    // How long a tree waits for its window to come back before it goes to the yard.
    private const double WindowWait = 180;

    // How close a remembered window must sit to be taken for the same one.
    private const double SameSpot = 60;

    // How the pair of lights on a lit tree flash.
    private const double BlinkEvery = 0.8;

    // How far a press moves before it is lifting rather than clicking.
    private const double PressedMoves = 4;
    private const int Swings = 3;

    // How thick the falling pine comes out on the screen that felled it.
    private const float FelledSnow = 24;

    // The id the screens give a taskbar. It is no window, and must not be remembered
    // as one.
    private const long GroundId = long.MaxValue;

    private readonly SnowballFeed _feed;
    private readonly List<Tree> _trees = [];
    private readonly TreeMemory _memory = new();

    private List<SavedTree> _waiting = [];
    private double _waitingSince;
    private double _waitCheckedAt;

    private Dictionary<TreeShelfKey, TreeShelf> _shelves = [];
    private bool _running;

    private int _refused;
    private double _rememberedAt;

    // The pair of lights on a lit tree shuts off for a moment every so often
    private double _blinkAt;
    private int _blinkGroup;

    private Held? _pressed;
    private TreeCard? _card;
    private Tree? _cardTree;

    // Where the mouse was at the last frame, for when the screens cannot say.
    private SnowballVector _pointer;

    // Where a tree in transit is held right now.
    private SnowballVector? _carryPoint;

    public ChristmasTrees(SnowballFeed feed) => _feed = feed;

    private static double Now => (double)Stopwatch.GetTimestamp() / Stopwatch.Frequency;

    /// <summary>The shelves the screens will tell us about, each watched for moving.</summary>
    public void Read(IReadOnlyList<TreeShelf> list)
    {
        Dictionary<TreeShelfKey, TreeShelf> all = [];
        // A later shelf with the same key replaces an earlier one.
        foreach (TreeShelf shelf in list) all[shelf.Key] = shelf;
        _shelves = all;
    }

    public bool Ready => _running && _shelves.Count > 0;

    public void Start(double now)
    {
        // Starting twice does not reload the saved trees.
        if (_running) return;
        _running = true;
        _waiting = _memory.Load();
        _waitingSince = now;
        _rememberedAt = now;
        _blinkAt = now;
    }

    public void Stop()
    {
        if (!_running) return;
        // Saved before the shelves are cleared, since Remember saves nothing without shelves.
        Remember();
        _running = false;
        CloseCard();
        _pressed = null;
        foreach (Tree tree in _trees) tree.Panel.Close();
        _trees.Clear();
        _waiting = [];
        _shelves = [];
    }

    /// <summary>Growing a new tree on a shelf of the screen the mouse is on.</summary>
    public void Grow()
    {
        if (!_running || _shelves.Count == 0) return;

        // Three at once is plenty. So this stops and says so rather than filling the yard.
        if (_trees.Count(tree => !tree.Felling) + _waiting.Count >= MostTrees)
        {
            _refused++;
            // Every third refusal in a row shows the snowman and starts the count over. The first
            // and second open a card with different lines.
            if (_refused >= 3)
            {
                _refused = 0;
                TreeLimitSnowman.Visit();
            }
            else if (_trees.LastOrDefault(tree => !tree.Felling && !tree.Doomed) is { } last)
                OpenCard(last, _refused == 1 ? Localized.L.Tree.ThreesPlenty : Localized.L.Tree.StillThree);
            return;
        }

        _refused = 0;

        if (PlantingSpot() is not { } spot) return;

        TreeLook look = new();
        // The seed lies in [1, 2^32). Its low bit picks the tree's blink phase.
        Tree tree = Make(look, (ulong)Random.Shared.NextInt64(1, 1L << 32),
            new SnowballVector(spot.At, spot.Shelf.Top - Sink));
        tree.Support = spot.Shelf.Key;
        // Across is kept relative to the shelf's middle, so the tree follows the shelf when it
        // moves.
        tree.Across = spot.At - spot.Shelf.Middle;

        // A little soft growth on the way up, the way trees have always come.
        tree.Growth = 0.01;
        Stand(tree);
        OpenCard(tree);

        // Zero makes the next frame that may save do so, without waiting out RememberEvery.
        _rememberedAt = 0;
    }

    /// <summary>A new tree with its own window, standing at its foot.</summary>
    private Tree Make(TreeLook look, ulong seed, SnowballVector foot)
    {
        Tree tree = new(look, seed, foot);
        tree.Panel.View.Pressed = () => Press(tree);
        tree.Panel.View.Released = Release;
        _trees.Add(tree);

        tree.Panel.Stand(foot, tree.Shape, false, false);
        Dress(tree);
        tree.Panel.OrderFront();
        return tree;
    }

    /// <summary>Putting the lights and the trim on a tree, which new trees and recoloured ones both need.</summary>
    private void Dress(Tree tree)
    {
        tree.Panel.View.Dress(tree.Look, tree.Shape, tree.Seed, tree.Scale);
        tree.Panel.View.Pose(tree.Tilt, tree.Growth);
        // The phase is the blink group plus the seed's low bit, mod 2, so odd and even seeds show
        // opposite lights. Group 0 with an odd seed gives 1.
        tree.Panel.View.Blink((_blinkGroup + (int)(tree.Seed & 1)) % 2);
    }

    /// <summary>Which shelf a new tree is grown on, and where along it.</summary>
    private (TreeShelf Shelf, double At)? PlantingSpot()
    {
        SnowballVector location = SnowballScreens.Pointer() ?? _pointer;
        List<TreeShelf> ledges = [.. _shelves.Values.Where(shelf => shelf.Ground)];

        // The ledge the mouse is on, so the tree lands on the screen that was double-clicked,
        // not simply the first one.
        TreeShelf? shelf = ledges.FirstOrDefault(shelf => location.X >= shelf.MinX && location.X <= shelf.MaxX && shelf.Shown)
                       ?? ledges.FirstOrDefault(shelf => shelf.Shown)
                       ?? ledges.FirstOrDefault();
        if (shelf is null) return null;

        // A tree must leave some of its ledge clear on either side of it.
        double half = new TreeShape(new TreeLook().Level).Half;
        // For example, a half of 40 leaves 70 clear at each end.
        double edge = half + 30;

        // The desk of the same screen.
        _shelves.TryGetValue(new TreeShelfKey(shelf.Key.Screen, 0), out TreeShelf? desk);

        // The stretches of the ledge either side of the desk, else the desk itself,
        // else the whole ledge.
        List<(TreeShelf Shelf, double From, double To)> strips = [];
        if (desk != null)
        {
            // The strip left of the desk is added only if it is longer than edge. With shelf MinX
            // 0, desk MinX 200 and edge 70, it runs from 70 to 130.
            if (desk.MinX - edge - shelf.MinX > edge)
                strips.Add((shelf, shelf.MinX + edge, desk.MinX - edge));
            if (shelf.MaxX - edge - desk.MaxX > edge)
                strips.Add((shelf, desk.MaxX + edge, shelf.MaxX - edge));
            // The desk itself is used only when it is wider than 2·edge.
            if (strips.Count == 0 && desk.MaxX - desk.MinX > 2 * edge)
                strips.Add((desk, desk.MinX + edge, desk.MaxX - edge));
        }
        if (strips.Count == 0) strips.Add((shelf, shelf.MinX + edge, shelf.MaxX - edge));

        // Several throws, keeping the one furthest from the trees already standing.
        (TreeShelf Shelf, double At, double Clear)? best = null;
        // With no trees standing, every throw scores MaxValue, so the first one is kept.
        for (int tries = 0; tries < 16; tries++)
        {
            (TreeShelf Shelf, double From, double To) strip = strips[Random.Shared.Next(strips.Count)];
            double at = SnowballRandom.In(strip.From, strip.To);
            // Only horizontal distance counts, against trees on every screen.
            double clear = _trees.Count == 0 ? double.MaxValue : _trees.Min(tree => Math.Abs(tree.Foot.X - at));
            if (best is null || clear > best.Value.Clear) best = (strip.Shelf, at, clear);
        }
        return best is { } pick ? (pick.Shelf, pick.At) : null;
    }

    // ---------- Per frame ----------

    /// <summary>One frame of moving, growing and blinking.</summary>
    public void Step(double now, double dt)
    {
        if (!_running) return;

        // Trees remembered from last time wait for their windows.
        if (_waiting.Count != 0) BringBack(now);

        // The pair of lights on a lit tree blinks now and then
        bool blink = now >= _blinkAt;
        if (blink)
        {
            _blinkAt = now + BlinkEvery;
            _blinkGroup = 1 - _blinkGroup;
        }

        if (_trees.Count != 0)
        {
            SnowballVector pointer = SnowballScreens.Pointer() ?? _pointer;
            _pointer = pointer;

            // A press whose release was never heard is let go once the button has been up
            // for a quarter of a second.
            Held? held = _pressed;
            // Held.At is taken from Now at the press, so the frame's now must use the same clock.
            if (held != null && now - held.At > 0.25 && !SnowballScreens.LeftButtonDown())
                Release(held.Tree);

            foreach (Tree tree in _trees)
            {
                Move(tree, pointer, dt);
                Swing(tree, dt);
                if (blink && tree.Look.Has(TreeTrim.Lights) && !tree.Hidden)
                    tree.Panel.View.Blink((_blinkGroup + (int)(tree.Seed & 1)) % 2);

                // The topper is what a tree is grabbed by, so it is the only part the mouse
                // may touch, and only once the tree has grown.
                bool topper = !tree.Hidden && !tree.Doomed && tree.Growth >= 1
                           && tree.Shape.Contains(pointer.X - tree.Foot.X, pointer.Y - tree.Foot.Y, tree.Look.Topper);

                // The last flag is true over the topper or while held, so a held tree keeps the
                // mouse even when the pointer slips off the topper.
                tree.Panel.Stand(tree.Foot, tree.Shape, tree.Hidden, topper || _pressed?.Tree == tree);
            }

            // A fallen tree has left the screen, and its window with it
            foreach (Tree tree in _trees) if (tree.Felling && tree.Growth <= 0) tree.Panel.Close();
            _trees.RemoveAll(tree => tree.Felling && tree.Growth <= 0);
        }

        Remember(now);
    }

    /// <summary>Taking hold of a tree with the left button.</summary>
    private void Press(Tree tree)
    {
        if (tree.Doomed) return;
        if (SnowballScreens.Pointer() is not { } pointer) return;
        _pressed = new Held(tree, tree.Foot - pointer, pointer, Now);
    }

    /// <summary>Letting go: a click if the tree was not actually lifted, else dropped and left to fall.</summary>
    private void Release()
    {
        if (_pressed is not { } held) return;
        Release(held.Tree);
    }

    private void Release(Tree tree)
    {
        Held? held = _pressed;
        // A release meant for another tree, or one already handled, is ignored.
        if (held is null || held.Tree != tree) return;
        _pressed = null;

        // Not lifted, so it was a click.
        if (!held.Lifted)
        {
            // Picker is asked only about grown trees. A click it does not take toggles this tree's
            // card.
            if (tree.Growth >= 1 && Picker?.Invoke(tree.Id) == true) return;
            if (_cardTree == tree) CloseCard();
            else OpenCard(tree);
            return;
        }

        // A throw keeps 20% of its sideways speed and 30% of any downward speed, and loses any
        // upward speed. For example, (1000, 500) becomes (200, 0) and (1000, -500) becomes (200,
        // -150).
        tree.Velocity = new SnowballVector(tree.Velocity.X * 0.2, Math.Min(tree.Velocity.Y, 0) * 0.3);
        Mouse.OverrideCursor = null;
    }

    /// <summary>What a tree does with itself: be carried, ride its shelf, or fall and land somewhere.</summary>
    private void Move(Tree tree, SnowballVector pointer, double dt)
    {
        if (Carried(tree)) return;

        SnowballVector before = tree.Foot;
        if (_pressed is { } held && held.Tree == tree)
        {
            if (!held.Lifted && SnowballVector.Distance(pointer, held.Start) > PressedMoves)
            {
                held.Lifted = true;
                tree.Support = null;
                CloseCard();

                // In front of everything for as long as it is held.
                tree.Panel.OrderFront();
                Mouse.OverrideCursor = Cursors.Hand;
            }
            if (held.Lifted)
            {
                tree.Foot = pointer + held.Offset;
                // Blends 60% of the previous velocity with 40% of this frame's movement. Moving 10
                // in 0.016 s from rest gives 0.4 · 625 = 250.
                tree.Velocity = tree.Velocity * 0.6 + (tree.Foot - before) / dt * 0.4;

                tree.Hidden = false;
                return;
            }
        }

        if (tree.Support is not { } key)
        {
            Drop(tree, dt);
            return;
        }
        // A taskbar tree under the spot of its screen's shown desk lets go here. Drop then puts it
        // on the desk, because a desk catches it even from below.
        if (!_shelves.TryGetValue(key, out TreeShelf? shelf) || shelf.Jumped
            || (shelf.Ground && UnderTaskbar(key, shelf.Middle + tree.Across)))
        {
            // The ledge is gone, or jumped away
            tree.Support = null;
            return;
        }

        tree.Foot = new SnowballVector(shelf.Middle + tree.Across, shelf.Top - Sink);

        // Carried the way the ledge is, so the tree rides with its window
        if (dt > 0) tree.Velocity = shelf.Velocity;

        // A shelf that is not shown, or blocked where the tree stands, hides it.
        tree.Hidden = !shelf.Shown || shelf.Blocked(tree.Foot.X);

        // The window moved out from under it
        if (tree.Foot.X < shelf.MinX || tree.Foot.X > shelf.MaxX) tree.Support = null;
    }

    private void Drop(Tree tree, double dt)
    {
        tree.Velocity.Y -= Gravity * dt;
        SnowballVector before = tree.Foot;
        tree.Foot += tree.Velocity * dt;
        tree.Hidden = false;

        // Kept over the nearest taskbar rather than out over the middle of nowhere
        List<TreeShelf> taskbars = [.. _shelves.Values.Where(shelf => shelf.Ground)];
        double foot = tree.Foot.X;
        TreeShelf? bar = taskbars.MinBy(shelf => Distance(foot, shelf));
        // A falling tree stays 8 inside the nearest taskbar's ends, never beyond every screen.
        if (bar != null) tree.Foot.X = Math.Min(Math.Max(tree.Foot.X, bar.MinX + 8), bar.MaxX - 8);

        // The highest ledge this tree's foot has now come down onto
        TreeShelf? shelf = null;
        foreach (TreeShelf each in _shelves.Values)
        {
            // Taskbars are skipped here and caught only by the fallback below.
            if (!each.Shown || each.Ground) continue;
            if (tree.Foot.X < each.MinX || tree.Foot.X > each.MaxX) continue;

            // A doomed tree lands on nothing but a desk or a taskbar.
            if (tree.Doomed && each.Key.Id != 0) continue;

            double top = each.Top - Sink;
            // Only shelves the foot crossed from above during this frame catch it, so a tree falls
            // past ledges it starts below. A desk (id 0) catches it wherever the foot is.
            if (before.Y < top - 0.5 && each.Key.Id != 0) continue;
            if (tree.Foot.Y > top || each.Blocked(tree.Foot.X)) continue;
            // On equal tops the first shelf found wins.
            if (top > (shelf?.Top ?? double.MinValue) - Sink) shelf = each;
        }
        // A taskbar catches the tree only once the foot is at or below its top.
        shelf ??= taskbars.FirstOrDefault(shelf => tree.Foot.X >= shelf.MinX && tree.Foot.X <= shelf.MaxX && tree.Foot.Y <= shelf.Top - Sink);
        if (shelf is null) return;

        double speed = -tree.Velocity.Y;
        tree.Foot.Y = shelf.Top - Sink;
        tree.Velocity = SnowballVector.Zero;
        tree.Support = shelf.Key;
        tree.Across = tree.Foot.X - shelf.Middle;

        // Landing hard sets it wobbling
        tree.TiltSpeed += SnowballRandom.In(-1, 1) * Math.Min(speed / 900, 2);

        _rememberedAt = 0;
    }

    private bool UnderTaskbar(TreeShelfKey ground, double x)
    {
        TreeShelfKey key = new(ground.Screen, 0);
        return _shelves.TryGetValue(key, out TreeShelf? shelf) && shelf.Shown && x >= shelf.MinX && x <= shelf.MaxX;
    }

    private static double Distance(double x, TreeShelf shelf)
    {
        if (x < shelf.MinX) return shelf.MinX - x;
        if (x > shelf.MaxX) return x - shelf.MaxX;
        return 0;
    }

    /// <summary>A little sway when a tree is lifted, and it growing and falling over.</summary>
    private void Swing(Tree tree, double dt)
    {
        bool lifted = _pressed is { } held && held.Tree == tree && held.Lifted;
        // The lean is clamped to ±0.17. A sideways speed of -900 leans 0.1.
        double lean = lifted
            ? Math.Max(-.17, Math.Min(.17, -tree.Velocity.X / 9000))
            : 0;

        bool changed = false;
        if (tree.Felling)
        {
            tree.Fell += dt;
            // The tilt eases in quadratically and reaches 0.55 times FallWay at Fell 0.35. After
            // 0.3 s the tree shrinks at 5 a second, so a full tree is gone at about 0.5 s.
            tree.Tilt = tree.FallWay * Math.Min(.55, Math.Pow(tree.Fell / .35, 2) * .55);
            if (tree.Fell > .3) tree.Growth = Math.Max(0, tree.Growth - dt * 5);
            changed = true;
        }
        else if (tree.Growth < 1)
        {
            tree.Growth = Math.Min(1, tree.Growth + dt * 2.6);
            changed = true;
        }

        // It wobbles about until it is still again, rather than stopping mid-swing
        if (lifted || Math.Abs(tree.Tilt) > .0008 || Math.Abs(tree.TiltSpeed) > .004)
        {
            if (!tree.Felling)
            {
                // A damped spring toward the lean, with stiffness 170 and damping 11. While
                // felling, the tilt comes from the fall instead.
                tree.TiltSpeed += (-170 * (tree.Tilt - lean) - 11 * tree.TiltSpeed) * dt;
                tree.Tilt += tree.TiltSpeed * dt;
            }
            changed = true;
        }
        else if (tree.Tilt != 0)
        {
            tree.Tilt = 0;
            tree.TiltSpeed = 0;
            changed = true;
        }

        if (!changed) return;

        // Growing overshoots a little before it settles; falling shrinks straight down.
        double grow = Math.Min(1, tree.Growth);
        double reach = tree.Felling
            ? grow
            : grow >= 1 ? 1 : 1 + 2.6 * Math.Pow(grow - 1, 3) + 1.6 * Math.Pow(grow - 1, 2);
        // Never posed below 0.01.
        tree.Panel.View.Pose(tree.Tilt, Math.Max(0.01, reach));
    }

    // ---------- The yard ----------

    /// <summary>The screen a point falls on, else the nearest one, if any.</summary>
    private Frame? ScreenAt(SnowballVector point)
    {
        // Every taskbar, reaching from just above it down
        List<Frame> screens = [.. _shelves.Values.Where(shelf => shelf.Ground)
            .Select(shelf => new Frame(shelf.MinX, shelf.Top - 5, shelf.MaxX - shelf.MinX, 10000))];
        foreach (Frame screen in screens)
            if (screen.Contains(point.X, point.Y)) return screen;
        // If the point is on no taskbar frame, the screen whose centre is horizontally nearest is
        // used.
        return screens.Count == 0 ? null : screens.MinBy(rect => Math.Abs(rect.X + rect.Width / 2 - point.X));
    }

    // ---------- The card ----------

    private void OpenCard(Tree tree, string line = null!)
    {
        // Only one card is open at a time.
        CloseCard();
        Frame screen = ScreenAt(tree.Foot) is { } on
            ? TreeScreens.At(new SnowballVector(on.X + on.Width / 2, on.Y + 10)).Item2
            : TreeScreens.Primary().Item2;

        TreeCard card = new(tree.Look, line,
            look => Restyle(tree, look),
            () => Chop(tree),
            () =>
            {
                string? sent = Sender?.Invoke(tree.Id);
                if (sent == null) CloseCard();
                return sent;
            },
            CloseCard);
        card.Beside(tree.Foot, tree.Shape, screen);
        card.Open();

        _card = card;
        _cardTree = tree;
    }

    private void CloseCard()
    {
        _card?.Close();
        _card = null;
        _cardTree = null;
    }

    private void Restyle(Tree tree, TreeLook look)
    {
        if (!_trees.Contains(tree)) return;
        bool grew = look.Level != tree.Look.Level;
        tree.Look = look;

        if (grew)
        {
            // Reshaped, and a little soft bounce on the way up
            tree.Shape = new TreeShape(look.Level);
            // Restood because the new shape changes the window's size.
            tree.Panel.Stand(tree.Foot, tree.Shape, tree.Hidden, false);
            tree.TiltSpeed += 1.4;
        }

        Dress(tree);
        _rememberedAt = 0;
    }

    private void Chop(Tree tree)
    {
        CloseCard();
        if (!_trees.Contains(tree)) return;
        tree.Doomed = true;

        // A doomed tree no longer stays on a window: it falls off and comes to rest on the
        // desk or the taskbar below.
        if (tree.Support is { } key && _shelves.TryGetValue(key, out TreeShelf? shelf)
            && !shelf.Ground && key.Id != 0)
            tree.Support = null;
    }

    /// <summary>Dooming the newest tree, unless one is doomed already.</summary>
    public bool DoomNewest()
    {
        // True when a tree is already doomed, without dooming another.
        if (_trees.Any(tree => tree.Doomed && !tree.Felling)) return true;
        Tree? tree = _trees.LastOrDefault(tree => !tree.Felling && !tree.Hidden)
                  ?? _trees.LastOrDefault(tree => !tree.Felling);
        if (tree is null) return false;

        Chop(tree);
        return true;
    }

    /// <summary>Every doomed tree is good again.</summary>
    public void Spare()
    {
        foreach (Tree tree in _trees.Where(tree => tree.Doomed && !tree.Felling))
        {
            tree.Doomed = false;
            tree.Chops = 0;
        }
    }

    /// <summary>The doomed tree the yeti should aim at, once it stands on something and has grown.</summary>
    public Yeti.Target? Doomed => _trees.FirstOrDefault(each => each.Doomed && !each.Felling && each.Support is { } && each.Growth >= 1) is { } tree
        ? new Yeti.Target([(new SnowballVector(tree.Foot.X, tree.Foot.Y + tree.Shape.Height * 0.3), tree.Shape.TrunkHalf + 24)], true, false) { Chop = true }
        : null;

    /// <summary>One snowball hit on the doomed tree; the last one fells it.</summary>
    public void Chopped(double x)
    {
        if (_trees.FirstOrDefault(tree => tree.Doomed && !tree.Felling) is not { } doomed) return;

        doomed.Chops++;
        // FallWay is -1 when the hit lands left of the foot and 1 otherwise. Every hit also kicks
        // the tilt that way.
        doomed.FallWay = x < doomed.Foot.X ? -1 : 1;
        doomed.TiltSpeed += doomed.FallWay * 1.8;
        if (doomed.Chops < ExtraClicks) return;

        doomed.Felling = true;
        _rememberedAt = 0;

        // A burst of snow where it fell, on the screen it stood on.
        if (doomed.Hidden) return;
        if (ScreenAt(doomed.Foot) is not { } screen) return;
        // Relative to the screen's origin, 30% up the tree.
        Vector2 onScreen = new(
            (float)(doomed.Foot.X - screen.MinX),
            (float)(doomed.Foot.Y - screen.MinY + doomed.Shape.Height * 0.3));
        _feed.Publish(new SnowBurst(onScreen, FelledSnow, Vector2.Zero), new Frame(screen.MinX, screen.MinY, 1, 1));
    }

    // ---------- Remembering ----------

    /// <summary>Saving the trees now and then, but only while none is held or in the air.</summary>
    private void Remember(double now)
    {
        if (now - _rememberedAt < RememberEvery) return;

        // A carried tree has no support, so it also holds off saving, just as a falling one does.
        if (_pressed != null || _trees.Any(tree => tree.Support is null && !tree.Felling) || _shelves.Count == 0) return;

        _rememberedAt = now;
        Remember();
    }

    /// <summary>
    /// A desk (id 0) and a taskbar are no windows, so they have no owner to ask about.
    /// </summary>
    private static bool IsWindow(long id) => id != GroundId && id != 0;

    private void Remember()
    {
        if (_shelves.Count == 0) return;

        // Which window belongs to which program, asked once for every window a tree stands on
        Dictionary<long, string> owners = SnowmanMemory.Owners(_trees.Select(tree => tree.Support)
            .OfType<TreeShelfKey>().Select(key => key.Id).Where(IsWindow));

        // Trees still waiting for their windows are kept in the file rather than dropped.
        List<SavedTree> keep = [.. _waiting];

        // Nothing is saved while any tree stands where it cannot be written down.
        foreach (Tree tree in _trees)
        {
            if (tree.Felling) continue;
            // Returning here leaves the file as last saved. One tree that cannot be placed stops
            // the whole save, not just its own entry.
            if (tree.Support is not { } key || !_shelves.TryGetValue(key, out TreeShelf? shelf)) return;
            byte[] wrapper = [];
            if (key.Id == 0 || shelf.Ground)
                keep.Add(new SavedTree(shelf.Ground ? SavedPlace.Ground : SavedPlace.Dock,
                    0, "", 0, 0, key.Screen.X, key.Screen.Y, tree.Foot.X, tree.Look, tree.Seed, wrapper, 0));
            else if (owners.TryGetValue(key.Id, out string? owner))
                keep.Add(new SavedTree(SavedPlace.Window, key.Id, owner, shelf.Middle, shelf.Top,
                    key.Screen.X, key.Screen.Y, tree.Foot.X - shelf.Middle, tree.Look, tree.Seed, wrapper, 0));
            else return;
        }
        _memory.Save(keep);
    }

    /// <summary>Standing a remembered tree back up once its place is on screen again.</summary>
    private void BringBack(double now)
    {
        // Checked at most every quarter of a second.
        if (_shelves.Count == 0 || now - _waitCheckedAt < 0.25) return;
        _waitCheckedAt = now;
        double waited = now - _waitingSince;

        Dictionary<long, string> owners = _waiting.Any(saved => saved.Place == SavedPlace.Window)
            ? SnowmanMemory.Owners(_shelves.Keys.Select(key => key.Id).Where(IsWindow))
            : [];

        List<SavedTree> waiting = [];
        foreach (SavedTree saved in _waiting)
        {
            if (Spot(saved, owners, waited) is { } on) Stand(saved, on);
            else waiting.Add(saved);
        }
        _waiting = waiting;
    }

    private TreeShelf? Spot(SavedTree saved, Dictionary<long, string> owners, double waited)
    {
        SnowballVector origin = new(saved.ScreenX, saved.ScreenY);

        switch (saved.Place)
        {
            case SavedPlace.Ground:
                // A ground tree goes straight back to the yard.
                return Yard(origin);
            case SavedPlace.Dock:
                if (!_shelves.TryGetValue(new TreeShelfKey(origin, 0), out TreeShelf? bar))
                {
                    // A dock tree waits up to DockWait seconds for its desk before the yard takes
                    // it.
                    if (waited > DockWait) return Yard(origin);
                    return null;
                }
                return bar;
        }

        if (DeskThings.Behind) return Yard(origin);

        foreach (TreeShelf shelf in _shelves.Values)
        {
            // The same window id counts only while the same program still owns it.
            if (shelf.Key.Id != saved.Id) continue;
            if (!owners.TryGetValue(saved.Id, out string? owner) || owner != saved.Owner) continue;
            return shelf;
        }

        // Otherwise the nearest window of the same program within SameSpot in both middle and top.
        // Middles 30 apart and tops 20 apart score 50.
        TreeShelf? nearest = _shelves.Values
            .Where(shelf => {
                if (shelf.Ground || shelf.Key.Id == 0) return false;
                return owners.TryGetValue(shelf.Key.Id, out string? owner)
                    && owner == saved.Owner
                    && Math.Abs(shelf.Middle - saved.Middle) < SameSpot
                    && Math.Abs(shelf.Top - saved.Top) < SameSpot;
            })
            .MinBy(shelf => Math.Abs(shelf.Middle - saved.Middle) + Math.Abs(shelf.Top - saved.Top));
        if (nearest != null) return nearest;

        // A null keeps the tree waiting for a later check.
        return waited > WindowWait ? Yard(origin) : null;
    }

    /// <summary>A yard to stand on: the taskbar of the screen the tree was on, else whichever is there.</summary>
    private TreeShelf? Yard(SnowballVector origin)
    {
        // With no taskbar at all, null keeps the tree waiting.
        return _shelves.TryGetValue(new TreeShelfKey(origin, GroundId), out TreeShelf? shelf)
            ? shelf
            : _shelves.Values.FirstOrDefault(shelf => shelf.Ground);
    }

    private void Stand(SavedTree saved, TreeShelf shelf)
    {
        double at = saved.Across;
        // A window tree was saved with Across measured from its window's middle, so the middle is
        // added back. If it ends in the yard, the saved middle restores its old x; for example,
        // Across -20 and saved middle 900 give 880. Dock and ground trees saved their foot x
        // itself.
        if (saved.Place == SavedPlace.Window) at += shelf.Ground ? saved.Middle : shelf.Middle;
        // Kept 8 inside the shelf's ends.
        at = Math.Min(Math.Max(at, shelf.MinX + 8), shelf.MaxX - 8);

        Tree tree = Make(saved.Look ?? new TreeLook(), saved.Seed, new SnowballVector(at, shelf.Top - Sink));
        tree.Support = shelf.Key;
        tree.Across = at - shelf.Middle;
        Dress(tree);
    }

    private static void Stand(Tree tree)
    {
        tree.Panel.Stand(tree.Foot, tree.Shape, false, false);
        tree.Panel.View.Pose(0, tree.Growth);
    }

    /// <summary>Asked first when a grown tree is clicked; true when the click was taken.</summary>
    public Func<int, bool>? Picker { get; set; }

    /// <summary>Asked when the card sends a tree away; null closes the card.</summary>
    public Func<int, string?>? Sender { get; set; }

    /// <summary>
    /// Holding a tree in transit at the carry point, with no support and no fall.
    /// </summary>
    private bool Carried(Tree tree)
    {
        if (!tree.Carried) return false;
        // Without a carry point the tree stays where it was.
        if (_carryPoint is { } at) tree.Foot = at;
        tree.Support = null;
        tree.Velocity = SnowballVector.Zero;
        tree.Hidden = false;
        return true;
    }

    /// <summary>Every tree standing grown and settled, neither doomed, felling nor in transit.</summary>
    public IReadOnlyList<OutboxTree> Standing =>
        _trees.Where(tree => !tree.Felling && !tree.Doomed && !tree.Carried && tree.Growth >= 1)
            .Select(tree => new OutboxTree(tree.Id, new SentTree(tree.Look, tree.Seed, [], 0), tree.Foot.X))
            .ToList();

    /// <summary>Taking the pine away, shrinking out of sight where it stands.</summary>
    public void Take(int id)
    {
        Tree? tree = _trees.FirstOrDefault(tree => tree.Id == id && !tree.Felling);
        if (tree is null) return;

        CloseCard();
        tree.Felling = true;
        tree.FallWay = 0;
        // Starting at 0.3 skips the tilt and begins shrinking at once. With FallWay 0 it shrinks
        // straight down in about 0.2 s.
        tree.Fell = 0.3;
        _rememberedAt = 0;
    }

    /// <summary>Holding a tree in transit at a point, or none.</summary>
    public void Carry(int? id, SnowballVector? point = null)
    {
        _carryPoint = point;
        foreach (Tree tree in _trees)
        {
            // At most one tree is carried. A null id puts every carried tree down.
            bool carried = id is { } match && tree.Id == match;
            if (carried == tree.Carried) continue;
            tree.Carried = carried;
            if (carried)
            {
                CloseCard();
                tree.Panel.OrderFront();
            }
        }
    }

    /// <summary>Raising a tree's window to the front again.</summary>
    public void Raise(int id) => _trees.FirstOrDefault(tree => tree.Id == id)?.Panel.OrderFront();

    /// <summary>Putting a pine in transit under the given point.</summary>
    public int? Board(SentTree sent, SnowballVector point)
    {
        if (!_running) return null;
        Tree tree = Make(sent.Look, sent.Seed, point);
        tree.Carried = true;
        _carryPoint = point;
        Dress(tree);
        tree.Panel.OrderFront();
        return tree.Id;
    }

    /// <summary>Making a pine disappear at once.</summary>
    public void Vanish(int id)
    {
        Tree? tree = _trees.FirstOrDefault(tree => tree.Id == id && !tree.Felling);
        if (tree is null) return;
        CloseCard();
        tree.Felling = true;
        tree.FallWay = 0;
        // With growth already zero it is removed on the next frame.
        tree.Fell = 1;
        tree.Growth = 0;
        _rememberedAt = 0;
    }

    /// <summary>A pine from elsewhere, put down on the taskbar of the screen where it arrived.</summary>
    public bool Plant(SentTree sent, double x, Frame screen)
    {
        // Only the taskbar of the arrival screen takes it; there is no other fallback.
        if (!_running || !_shelves.TryGetValue(new TreeShelfKey(new SnowballVector(screen.MinX, screen.MinY), GroundId), out TreeShelf? shelf)) return false;

        double half = new TreeShape(sent.Look.Level).Half;
        double spot = Math.Min(Math.Max(x, shelf.MinX + half + 8), shelf.MaxX - half - 8);

        // Stepped aside a few times from any tree already standing where it would land.
        for (int step = 0; step < 6; step++)
        {
            // Clear means more than half plus 60% of the other tree's half. With halves 40 and 50
            // that is 70, and the step lands 76 beyond the blocking tree.
            Tree? blocking = _trees.FirstOrDefault(tree => !tree.Felling && Math.Abs(tree.Foot.X - spot) < half + tree.Shape.Half * 0.6);
            if (blocking is null) break;
            double side = blocking.Foot.X <= spot ? 1 : -1;
            spot = Math.Min(Math.Max(blocking.Foot.X + side * (half + blocking.Shape.Half * 0.6 + 6), shelf.MinX + half + 8), shelf.MaxX - half - 8);
        }

        Tree tree = Make(sent.Look, sent.Seed, new SnowballVector(spot, shelf.Top - Sink));
        tree.Support = shelf.Key;
        tree.Across = spot - shelf.Middle;
        tree.Growth = 0.01;
        Dress(tree);
        _rememberedAt = 0;

        Analytics.Capture("tree arrived by train");
        return true;
    }

    private sealed class Tree
    {
        /// <summary>
        /// Ids count up from 1 for the life of the process and are never reused.
        /// </summary>
        private static int _count;

        public readonly ulong Seed;
        public TreeLook Look;
        public TreeShape Shape;
        public SnowballVector Foot;
        public TreeShelfKey? Support;
        public double Across;
        public bool Hidden;
        public double Tilt;
        public double TiltSpeed;
        public bool Felling;
        public double Fell;
        public bool Doomed;
        public int Chops;
        public bool Carried;
        public readonly int Id = ++_count;
        public readonly TreePanel Panel = new();
        public SnowballVector Velocity = SnowballVector.Zero;
        public double Growth = 1;
        public double FallWay = 1;

        public Tree(TreeLook look, ulong seed, SnowballVector foot)
        {
            Look = look;
            Seed = seed;
            Foot = foot;
            Shape = new TreeShape(look.Level);
        }

        public double Scale => Panel.Scale;
    }

    /// <summary>What is being held when the button goes down on a tree.</summary>
    private sealed class Held(Tree tree, SnowballVector offset, SnowballVector start, double at)
    {
        public readonly Tree Tree = tree;
        public readonly SnowballVector Offset = offset;
        public readonly SnowballVector Start = start;
        public readonly double At = at;
        /// <summary>
        /// Set once the pointer moves more than PressedMoves from where it was pressed.
        /// </summary>
        public bool Lifted;
    }
}
