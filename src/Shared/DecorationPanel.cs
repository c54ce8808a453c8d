/*
 * Shows one decoration as a borderless, transparent, non-activating tool window that starts
 * click-through, and lets the user move, resize, turn, reshape or remove it with the mouse.
 * DecorationArt supplies the box, bitmaps, animated parts and alpha mask. Lay renders them for the
 * current screen scale and zoom, Place positions the art, remove button and grips inside a window
 * sized by Outer, and Move sets the native window rectangle. Down opens at most one gesture tuple
 * (_drag, _sizing, _turning or _pulling), Dragged updates the window from the pointer's screen
 * position, and Up clears it, updates Remembered and raises a callback only when something
 * changed. Owners drive hover and click-through through Hovered and IgnoresMouse, and can use
 * Solid to test whether a screen pixel lies on opaque art.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Input = System.Windows.Input;
using Shapes = System.Windows.Shapes;
using L = MeldaFen.Localized;

namespace MeldaFen;

sealed partial class DecorationPanel : Window
{
    /// <summary>
    /// Lowest and highest zoom, used to clamp both the constructor's zoom and corner-drag sizing;
    /// for example a requested zoom of 5 becomes 3.
    /// </summary>
    static readonly (double, double) Zooms = (0.5, 3);
    /// <summary>
    /// Default desired frame rate for the sway in Rock and for every Loop that passes no rate of
    /// its own.
    /// </summary>
    const int FrameRate = 24;

    /// <summary>
    /// _root is the window content; _rig holds the art and is scaled by _grow and turned by _spin;
    /// _sway sits inside _rig and rocks about the pivot through _rock.
    /// </summary>
    readonly Canvas _root = new(), _rig = new(), _sway = new();
    readonly Image _base = new();
    /// <summary>
    /// Pairs each image with its index in DecorationArt.Parts, so Lay can look the part up again
    /// when it re-renders.
    /// </summary>
    readonly List<(int, Image)> _moving = [];
    /// <summary>
    /// Indexed by the Side values, so grip i belongs to Side i in Place, Shown and SideAt.
    /// </summary>
    readonly FrameworkElement[] _grips = new FrameworkElement[5];
    readonly Border _button;
    readonly ScaleTransform _grow = new(1, 1);
    readonly RotateTransform _spin = new(), _rock = new();
    /// <summary>
    /// Random start in [0, 2), multiplied by each loop's duration in Loop, so separate panels begin
    /// their animations at different points of the cycle.
    /// </summary>
    readonly double _phase = Random.Shared.NextDouble() * 2;

    /// <summary>
    /// Starts true to match the WS_EX_TRANSPARENT bit that the constructor sets.
    /// </summary>
    bool _ignoresMouse = true;
    /// <summary>
    /// Pixels per point of the screen under the window's center, taken in CenterAt; 1 until then.
    /// </summary>
    public double Scale { get; private set; } = 1;
    (int, int, byte[])? _mask;
    public DecorationPanel(Decoration kind, Strand? wire, double zoom, double turn = 0)
    {
        Kind = kind;
        // Only lights keep a strand, passed through Fitted; every other kind has a null Wire.
        Wire = kind == Decoration.Lights ? wire?.Fitted : null;
        // Lights always use zoom 1 and no turn. Other kinds clamp the zoom and bring the turn into
        // [-π, π]; for example a turn of 4 rad becomes 4 - 2π ≈ -2.28.
        Zoom = kind == Decoration.Lights ? 1 : Math.Clamp(zoom, Zooms.Item1, Zooms.Item2);
        Turn = kind == Decoration.Lights ? 0 : Math.IEEERemainder(turn, Math.Tau);

        WindowStyle = WindowStyle.None;
        AllowsTransparency = true;
        ResizeMode = ResizeMode.NoResize;
        ShowInTaskbar = false;
        ShowActivated = false;
        Background = Brushes.Transparent;
        Title = "MeldaFen decoration";
        Content = _root;

        // The button must exist before Build, which adds it to _root.
        _button = MakeButton();
        Build();

        // EnsureHandle creates the native window before Show, so its extended style can be changed
        // and the hook attached now; all native calls use Handle.
        Handle = new WindowInteropHelper(this).EnsureHandle();
        // No activation on click, no taskbar or Alt+Tab entry as a tool window, and mouse input
        // passing through until IgnoresMouse is set false.
        var style = SnowNative.ExStyle(Handle) | SnowNativeConstants.WS_EX_NOACTIVATE
                  | SnowNativeConstants.WS_EX_TOOLWINDOW | SnowNativeConstants.WS_EX_TRANSPARENT;
        SnowballNative.SetWindowLongPtrW(Handle, SnowNativeConstants.GWL_EXSTYLE, (nint)style);
        // Message stops clicks from activating the window.
        HwndSource.FromHwnd(Handle)?.AddHook(Message);
        // After a DPI change, re-centers on the same pixel middle on a later dispatcher pass;
        // CenterAt then sees the new scale and re-lays the art.
        DpiChanged += (_, _) => Dispatcher.BeginInvoke(() => CenterAt(Middle(Bounds)));

        MouseLeftButtonDown += Down;
        MouseMove += Dragged;
        MouseLeftButtonUp += Up;
        // When capture is lost from outside (not through Up's own release), Up runs with a null
        // event, which ends any gesture but can never trigger removal.
        LostMouseCapture += (_, _) => { if (!_releasing) Up(null, null!); };
        // Right-click opens a one-item menu at once; Remove receives "menu" here and "button" from
        // the remove badge, so listeners can tell the two apart.
        MouseRightButtonUp += (_, e) =>
        {
            e.Handled = true;
            var menu = new MenuItem { Header = L.L.Decor.TakeDown };
            menu.Click += (_, _) => Remove?.Invoke("menu");
            new ContextMenu { Items = { menu }, PlacementTarget = _root, IsOpen = true };
        };
    }

    /// <summary>
    /// Raised by Up when a move drag actually moved the window.
    /// </summary>
    public Action? Moved { get; set; }
    /// <summary>
    /// Raised by Up when a corner drag changed Zoom or a pull changed the strand.
    /// </summary>
    public Action? Stretched { get; set; }
    public Action? Turned { get; set; }
    /// <summary>
    /// Raised by Down at the start of every press that is not on the remove button.
    /// </summary>
    public Action? Pressed { get; set; }
    public Action<string>? Remove { get; set; }
    /// <summary>
    /// Raised on mouse moves while no gesture is held, and after every gesture ends.
    /// </summary>
    public Action? Pointer { get; set; }
    /// <summary>
    /// Raised after every window move, including each step of a drag.
    /// </summary>
    public Action? Settle { get; set; }

    /// <summary>
    /// Center of a pixel rectangle as doubles; for example (10, 20, 31, 40) gives (20.5, 30).
    /// </summary>
    static Point Middle(RECT rect) => new((rect.Left + rect.Right) / 2.0, (rect.Top + rect.Bottom) / 2.0);
    public nint Handle { get; }
    public Decoration Kind { get; }
    public Strand? Wire { get; private set; }
    public double Zoom { get; private set; }
    public double Turn { get; private set; }
    /// <summary>
    /// Turn rounded to whole degrees; a Turn of π/4 gives 45.
    /// </summary>
    public int Degrees => (int)Math.Round(Turn * 180 / Math.PI);
    /// <summary>
    /// Window rectangle in physical pixels; only Move sets it.
    /// </summary>
    public RECT Bounds { get; private set; }
    public bool OverTaskbar { get; set; }
    /// <summary>
    /// Committed center in points. CenterAt skips it during a drag, so it changes only when a
    /// gesture ends or when the window is placed outside one.
    /// </summary>
    public Point Remembered { get; private set; }

    /// <summary>
    /// Empty until the window has been given a size by Move.
    /// </summary>
    public Rect PixelFrame => Bounds.Width > 0 ? new Rect(Bounds.Left, Bounds.Top, Bounds.Width, Bounds.Height) : Rect.Empty;

    public Point Center => DeskScreens.ToPoints(Middle(Bounds));
    /// <summary>
    /// Adds or clears WS_EX_TRANSPARENT, so clicks pass through the window while this is true.
    /// </summary>
    public bool IgnoresMouse
    {
        get => _ignoresMouse;
        set
        {
            // Skips the native calls when the value is unchanged.
            if (_ignoresMouse == value) return;
            _ignoresMouse = value;
            uint style = SnowNative.ExStyle(Handle);
            style = value ? style | SnowNativeConstants.WS_EX_TRANSPARENT
                          : style & ~SnowNativeConstants.WS_EX_TRANSPARENT;
            SnowballNative.SetWindowLongPtrW(Handle, SnowNativeConstants.GWL_EXSTYLE, (nint)style);
        }
    }

    bool _hovered;
    public bool Hovered
    {
        get => _hovered;
        set
        {
            // ShowHover runs only on a real change, so repeated sets do not restart the fades.
            if (_hovered == value) return;
            _hovered = value;
            ShowHover();
        }
    }

    /// <summary>
    /// Size in points, before Scale, of the upright box that holds the zoomed art box turned by
    /// Turn. For a 100×50 box at zoom 1 and Turn π/4, both sides are ceil(150 × 0.7071) = 107.
    /// </summary>
    Size Outer
    {
        get
        {
            Size box = DecorationArt.Box(Kind, Wire);
            double width = box.Width * Zoom, height = box.Height * Zoom;
            double cos = Math.Abs(Math.Cos(Turn)), sin = Math.Abs(Math.Sin(Turn));
            return new Size(Math.Ceiling(width * cos + height * sin),
                            Math.Ceiling(width * sin + height * cos));
        }
    }

    /// <summary>
    /// Answers WM_MOUSEACTIVATE with MA_NOACTIVATE so that clicks leave focus where it was; every
    /// other message is left unhandled.
    /// </summary>
    static nint Message(nint hwnd, int message, nint wParam, nint lParam, ref bool handled)
    {
        if (message != SnowNativeConstants.WM_MOUSEACTIVATE) return 0;
        handled = true;
        return SnowNativeConstants.MA_NOACTIVATE;
    }

    public void ShowBehind()
    {
        Show();
        // Unless it is meant to sit over the taskbar, the window is put back into the non-topmost
        // band after showing.
        if (!OverTaskbar) DeskNative.Order(Handle, DeskNative.HWND_NOTOPMOST);
    }

    /// <summary>
    /// Takes a center in points. It stores that point itself as Remembered afterwards, even during
    /// a drag, when CenterAt would leave Remembered alone.
    /// </summary>
    public void PlaceAt(Point center)
    {
        CenterAt(DeskScreens.ToPixels(center));
        Remembered = center;
    }

    /// <summary>
    /// Takes a center in pixels. The first call, or a move onto a screen whose scale differs by
    /// more than 0.001, re-renders through Lay. The size is Outer × Scale, rounded up, and the
    /// corner is rounded so the window centers on the given point. Example: Outer 107×107 at Scale
    /// 1.5 gives 161 pixels; a middle of (500, 300) gives left = round(419.5) = 420.
    /// </summary>
    public void CenterAt(Point middle)
    {
        DeskScreen screen = DeskScreens.AtPixel(middle.X, middle.Y);
        // Falls back to 1 when the screen reports no usable scale.
        double scale = screen.Scale > 0 ? screen.Scale : 1;
        if (Math.Abs(scale - Scale) > 0.001 || _drawnAt == 0)
        {
            Scale = scale;
            Lay();
        }
        Size outer = Outer;
        int width = (int)Math.Ceiling(outer.Width * Scale), height = (int)Math.Ceiling(outer.Height * Scale);
        int left = (int)Math.Round(middle.X - width / 2.0), top = (int)Math.Round(middle.Y - height / 2.0);
        Move(new RECT(left, top, left + width, top + height));
        // While dragging, Remembered stays at the old center until Up commits it.
        if (!Dragging) Remembered = DeskScreens.ToPoints(middle);
    }

    /// <summary>
    /// Every window resize or move goes through here, so Bounds and the native window never
    /// disagree; the z-order and activation are left unchanged.
    /// </summary>
    void Move(RECT rect)
    {
        Bounds = rect;
        SnowballNative.SetWindowPos(Handle, nint.Zero, rect.Left, rect.Top, rect.Width, rect.Height,
            SnowNativeConstants.SWP_NOACTIVATE | SnowNativeConstants.SWP_NOZORDER);
        Settle?.Invoke();
    }

    /// <summary>
    /// Builds the tree _root → hit rectangle, _rig → _sway → parts and base, then the button and
    /// the grips. Place relies on the hit rectangle being child 0.
    /// </summary>
    void Build()
    {
        RenderOptions.SetBitmapScalingMode(_rig, BitmapScalingMode.HighQuality);
        // The art is scaled by _grow first, then turned by _spin.
        _rig.RenderTransform = new TransformGroup { Children = { _grow, _spin } };
        _rig.Children.Add(_sway);
        _sway.RenderTransform = _rock;
        List<DecorationPart> parts = DecorationArt.Parts(Kind, Wire);
        for (int index = 0; index < parts.Count; index++)
            _moving.Add((index, Animate(new Image(), parts[index])));
        // Parts marked Behind are added before the base so they draw under it; all other parts are
        // added after it and draw on top.
        foreach (var (index, image) in _moving)
            if (parts[index].Behind) _sway.Children.Add(image);
        _sway.Children.Add(_base);
        foreach (var (index, image) in _moving)
            if (!parts[index].Behind) _sway.Children.Add(image);
        Rock();

        // A nearly clear fill (alpha 1/255) over the whole window, so the window takes mouse input
        // even where the art is fully transparent.
        _root.Children.Add(new Rectangle { Fill = SnowballPaint.Solid(1, 1, 1, 1.0 / 255), IsHitTestVisible = true });
        _root.Children.Add(_rig);
        _root.Children.Add(_button);
        for (int i = 0; i < _grips.Length; i++)
        {
            // The turn grip is 18 points wide; the other grips are 12.
            int size = i == (int)Side.Turn ? 18 : 12;
            Ellipse ball = new()
            {
                Width = size,
                Height = size,
                Fill = SnowballPaint.Solid(1, 1, 1, 0.95),
                Stroke = SnowballPaint.Solid(0.1, 0.24, 0.14, 1),
                StrokeThickness = 2
            };
            // The turn grip is the ball with a small arrow drawn on it, centered at 9 with radius
            // 3.9; the other grips are plain balls.
            _grips[i] = i == (int)Side.Turn ? new Canvas
            {
                Width = size, Height = size,
                Children = { ball, TurnArrow(SnowballPaint.Solid(0.1, 0.24, 0.14, 1), 9, 3.9, 1.7) }
            } : ball;
            // Grips start hidden; ShowHover fades in the ones that Shown allows.
            _grips[i].Opacity = 0;
            _root.Children.Add(_grips[i]);
        }
    }

    /// <summary>
    /// Tests a screen pixel against the art's alpha mask. It converts the pixel to a y-up offset
    /// from the window center in points, undoes the turn and the zoom, and moves the result to mask
    /// coordinates measured from the top-left. It then samples a 3×3 grid of points spaced 3 apart
    /// and returns true if any sample inside the mask has alpha above 60.
    /// </summary>
    public bool Solid(double x, double y)
    {
        (int width, int height, byte[] alpha) = _mask ??= DecorationArt.Mask(Kind, Wire);
        Size box = DecorationArt.Box(Kind, Wire), outer = Outer;
        double fx = (x - Bounds.Left) / Scale - outer.Width / 2;
        double fy = outer.Height / 2 - (y - Bounds.Top) / Scale;
        double cos = Math.Cos(Turn), sin = Math.Sin(Turn);
        // Inverse of the turn: rotating by -Turn in y-up space, then dividing by Zoom. At Turn 0
        // and Zoom 1, a click at the window center maps to roughly (box.Width/2, box.Height/2).
        double x0 = (fx * cos + fy * sin) / Zoom + box.Width / 2;
        double y0 = box.Height / 2 - (fy * cos - fx * sin) / Zoom;
        for (int dy = -3; dy <= 3; dy += 3)
            for (int dx = -3; dx <= 3; dx += 3)
            {
                int u = (int)x0 + dx, v = (int)y0 + dy;
                if (u >= 0 && v >= 0 && u < width && v < height && alpha[v * width + u] > 60) return true;
            }
        return false;
    }

    /// <summary>
    /// Left and Right pull the strand's ends, Middle pulls its sag, Corner resizes and Turn
    /// rotates; the values double as indexes into _grips.
    /// </summary>
    enum Side { Left, Right, Middle, Corner, Turn }
    /// <summary>
    /// Draws a clockwise arc of the given radius around (middle, middle), running from -50° to
    /// 260°, with a two-stroke arrowhead at the 260° end.
    /// </summary>
    static Shapes.Path TurnArrow(Brush color, double middle, double radius, double width)
    {
        Point On(double s, double r, double angle) =>
            new(s + r * Math.Cos(angle), s + r * Math.Sin(angle));
        const double mark = -50 * Math.PI / 180;
        const double end = 260 * Math.PI / 180;
        double arm = radius * 0.62;
        Point tip = On(middle, radius, mark), head = On(middle, radius, end);
        // along is the arc's tangent at the end and out_ is the outward radius; the two head
        // strokes meet at wing, pushed 0.55 arm along the tangent.
        Vector along = new(-Math.Sin(end), Math.Cos(end)), out_ = new(Math.Cos(end), Math.Sin(end));
        Point wing = head + along * arm * 0.55;

        PathGeometry figure = new();
        figure.Figures.Add(new PathFigure(tip, new PathSegment[]
        {
            new ArcSegment(head, new Size(radius, radius), 0, true, SweepDirection.Clockwise, true)
        }, false));
        figure.Figures.Add(new PathFigure(wing - along * arm + out_ * arm,
            new PathSegment[] { new LineSegment(wing, true), new LineSegment(wing - along * arm - out_ * arm, true) }, false));
        // Freezing makes the geometry read-only, so TurnCursor can reuse the Data.
        figure.Freeze();
        return new Shapes.Path
        {
            Data = figure, Stroke = color, StrokeThickness = width,
            StrokeStartLineCap = PenLineCap.Round, StrokeEndLineCap = PenLineCap.Round,
            StrokeLineJoin = PenLineJoin.Round
        };
    }

    /// <summary>
    /// Built once and shared by every panel in the process.
    /// </summary>
    static Input.Cursor? _turnCursor;
    /// <summary>
    /// Renders the arrow at 32×32 and writes it into an in-memory .cur file: the file header, one
    /// directory entry with its hotspot at the center, a 32-bit bitmap header, the pixel rows and
    /// an AND mask. Loading that file gives the cursor.
    /// </summary>
    static Input.Cursor TurnCursor()
    {
        if (_turnCursor != null) return _turnCursor;
        DrawingVisual shape = new();
        using (DrawingContext context = shape.RenderOpen())
        {
            Geometry arrow = TurnArrow(Brushes.Black, 16, 8, 1).Data;
            // The arrow is stroked twice, wide white first and narrow black on top, so it keeps an
            // outline on both dark and light backgrounds.
            foreach ((SolidColorBrush color, double width) in new[] { (Brushes.White, 5.5), (Brushes.Black, 2.4) })
                context.DrawGeometry(null, new Pen(color, width)
                    { StartLineCap = PenLineCap.Round, EndLineCap = PenLineCap.Round, LineJoin = PenLineJoin.Round }, arrow);
        }
        RenderTargetBitmap bitmap = new(32, 32, 96, 96, PixelFormats.Pbgra32);
        bitmap.Render(shape);
        byte[] pixels = new byte[32 * 32 * 4];
        // The render target is premultiplied, so it is converted to straight Bgra32 before
        // copying; the stride is 32 × 4 = 128 bytes.
        new FormatConvertedBitmap(bitmap, PixelFormats.Bgra32, null, 0).CopyPixels(pixels, 128, 0);

        using MemoryStream cursor = new();
        // leaveOpen is true, so the stream stays readable after the writer is disposed.
        using (BinaryWriter writer = new(cursor, System.Text.Encoding.ASCII, true))
        {
            // Image data size: a 40-byte header, 4096 bytes of color and a 128-byte one-bit mask,
            // 4264 in all.
            int image = 40 + pixels.Length + 32 * 32 / 8;
            // File header: reserved, type 2 (cursor), one image.
            writer.Write((short)0); writer.Write((short)2); writer.Write((short)1);
            // Entry: 32×32, no palette, reserved; the next two shorts are the hotspot (16, 16),
            // followed by the data size and its offset 22, which is 6 + 16 header bytes.
            writer.Write((byte)32); writer.Write((byte)32); writer.Write((short)0);
            writer.Write((short)16); writer.Write((short)16);
            writer.Write(image); writer.Write(22);
            // Bitmap header: size 40, width 32, and height 64, because the height counts the color
            // rows and the mask rows together.
            writer.Write(40); writer.Write(32); writer.Write(64);
            writer.Write((short)1); writer.Write((short)32);
            // No compression, then the size of the color data.
            writer.Write(0); writer.Write(pixels.Length);
            // Zero resolution and zero palette counts.
            writer.Write(0L); writer.Write(0L);
            // Bitmap rows are stored bottom-up, so copying starts from the last row.
            for (int y = 31; y >= 0; y--) writer.Write(pixels, y * 32 * 4, 128);
            writer.Write(new byte[32 * 32 / 8]);
        }
        // Rewinds so the Cursor constructor reads from the start.
        cursor.Position = 0;
        // If the stream is rejected, the Hand cursor is cached in its place, and no second attempt
        // is made.
        try { _turnCursor = new Input.Cursor(cursor); }
        catch (Exception) { _turnCursor = Input.Cursors.Hand; }
        return _turnCursor!;
    }

    /// <summary>
    /// Builds the round 18-point remove badge with a white cross; it starts invisible and only
    /// fades in on hover.
    /// </summary>
    static Border MakeButton()
    {
        Shapes.Path cross = new()
        {
            Data = Geometry.Parse("M6,6 L12,12 M12,6 L6,12"),
            Stroke = Brushes.White,
            StrokeThickness = 1.8,
            StrokeStartLineCap = PenLineCap.Round,
            StrokeEndLineCap = PenLineCap.Round
        };
        Border badge = new()
        {
            Width = 18, Height = 18, CornerRadius = new CornerRadius(9),
            Background = SnowballPaint.Solid(0.1, 0.1, 0.14, 0.82),
            BorderBrush = SnowballPaint.Solid(1, 1, 1, 0.9), BorderThickness = new Thickness(1.5),
            Opacity = 0,
            Child = new Canvas { Width = 18, Height = 18, Margin = new Thickness(-1.5), Children = { cross } }
        };
        return badge;
    }

    /// <summary>
    /// Re-renders the base and every part at Scale × Zoom so the bitmaps stay sharp, sizes _rig and
    /// _sway to the box, and moves the sway pivot and each part's transform centers to their
    /// anchors. It then clears the mask, stamps _drawnAt and calls Place. Art coordinates are y-up
    /// and offset by 12, so y is flipped against box.Height.
    /// </summary>
    void Lay()
    {
        Size box = DecorationArt.Box(Kind, Wire);
        double scale = Scale * Zoom;
        List<DecorationPart> parts = DecorationArt.Parts(Kind, Wire);
        _rig.Width = _sway.Width = box.Width;
        _rig.Height = _sway.Height = box.Height;
        (Point pivot, double _) = DecorationArt.Pivot(Kind, Wire);
        _rock.CenterX = pivot.X + 12;
        _rock.CenterY = box.Height - (pivot.Y + 12);
        Fill(_base, DecorationArt.Base(Kind, Wire, scale), box);
        foreach (var (index, image) in _moving)
        {
            DecorationPart part = parts[index];
            Fill(image, DecorationArt.Part(part, Kind, Wire, scale), box);
            // Each moving part scales and turns about its own anchor.
            if (image.RenderTransform is not TransformGroup group) continue;
            double cx = part.Anchor.X + 12, cy = box.Height - (part.Anchor.Y + 12);
            foreach (Transform transform in group.Children)
            {
                if (transform is ScaleTransform s) { s.CenterX = cx; s.CenterY = cy; }
                else if (transform is RotateTransform rot) { rot.CenterX = cx; rot.CenterY = cy; }
            }
        }
        _mask = null;
        // A nonzero _drawnAt tells CenterAt that the first Lay has been done.
        _drawnAt = Environment.TickCount64;
        Place();
    }

    /// <summary>
    /// The image is stretched to the box size in points whatever the bitmap's pixel size, so a
    /// bitmap rendered at a higher scale only adds sharpness.
    /// </summary>
    static void Fill(Image image, ImageSource source, Size box)
    {
        image.Source = source;
        image.Width = box.Width;
        image.Height = box.Height;
        image.Stretch = Stretch.Fill;
    }

    /// <summary>
    /// Positions everything inside the window without re-rendering. The root takes the Outer size,
    /// and the rig is centered and turned. The button and grips are placed in a y-up frame and then
    /// flipped to canvas coordinates.
    /// </summary>
    void Place()
    {
        Size box = DecorationArt.Box(Kind, Wire);
        Size art = DecorationArt.ArtSize(Kind, Wire);
        Size outer = Outer;
        double z = Zoom;

        _root.Width = outer.Width;
        _root.Height = outer.Height;
        Canvas.SetLeft(_root.Children[0], 0); // hit surface always fills the whole window
        if (_root.Children[0] is Rectangle hit) { hit.Width = outer.Width; hit.Height = outer.Height; }

        Canvas.SetLeft(_rig, (outer.Width - box.Width) / 2);
        Canvas.SetTop(_rig, (outer.Height - box.Height) / 2);
        _grow.CenterX = _spin.CenterX = box.Width / 2;
        _grow.CenterY = _spin.CenterY = box.Height / 2;
        // The sign is flipped because WPF angles turn clockwise on screen while Turn is
        // counterclockwise; Turn π/2 gives -90°.
        _spin.Angle = -Turn * 180 / Math.PI;
        // Cancels any hover or pop animation and sets the exact scale.
        SetGrow(Grown);

        Size flat = new(box.Width * z, box.Height * z);        // unrotated, unclipped image size
        double cos = Math.Cos(Turn), sin = Math.Sin(Turn);
        // Rotates a y-up point from the flat zoomed art about its center by Turn and moves it to
        // the window center. The result is still y-up, so callers flip it with outer.Height - y.
        Point Spun(double x, double y)                          // flat offset from center -> window point
        {
            double dx = x - flat.Width / 2, dy = y - flat.Height / 2;
            return new Point(outer.Width / 2 + dx * cos - dy * sin,
                             outer.Height / 2 + dx * sin + dy * cos);
        }
        Point At(double x, double y) => Spun(x * z, y * z);    // bake pixels (scaled) -> window

        // Non-light kinds have no Wire, so the default strand stands in here; their strand grips
        // are never shown.
        var (top, bottom) = DecorationArt.Ends(Wire ?? Strand.Lights);
        Point from = DecorationArt.Middle(Wire ?? Strand.Lights);
        // The remove button sits above the middle of the lights, or near the art's top-right corner otherwise.
        Point earRelative = Kind == Decoration.Lights
            ? new Point(outer.Width / 2, (12 + (top + bottom) / 2 + 6) * z)
            : Spun(Math.Min((12 + art.Width - 2) * z, flat.Width - 10),
                   Math.Min((12 + art.Height - 2) * z, flat.Height - 10));
        // 18-point frame centered on the ear point with y flipped; Down and Up hit-test the button
        // against it, inflated by 4.
        _buttonFrame = new Rect(earRelative.X - 9, outer.Height - earRelative.Y - 9, 18, 18);
        Canvas.SetLeft(_button, _buttonFrame.X);
        Canvas.SetTop(_button, _buttonFrame.Y);
        // Points in Side order: left end, right end, sag middle, then the bottom-right corner for
        // sizing and the top-left for turning. The min and max calls keep the corner and turn
        // grips inside the flat art by 7 and 9 points.
        Point[] points = { At(16, 12 + top + 1), At(12 + art.Width - 4, 12 + bottom + 1), At(12 + from.X, 12 + from.Y),
                           Spun(Math.Min((12 + art.Width) * z, flat.Width - 7), Math.Max(12 * z, 7)),
                           Spun(Math.Max(12 * z, 9), Math.Min((12 + art.Height) * z, flat.Height - 9)) };
        for (int i = 0; i < _grips.Length; i++)
        {
            Canvas.SetLeft(_grips[i], points[i].X - _grips[i].Width / 2);
            Canvas.SetTop(_grips[i], outer.Height - points[i].Y - _grips[i].Height / 2);
        }
    }

    /// <summary>
    /// Center of grip i in canvas coordinates, read back from the positions Place stored.
    /// </summary>
    Point Grip(int i) => new(Canvas.GetLeft(_grips[i]) + _grips[i].Width / 2,
                             Canvas.GetTop(_grips[i]) + _grips[i].Height / 2);
    /// <summary>
    /// Zoom, enlarged by 4% while hovered, except for lights and during a corner drag; Zoom 2
    /// hovered gives 2.08.
    /// </summary>
    double Grown => Zoom * (_hovered && Kind != Decoration.Lights && _sizing == null ? 1.04 : 1);

    /// <summary>
    /// Lights show the Left, Right and Middle grips; every other kind shows Corner and Turn.
    /// </summary>
    bool Shown(int grip) => Kind == Decoration.Lights ? grip < (int)Side.Corner : grip >= (int)Side.Corner;
    Rect _buttonFrame;

    /// <summary>
    /// Swings the art about the pivot in a decaying pattern: full swing, back by 75%, then 45% and
    /// 20%, then at rest from 42% of the cycle to its end. Each panel picks a random 11–17 s cycle
    /// and starts at a random point within it. A pivot angle of 0.1 rad gives keyframes 0, -5.73°,
    /// 4.30°, -2.58°, 1.15°, 0, 0.
    /// </summary>
    void Rock()
    {
        double degrees = DecorationArt.Pivot(Kind, Wire).Item2 * 180 / Math.PI;
        // A zero or negative pivot angle means no sway.
        if (degrees <= 0) return;
        double[] angles = { 0, degrees, -degrees * 0.75, degrees * 0.45, -degrees * 0.2, 0, 0 };
        double[] at = { 0, 0.08, 0.17, 0.26, 0.34, 0.42, 1 };
        double span = 11 + Random.Shared.NextDouble() * 6;
        DoubleAnimationUsingKeyFrames keys = new()
        {
            Duration = TimeSpan.FromSeconds(span),
            RepeatBehavior = RepeatBehavior.Forever
        };
        SineEase ease = new() { EasingMode = EasingMode.EaseInOut };
        for (int i = 0; i < angles.Length; i++)
            keys.KeyFrames.Add(new EasingDoubleKeyFrame(-angles[i], KeyTime.FromPercent(at[i]), ease));
        keys.BeginTime = TimeSpan.FromSeconds(-Random.Shared.NextDouble() * span);
        Timeline.SetDesiredFrameRate(keys, FrameRate);
        _rock.BeginAnimation(RotateTransform.AngleProperty, keys);
    }

    /// <summary>
    /// Gives every image scale, rotate and translate transforms in that order, which Lay needs, and
    /// starts the looping animations that suit the part's motion; other motions get the transforms
    /// but no animation.
    /// </summary>
    Image Animate(Image image, DecorationPart part)
    {
        ScaleTransform scaler = new(1, 1);
        RotateTransform turner = new();
        TranslateTransform lifter = new();
        image.RenderTransform = new TransformGroup { Children = { scaler, turner, lifter } };
        switch (part.Motion)
        {
            case DecorationMotion.Blink:
                // Blink stays lit for 42% of 1.8 s, dims to 0.12 until 92%, then relights;
                // part.Value staggers it as a delay.
                Loop(image, UIElement.OpacityProperty, new[] { 1, 1, 0.12, 0.12, 1.0 }, 1.8, new[] { 0, 0.42, 0.5, 0.92, 1.0 }, part.Value, rate: 20);
                break;
            case DecorationMotion.Flicker:
                Loop(scaler, ScaleTransform.ScaleYProperty, new[] { 1.0, 1.1, 0.93, 1.06, 0.96, 1 }, 1.1);
                Loop(scaler, ScaleTransform.ScaleXProperty, new[] { 1.0, 0.93, 1.04, 0.97, 1 }, 0.9);
                Loop(turner, RotateTransform.AngleProperty, new[] { 0.0, -2.864788975654116, 2.291831180523293, -1.7188733853924696, 1.1459155902616465, 0 }, 1.7);
                break;
            case DecorationMotion.Glow:
                // Here part.Value is the cycle length, whereas Blink, Blaze and Spark use it as a
                // delay.
                Loop(image, UIElement.OpacityProperty, new[] { 0.65, 1, 0.75, 0.95, 0.65 }, part.Value, rate: 12);
                break;
            case DecorationMotion.Steam:
                // Steam fades in and out while rising 7 points, since a negative Y moves up; both
                // loops share the 2.8 s cycle so they stay in step.
                Loop(image, UIElement.OpacityProperty, new[] { 0.0, 0.9, 0 }, 2.8, rate: 15);
                Loop(lifter, TranslateTransform.YProperty, new[] { 2.0, -5 }, 2.8, rate: 15);
                break;
            case DecorationMotion.Blaze:
                // Blaze uses stronger and faster loops than Flicker, each delayed by part.Value.
                Loop(scaler, ScaleTransform.ScaleYProperty, new[] { 1.0, 1.14, 0.9, 1.08, 0.94, 1 }, 0.8, delay: part.Value);
                Loop(scaler, ScaleTransform.ScaleXProperty, new[] { 1.0, 0.9, 1.06, 0.95, 1 }, 0.65, delay: part.Value);
                Loop(turner, RotateTransform.AngleProperty, new[] { 0.0, -3.437746770784939, 2.864788975654116, -2.291831180523293, 1.7188733853924696, 0 }, 1.3, delay: part.Value);
                break;
            case DecorationMotion.Spark:
                Loop(image, UIElement.OpacityProperty, new[] { 0.0, 1, 0.8, 0 }, 1.6, delay: part.Value);
                // Spark rises 54 points per 1.6 s cycle, from 14 to -40, with a small sideways
                // wobble.
                Loop(lifter, TranslateTransform.YProperty, new[] { 14.0, -40 }, 1.6, delay: part.Value);
                Loop(lifter, TranslateTransform.XProperty, new[] { 0.0, 4.0, -3, 2 }, 1.6, delay: part.Value);
                break;
        }
        return image;
    }

    /// <summary>
    /// Starts a forever-repeating linear keyframe loop. Key times come from times, or are spread
    /// evenly when times is null; five values give 0, 0.25, 0.5, 0.75 and 1, and a single value
    /// gives 0. If times is given, it needs as many entries as values.
    /// </summary>
    void Loop(IAnimatable target, DependencyProperty property, double[] values, double duration,
              double[]? times = null, double delay = 0, int rate = FrameRate)
    {
        DoubleAnimationUsingKeyFrames keys = new()
        {
            Duration = TimeSpan.FromSeconds(duration),
            RepeatBehavior = RepeatBehavior.Forever
        };
        for (int i = 0; i < values.Length; i++)
        {
            double at = times != null ? times[i] : values.Length == 1 ? 0 : (double)i / (values.Length - 1);
            keys.KeyFrames.Add(new LinearDoubleKeyFrame(values[i], KeyTime.FromPercent(at)));
        }
        // Because _phase can reach 2, the modulo keeps the offset below one cycle. For example
        // _phase 1.3, duration 2.8 and no delay give 3.64 % 2.8 = 0.84 s.
        double offset = (_phase * duration + delay) % duration; // already running, never at rest at first
        keys.BeginTime = TimeSpan.FromSeconds(-offset);
        Timeline.SetDesiredFrameRate(keys, rate);
        target.BeginAnimation(property, keys);
    }

    /// <summary>
    /// Passing null removes the running animations first; otherwise an animated value would
    /// override the local value set below.
    /// </summary>
    void SetGrow(double value)
    {
        _grow.BeginAnimation(ScaleTransform.ScaleXProperty, null);
        _grow.BeginAnimation(ScaleTransform.ScaleYProperty, null);
        _grow.ScaleX = _grow.ScaleY = value; // exact, so the window fits the art
    }

    /// <summary>
    /// Fades the button, and the grips that Shown allows, in or out over 0.15 s, animates the hover
    /// growth, and shows a hand cursor while hovered. _grow stays animated until Place calls
    /// SetGrow again.
    /// </summary>
    void ShowHover()
    {
        Duration fade = new(TimeSpan.FromSeconds(0.15));
        _button.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(_hovered ? 1 : 0, fade));
        for (int i = 0; i < _grips.Length; i++)
            _grips[i].BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(_hovered && Shown(i) ? 1 : 0, fade));
        double value = Grown;
        _grow.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(value, fade));
        _grow.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(value, fade));
        Cursor = _hovered ? Input.Cursors.Hand : null;
    }

    public void PopIn()
    {
        // Springs from 20% of Zoom up to Zoom with one elastic overshoot, over 0.55 s.
        DoubleAnimation grow = new(0.2 * Zoom, Zoom, new Duration(TimeSpan.FromSeconds(0.55)))
            { EasingFunction = new ElasticEase { Oscillations = 1, Springiness = 4, EasingMode = EasingMode.EaseOut } };
        _grow.BeginAnimation(ScaleTransform.ScaleXProperty, grow);
        _grow.BeginAnimation(ScaleTransform.ScaleYProperty, grow);
    }

    /// <summary>
    /// Shrinks the art to 10%, fades the art, button and grips over 0.2 s, and runs done when the
    /// art's fade completes. Mouse input passes through at once, while the fade is still playing.
    /// </summary>
    public void PopOut(Action done)
    {
        Duration time = new(TimeSpan.FromSeconds(0.2));
        _button.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0, time));
        foreach (FrameworkElement grip in _grips) grip.BeginAnimation(UIElement.OpacityProperty, new DoubleAnimation(0, time));
        _grow.BeginAnimation(ScaleTransform.ScaleXProperty, new DoubleAnimation(Zoom * 0.1, time));
        _grow.BeginAnimation(ScaleTransform.ScaleYProperty, new DoubleAnimation(Zoom * 0.1, time));
        var fade = new DoubleAnimation(0, time);
        fade.Completed += (_, _) => done();
        _rig.BeginAnimation(UIElement.OpacityProperty, fade);
        IgnoresMouse = true;
    }

    /// <summary>
    /// Pointer position in screen pixels, which stays valid while the window moves under the
    /// pointer.
    /// </summary>
    static Point Pointing() => new(DeskNative.Cursor().X, DeskNative.Cursor().Y);

    /// <summary>
    /// Captures the mouse so moves and the release reach this window even outside it. It then picks
    /// one gesture by where the press lands: the button (only while hovered), the corner grip, the
    /// turn grip, a strand grip, or else a move. The gesture's start state goes into its tuple.
    /// </summary>
    void Down(object sender, MouseButtonEventArgs e)
    {
        Point point = e.GetPosition(_root);
        CaptureMouse();
        if (_hovered && Rect.Inflate(_buttonFrame, 4, 4).Contains(point)) { _pressingButton = true; return; }

        Pressed?.Invoke();
        // SideAt only returns grips that are shown, so Corner and Turn occur only for non-light
        // kinds and the strand grips only for lights.
        if (SideAt(point) is Side.Corner)
        {
            _sizing = (Pointing(), Bounds, Zoom);
            Cursor = Input.Cursors.SizeNWSE;
            return;
        }
        if (SideAt(point) is Side.Turn)
        {
            Point center = Middle(Bounds);
            _turning = (center, Angle(center, Pointing()), Turn);
            Cursor = TurnCursor();
            return;
        }
        if (SideAt(point) is { } side)
        {
            // The original and current strands start equal; Up compares them to decide whether to
            // raise Stretched.
            Strand fixedWire = Wire ?? Strand.Lights;
            _pulling = (side, Pointing(), Bounds, fixedWire, fixedWire);
            Cursor = Input.Cursors.Cross;
            return;
        }
        // Pulled stays false until the pointer passes the threshold in Dragged, so a plain click
        // neither moves the window nor raises Moved.
        _drag = (Pointing(), Middle(Bounds), false);
        Cursor = Input.Cursors.SizeAll;
    }

    /// <summary>
    /// With no gesture held, it raises Pointer and, while hovered, picks the cursor for what lies
    /// under the pointer. During a gesture, it works from screen pixels relative to the press.
    /// </summary>
    void Dragged(object sender, MouseEventArgs e)
    {
        if (!Dragging)
        {
            Pointer?.Invoke();
            if (!_hovered) return;
            Point at = e.GetPosition(_root);
            Cursor = SideAt(at) is { } grip
                ? grip switch { Side.Corner => Input.Cursors.SizeNWSE, Side.Turn => TurnCursor(), _ => Input.Cursors.Cross }
                : _buttonFrame.Contains(at) ? Input.Cursors.Arrow : Input.Cursors.Hand;
            return;
        }
        Point now = Pointing();

        if (_turning is var (pivot, pressed, began))
        {
            // New turn = turn at press + change in the pointer's angle about the fixed pixel
            // center; pressing right of center and moving straight above adds π/2.
            Spin(began + Angle(pivot, now) - pressed);
        }
        else if (_sizing is var (press, frame, first))
        {
            Size box = DecorationArt.Box(Kind, Wire);
            // Both rightward and downward drags enlarge the art, measured in points against the
            // box's width plus height. For a 100×50 box at Scale 1, a drag of (+30, +15) gives 45
            // / 150 = 0.3, so zoom 1 becomes 1.3.
            double dragged = ((now.X - press.X) / Scale + (now.Y - press.Y) / Scale) / (box.Width + box.Height);
            double value = Math.Clamp(first * (1 + dragged), Zooms.Item1, Zooms.Item2);
            // Changes of 0.004 or less are ignored, which saves redundant window moves.
            if (Math.Abs(value - Zoom) <= 0.004) return;
            Zoom = value;
            Size outer = Outer;
            // The top-left corner stays where it was at the press, so the window grows right and
            // down.
            Move(new RECT(frame.Left, frame.Top,
                          frame.Left + (int)Math.Ceiling(outer.Width * Scale),
                          frame.Top + (int)Math.Ceiling(outer.Height * Scale)));
            // Only Place runs while dragging; Up re-renders with Lay once the zoom is final.
            Place();
        }
        else if (_pulling is (Side held, var origin, var bounds, var start, var current))
        {
            // The pulled end follows the drag from the strand as it was at the press.
            double dx = (now.X - origin.X) / Scale, dy = -(now.Y - origin.Y) / Scale;
            // Each step starts from the strand as it was at the press, so the changes are totals
            // since the press rather than added up step by step.
            Strand wire = start;
            // Values within `within` of zero snap to 0, others round to whole numbers; Snap(5.4,
            // 6) = 0 and Snap(7.6, 6) = 8.
            static double Snap(double value, double within) => Math.Abs(value) < within ? 0 : Math.Round(value);
            // Height of the end that is not being pulled: the right end when pulling Left, the
            // left end otherwise.
            double Fixed(Strand wire) => held == Side.Left ? DecorationArt.Ends(wire).Item2 : DecorationArt.Ends(wire).Item1;
            // Pulling an end changes the length and that end's rise. Pulling the middle down
            // deepens the dip, and moving it sideways shifts the sag by twice the pointer's
            // motion.
            wire = held switch
            {
                Side.Left => start with { Length = start.Length - dx, Rise = start.Rise - dy },
                Side.Right => start with { Length = start.Length + dx, Rise = start.Rise + dy },
                _ => start with { Dip = start.Dip - dy, Shift = start.Shift + 2 * dx }
            };
            wire = wire.Fitted;
            wire = new Strand(Math.Round(wire.Length),
                Snap(wire.Dip, 6),
                Snap(wire.Rise, 8), Snap(wire.Shift, 8));
            // The largest change in any field compared with the strand already shown.
            double motion = Math.Max(Math.Max(Math.Abs(wire.Length - current.Length), Math.Abs(wire.Dip - current.Dip)),
                Math.Max(Math.Abs(wire.Rise - current.Rise), Math.Abs(wire.Shift - current.Shift)));
            // Skips a step that changes nothing. Steps smaller than 2 also wait, unless the dip is
            // 0 or the length is at its minimum.
            if (motion < 2 && (motion <= 0 || (wire.Dip != 0 && wire.Length != Strand.Lengths.Item1))) return;

            // The current strand is kept for the next comparison and for Up.
            _pulling = _pulling.Value with { Current = wire };
            Wire = wire;
            Size outer = Outer;
            int width = (int)Math.Ceiling(outer.Width * Scale), height = (int)Math.Ceiling(outer.Height * Scale);
            // The fixed end holds still: right edge for a pull on the left end, left edge otherwise.
            int left = held == Side.Left ? bounds.Right - width : bounds.Left;
            // The bottom follows the fixed end's height.
            int bottom = bounds.Bottom + (int)Math.Round((Fixed(wire) - Fixed(start)) * Scale);
            // Re-renders for the new strand, so that Outer below and the bitmaps both match it
            // before the window moves.
            Lay();
            // The bottom shifts by the fixed end's change in height times Scale, so that end stays
            // put on screen; a change of 2 at Scale 1.5 moves the bottom by 3 pixels.
            Move(new RECT(left, bottom - height, left + width, bottom));
        }
        else if (_drag is (var anchor, var middle, var pulled))
        {
            double dx = now.X - anchor.X, dy = now.Y - anchor.Y;
            // The move starts only after the pointer travels more than 2 points, measured in
            // pixels as 2 × Scale.
            if (!pulled && Math.Sqrt(dx * dx + dy * dy) > 2 * Scale)
                _drag = _drag.Value with { Pulled = true };
            if (_drag.Value.Pulled)
                CenterAt(new Point(middle.X + dx, middle.Y + dy));
        }
    }

    /// <summary>
    /// Angle of the pointer about the center, with screen y flipped so counterclockwise is positive
    /// like Turn; the result lies in (-π, π].
    /// </summary>
    static double Angle(Point center, Point at) => Math.Atan2(center.Y - at.Y, at.X - center.X);
    /// <summary>
    /// Brings the angle into [-π, π] and snaps anything within 5° back to 0. It then resizes the
    /// window to the new Outer around the pixel center fixed at the press and re-places the art.
    /// </summary>
    void Spin(double angle)
    {
        if (_turning is not var (center, _, _)) return;
        double value = Math.IEEERemainder(angle, Math.Tau);
        if (Math.Abs(value) < 5 * Math.PI / 180) value = 0; // settle square again
        if (value == Turn) return;
        Turn = value;
        Size outer = Outer;
        int width = (int)Math.Ceiling(outer.Width * Scale), height = (int)Math.Ceiling(outer.Height * Scale);
        int left = (int)Math.Round(center.X - width / 2.0), top = (int)Math.Round(center.Y - height / 2.0);
        Move(new RECT(left, top, left + width, top + height));
        Place();
    }

    // Set while releasing capture here, so the LostMouseCapture handler does not run Up a second time.
    bool _releasing;
    /// <summary>
    /// Ends whichever gesture is held, and commits Remembered and raises one callback when that
    /// gesture changed something. With a null event (capture lost), it releases nothing and never
    /// removes.
    /// </summary>
    void Up(object? sender, MouseButtonEventArgs? e)
    {
        // The flag keeps the LostMouseCapture handler from re-entering Up during this release.
        if (e != null && IsMouseCaptured) { _releasing = true; ReleaseMouseCapture(); _releasing = false; }
        if (_pressingButton)
        {
            _pressingButton = false;
            // Removes only if the release is still over the inflated button, so sliding off before
            // releasing cancels.
            if (e != null && Rect.Inflate(_buttonFrame, 4, 4).Contains(e.GetPosition(_root))) Remove?.Invoke("button");
            return;
        }
        if (_turning is { } turned)
        {
            _turning = null;
            // Item3 is Turn at the press; Turned is raised only if it changed.
            if (turned.Item3 != Turn) { Remembered = Center; Turned?.Invoke(); }
            Cursor = _hovered ? Input.Cursors.Hand : null;
            Pointer?.Invoke();
            return;
        }
        if (_sizing is var (_, _, first))
        {
            _sizing = null;
            // The corner drag only re-placed the stretched bitmaps, so they are re-rendered here
            // at the final zoom.
            if (first != Zoom) { Lay(); Remembered = Center; Stretched?.Invoke(); }
            Cursor = _hovered ? Input.Cursors.Hand : null;
            Pointer?.Invoke();
            return;
        }
        if (_pulling is var (_, _, _, started, ended))
        {
            _pulling = null;
            // Remembered is committed even when the strand did not change; Stretched is raised
            // only when it did.
            Remembered = Center;
            if (ended != started) Stretched?.Invoke();
            Cursor = _hovered ? Input.Cursors.Hand : null;
            Pointer?.Invoke();
            return;
        }
        // Only a drag that passed the threshold counts as a move.
        bool pulled = _drag is { Pulled: true };
        _drag = null;
        Cursor = _hovered ? Input.Cursors.Hand : null;
        if (pulled) { Remembered = Center; Moved?.Invoke(); }
        Pointer?.Invoke();
    }

    /// <summary>
    /// Set by a press on the remove button and cleared by the next Up.
    /// </summary>
    bool _pressingButton;
    (Point, Point, bool Pulled)? _drag;                      // press point, center at press, moved so far
    (Point, RECT, double)? _sizing;                          // corner-drag: press point, bounds, zoom at press
    (Point, double, double)? _turning;                       // turn-drag: pivot, its angle at press, Turn at press
    (Side, Point, RECT, Strand, Strand Current)? _pulling;   // side-pull: which end, press point, bounds, original, current
    /// <summary>
    /// TickCount64 at the last Lay; 0 until Lay first runs, which makes CenterAt lay the art out.
    /// </summary>
    double _drawnAt;

    /// Moving, sizing, turning or pulling: a press that is still held.
    public bool Dragging => _drag != null || _sizing != null || _turning != null || _pulling != null;

    /// <summary>
    /// Returns the first shown grip, in Side order, whose center lies within 14 points across and
    /// 16 points down or up of the point, so an earlier grip wins where two overlap; null if none.
    /// </summary>
    Side? SideAt(Point point)
    {
        for (int i = 0; i < _grips.Length; i++)
            if (Shown(i))
            {
                Point grip = Grip(i);
                if (Math.Abs(point.X - grip.X) < 14 && Math.Abs(point.Y - grip.Y) < 16) return (Side)i;
            }
        return null;
    }
}
