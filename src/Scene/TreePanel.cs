using System.Windows.Media;

namespace MeldaFen
{
    /// The tree's own window: it stands at the tree's foot and hands presses to its view.
    internal sealed class TreePanel : SnowballWindow
    {
        protected override bool OnDesk => true;

        public TreeView View { get; }

        public TreePanel() : this(new TreeView()) { }

        private TreePanel(TreeView view) : base(view, 10, 10)
        {
            View = view;
            // Capture keeps the button-up coming to this window even when the pointer leaves it
            // mid-drag.
            MouseLeftButtonDown += (_, _) => { CaptureMouse(); View.Pressed?.Invoke(); };
            MouseLeftButtonUp += (_, _) => { ReleaseMouseCapture(); View.Released?.Invoke(); };
            // Covers capture taken away without a button-up. Releasing capture also raises this,
            // so Released must tolerate being raised more than once per press.
            LostMouseCapture += (_, _) => View.Released?.Invoke();
        }

        public double Scale => VisualTreeHelper.GetDpi(View).DpiScaleX;

        public void Stand(SnowballVector foot, TreeShape shape, bool hidden, bool takesMouse)
        {
            var (size, origin) = shape.Canvas;
            // The canvas point origin lands on the foot. For example, foot (500, 100) and origin
            // (60, 8) give a frame at (440, 92).
            var frame = new Frame(foot.X - origin.X, foot.Y - origin.Y, size.Width, size.Height);
            var placed = Placed;
            // Moves under 0.2 points are skipped, so steady frames do not move the window.
            if (System.Math.Abs(placed.MinX - frame.MinX) > 0.2 || System.Math.Abs(placed.MinY - frame.MinY) > 0.2 ||
                System.Math.Abs(placed.Width - frame.Width) > 0.2 || System.Math.Abs(placed.Height - frame.Height) > 0.2)
                Place(frame);
            double wanted = hidden ? 0 : 1;
            if (View.Root.Opacity != wanted) View.Root.Opacity = wanted;
            IgnoresMouse = !takesMouse;
        }
    }

    /// The tree's layers: a rig holding the hit area, the greenery, the decorations and two light groups.
    internal sealed class TreeView : SnowballStage
    {
        public System.Action Pressed { get; set; }
        public System.Action Released { get; set; }
        /// <summary>
        /// Alpha 1/255 is the faintest nonzero paint. The reach area looks empty yet is still
        /// painted, where a fully clear pixel may let presses through.
        /// </summary>
        private static readonly System.Windows.Media.SolidColorBrush Reach = SnowballPaint.Solid(1, 1, 1, 1.0 / 255);
        private System.Windows.Size _size;
        private System.Windows.Point _base;

        /// The pose lives on one layer, so growth and sway cost one transform a frame and no redraw, and the
        /// lit bulb groups toggle on their own.
        private readonly SnowballLayer _rig = new SnowballLayer();
        private readonly SnowballLayer _hit = new SnowballLayer();
        private readonly SnowballLayer _green = new SnowballLayer();
        private readonly SnowballLayer _decor = new SnowballLayer();
        private readonly SnowballLayer[] _lit = { new SnowballLayer(), new SnowballLayer() };

        public TreeView()
        {
            Root.Children.Add(_rig);
            // Child order is draw order: the hit area lowest, then greenery, decorations, and both
            // light groups on top.
            foreach (var layer in new[] { _hit, _green, _decor, _lit[0], _lit[1] }) _rig.Children.Add(layer);
        }

        /// Size, look and seed decide the pictures; the pose does not.
        public void Dress(TreeLook look, TreeShape shape, ulong seed, double scale)
        {
            var (size, origin) = shape.Canvas;
            _size = size; _base = origin;
            // Drops a pose pivoted on the old base. The next Pose applies it about the new one.
            _rig.Place(System.Windows.Media.Matrix.Identity);
            Reachable(shape, look.Topper);

            Picture(_green, TreeArt.Image(_size, scale, canvas => TreeArt.Tree(canvas, shape, seed), false));
            Picture(_decor, TreeArt.Image(_size, scale, canvas => TreeArt.Decor(canvas, look, shape, seed), false));
            bool lit = look.Has(TreeTrim.Lights);
            for (int group = 0; group < 2; group++)
            {
                // A for-loop variable is one shared variable, so a lambda run after the loop would
                // see 2. The copy is per iteration.
                int which = group;
                // A null bitmap empties the group, clearing old bulbs when the look has no lights.
                Picture(_lit[group], lit ? TreeArt.Image(_size, scale, canvas => TreeArt.Lights(canvas, shape, which), false) : null);
            }
        }

        /// <summary>
        /// Growth scales both axes and tilt rotates, both about the base, so the tree grows from
        /// and rocks on its foot.
        /// </summary>
        public void Pose(double tilt, double growth) =>
            _rig.Place(SnowballPaint.Pose(_base.X, _base.Y, growth, growth, tilt, _base.X, _base.Y));

        public void Blink(int group)
        {
            // At most one group shows. Any value but 0 or 1 darkens both.
            _lit[0].Opacity = group == 0 ? 1 : 0;
            _lit[1].Opacity = group == 1 ? 1 : 0;
        }

        /// Draws the bitmap over the whole canvas, or leaves the layer empty when there is none.
        private void Picture(SnowballLayer layer, System.Windows.Media.Imaging.BitmapSource image)
        {
            // RenderOpen replaces the layer's content, so drawing nothing clears it.
            using var dc = layer.RenderOpen();
            if (image != null) dc.DrawImage(image, new System.Windows.Rect(0, 0, _size.Width, _size.Height));
        }

        /// The trunk, planter, tiers and topper, widened a little, are where you can grab the tree; the air outside is not.
        /// Drawn about the pivot, then placed, so the shape and the offset come from the same point.
        private void Reachable(TreeShape shape, TreeTopper? topper)
        {
            double half = shape.TrunkHalf;
            var points = SnowballPaint.Shape(path =>
            {
                void Rect(double left, double bottom, double right, double top)
                {
                    SnowballPaint.Begin(path, left, bottom, true);
                    SnowballPaint.Line(path, right, bottom);
                    SnowballPaint.Line(path, right, top);
                    SnowballPaint.Line(path, left, top);
                }
                // The trunk is widened 12 on each side and starts 12 below the foot.
                Rect(-half - 12, -12, half + 12, shape.TrunkTop);
                Rect(-shape.Half, shape.TrunkTop - shape.Unit * 2, shape.Half, shape.TrunkTop);   /// the planter
                foreach (var tier in shape.Tiers)
                {
                    // Each tier is its triangle padded by 12: the hem outward and downward, the
                    // apex by a 24-wide, 12-tall cap. Half 40 gives a hem from -52 to 52.
                    SnowballPaint.Begin(path, -tier.Half - 12, tier.Hem - 12, true);
                    SnowballPaint.Line(path, tier.Half + 12, tier.Hem - 12);
                    SnowballPaint.Line(path, tier.Half + 12, tier.Hem);
                    SnowballPaint.Line(path, 12, tier.Apex);
                    SnowballPaint.Line(path, 12, tier.Apex + 12);
                    SnowballPaint.Line(path, -12, tier.Apex + 12);
                    SnowballPaint.Line(path, -12, tier.Apex);
                    SnowballPaint.Line(path, -tier.Half - 12, tier.Hem);
                }
                // Every topper gets the same box, sized from TopperSize alone. TopperSize 10 gives
                // extent 26 and a box 44 tall.
                if (topper is { } kind)
                {
                    double extent = shape.TopperSize * 1.4 + 12;    /// the furthest any star reaches about its centre
                    Rect(-extent, shape.Height - 12, extent, shape.Height + shape.TopperSize * 2 + 12);
                }
            });
            using var dc = _hit.RenderOpen();
            dc.PushTransform(new System.Windows.Media.TranslateTransform(_base.X, _base.Y));
            dc.DrawGeometry(Reach, null, points);
            dc.Pop();
        }
    }

    /// A monitor and its work area, in the bubble's point coordinates, for a point or for the primary screen.
    internal static class TreeScreens
    {
        public static (Frame Monitor, Frame Work) At(SnowballVector point)
        {
            var (x, y, _, _) = SnowballScreens.ToPixels(new Frame(point.X, point.Y, 0, 0));
            // Nearest always yields a monitor, even for a point off every screen.
            return Describe(SnowballNative.MonitorFromPoint(new SnowballNative.NativePoint { X = x, Y = y }, SnowballNative.MonitorDefaultToNearest));
        }

        public static (Frame Monitor, Frame Work) Primary() =>
            Describe(SnowballNative.MonitorFromPoint(default, SnowballNative.MonitorDefaultToPrimary));

        private static (Frame Monitor, Frame Work) Describe(nint monitor)
        {
            // The size field must be set before the call, or the system fills nothing.
            var info = new SnowballNative.MonitorInfo { Size = System.Runtime.InteropServices.Marshal.SizeOf<SnowballNative.MonitorInfo>() };
            SnowballNative.GetMonitorInfoW(monitor, ref info);
            // 96 dpi is scale 1, so 144 gives 1.5. A failed query or 0 falls back to 1, keeping
            // the division defined.
            double scale = SnowballNative.GetDpiForMonitor(monitor, SnowballNative.MonitorDpiEffective, out uint x, out _) == 0 && x > 0 ? x / 96.0 : 1;
            return (Points(info.Monitor, scale), Points(info.Work, scale));
        }

        private static Frame Points(SnowballNative.NativeRect rect, double scale)
        {
            var left = SnowballScreens.FromPixels(rect.Left, rect.Top);
            // Pixels over scale: 2880 pixels at 1.5 is 1920 points.
            double width = (rect.Right - rect.Left) / scale, height = (rect.Bottom - rect.Top) / scale;
            // The origin is the frame's lower corner: the converted top less the height.
            return new Frame(left.X, left.Y - height, width, height);
        }
    }
}
