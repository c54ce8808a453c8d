/*
 * Draws a message card, a wrapped gift with a tag, and a pool of sparkles once, each into its own
 * layer on a shared stage. Each frame, Show takes the positions, angles, scales and opacities of
 * these parts, fits the window around the visible ones and moves each layer. The layers are only
 * re-posed and faded in Show, never redrawn.
 */
using System.Windows.Media;

namespace MeldaFen;

/// A message delivered personally: a paper note you can read and the small wrapped gift that carried it.
/// Independent layers, nothing baked, so every part fades or rests on its own.
internal sealed class WishStage : SnowballWindow
{
	/// <summary>
	/// The family string is a fallback list, so glyphs missing from the first font come from the
	/// next one that has them.
	/// </summary>
	private static readonly Typeface Rounded =
		new(new FontFamily("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic"), System.Windows.FontStyles.Normal,
			System.Windows.FontWeights.Medium, System.Windows.FontStretches.Normal);

	private static readonly Typeface Bold =
		new(new FontFamily("Segoe UI, Yu Gothic UI, Meiryo UI, Malgun Gothic"), System.Windows.FontStyles.Normal,
			System.Windows.FontWeights.Bold, System.Windows.FontStretches.Normal);

	/// <summary>
	/// The three layer kinds are added to the stage root in this order: note, then gift, then
	/// sparks.
	/// </summary>
	private readonly SnowballLayer _note = new();
	private readonly SnowballLayer _present = new();
	private readonly List<SnowballLayer> _sparks = [];
	private readonly SnowballStage _stage;

	private readonly System.Windows.Size _card;
	private readonly System.Windows.Size _wrapped;

	public WishStage(string words) : this(new SnowballStage(), words) { }

	/// <summary>
	/// Show can place at most this many sparks; any extra entries in its list are ignored.
	/// </summary>
	private const int PoolSize = 18;
	private const double SparkSide = 6 * 2; // every spark sits in a 12-DIP square

	private WishStage(SnowballStage stage, string words) : base(stage, 10, 10)
	{
		_stage = stage;

		using (DrawingContext context = _note.RenderOpen())
			_card = DrawCard(context, words);
		stage.Root.Children.Add(_note);

		using (DrawingContext context = _present.RenderOpen())
			_wrapped = DrawWrapped(context, Localized.L.Visitors.WishTag);
		stage.Root.Children.Add(_present);

		// A fixed pool of sparkles around the gift, shown or hidden as needed.
		for (int i = 0; i < PoolSize; i++)
		{
			SnowballLayer layer = new();
			using (DrawingContext context = layer.RenderOpen())
				DrawSpark(context);
			stage.Root.Children.Add(layer);
			_sparks.Add(layer);
		}
	}

	private static FormattedText Text(string words, Typeface face, double size, Brush color) =>
		new(words, System.Globalization.CultureInfo.CurrentUICulture, System.Windows.FlowDirection.LeftToRight,
			face, size, color, 2);

	/// A message is short. A modest card sized to its text, at most four centred lines, with a small red dot
	/// near its foot.
	private static System.Windows.Size DrawCard(DrawingContext context, string words)
	{
		// The card is 176 wide, with 2 of margin around a 172-wide face. Its height follows the
		// text: with a text height of 17.3, the height is 18 + 26 + 6 = 50.
		FormattedText text = Text(words, Rounded, 13,
			SnowballPaint.Solid(0.09, 0.17, 0.33, 1));
		text.MaxTextWidth = 150;
		text.MaxLineCount = 4;
		text.Trimming = System.Windows.TextTrimming.WordEllipsis;
		text.TextAlignment = System.Windows.TextAlignment.Center;

		const double topMargin = 26;
		const double gap = topMargin - 20;
		double textHeight = Math.Ceiling(text.Height);
		double height = textHeight + topMargin + gap;

		// The darker copy sits one unit higher than the face, so only a one-unit sliver of shadow
		// shows along that edge.
		context.DrawRoundedRectangle(SnowballPaint.Solid(0, 0, 0, 0.14), null,
			new System.Windows.Rect(2, 1, 172, height - 4), 9, 9);
		context.DrawRoundedRectangle(SnowballPaint.Solid(1, 0.99, 0.96, 1), null,
			new System.Windows.Rect(2, 2, 172, height - 4), 9, 9);
		// The dot is centred horizontally (88 is half of 176) and sits 8 up from the bottom of the
		// card.
		SnowballPaint.Oval(context, 88, height - 8, 3, 3, SnowballPaint.Solid(0.84, 0.13, 0.17, 1));

		// Only the text is drawn under this mirror about the card height; the card shapes are not,
		// so move both together.
		context.PushTransform(new MatrixTransform(1, 0, 0, -1, 0, height));
		context.DrawText(text, new System.Windows.Point(13, 19));
		context.Pop();
		return new System.Windows.Size(176, height);
	}

	/// The wrapped gift with a few white glints, and a string leading from it to a small pointed tag that
	/// carries the label.
	private static System.Windows.Size DrawWrapped(DrawingContext context, string tag)
	{
		FormattedText text = Text(tag, Bold, 8.5, SnowballPaint.Solid(0.72, 0.12, 0.18, 1));
		// The tag is 14 wider than its label: a label 30.2 wide gives 31 + 14 = 45.
		double tagWidth = Math.Ceiling(text.WidthIncludingTrailingWhitespace) + 14;

		GiftView.DrawBox(context,
			SnowballPaint.Solid(0.36, 0.64, 0.94, 1), SnowballPaint.Solid(0.22, 0.46, 0.80, 1),
			SnowballPaint.Solid(0.99, 0.99, 1, 1), SnowballPaint.Solid(0.80, 0.86, 0.95, 1));
		foreach ((double x, double y) in new[] { (20d, 24d), (47d, 15d), (21d, 9d), (46d, 25d), (17d, 35d), (51d, 36d) })
			SnowballPaint.Oval(context, x, y, 1.4, 1.4, SnowballPaint.Solid(1, 1, 1, 0.75));

		Pen ribbon = SnowballPaint.Stroke(SnowballPaint.Solid(0.85, 0.70, 0.45, 1), 0.9, round: false);
		// Everything up to the matching second Pop is drawn in the tag's frame. That frame is
		// placed at (62, 27) and turned slightly, so the tag's point is the origin.
		context.PushTransform(new MatrixTransform(SnowballPaint.Pose(0, 0, 1, 1, -0.18, 62, 27)));
		context.DrawGeometry(null, ribbon, SnowballPaint.Shape(path =>
		{
			SnowballPaint.Begin(path, -26, 16, false);
			SnowballPaint.Quad(path, 3, 0, -10, 2); // the string curving up to the tag
		}));

		StreamGeometry flag = SnowballPaint.Shape(path =>
		{
			// The outline starts at the point and runs to the far end, 14 tall from -7 to 7, then
			// closes back to the point.
			SnowballPaint.Begin(path, 0, 0, true);
			SnowballPaint.Line(path, 5, 7);
			SnowballPaint.Line(path, tagWidth, 7);
			SnowballPaint.Line(path, tagWidth, -7);
			SnowballPaint.Line(path, 5, -7);
		});
		context.DrawGeometry(SnowballPaint.Solid(1, 0.96, 0.86, 1), ribbon, flag); // the tag
		SnowballPaint.Oval(context, 4.4, 0, 1.2, 1.2, SnowballPaint.Solid(0.85, 0.70, 0.45, 1)); // the knot
		// This undoes the vertical sense for the label only, so the label is centred on the tag's
		// midline.
		context.PushTransform(new ScaleTransform(1, -1));
		context.DrawText(text, new System.Windows.Point(9, -text.Height / 2 - 0.5));
		context.Pop();
		context.Pop();

		// Width is the 62-wide gift plus the tag plus 6; a 45-wide tag gives 113.
		return new System.Windows.Size(62 + tagWidth + 6, 62);
	}

	/// A small gold four-pointed star with a white glint at its heart.
	private static void DrawSpark(DrawingContext context)
	{
		context.DrawGeometry(SnowballPaint.Solid(1, 0.9, 0.55, 1), null, SnowballPaint.Shape(path =>
		{
			SnowballPaint.Begin(path, 6, 0, true);
			// The eight points alternate between tips on the edges of the 12-unit square and inner
			// corners near (6, 6).
			foreach ((double x, double y) in new[] { (7.2, 4.8), (SparkSide, 6), (7.2, 7.2), (6, SparkSide),
				(4.8, 7.2), (0, 6), (4.8, 4.8) })
				SnowballPaint.Line(path, x, y);
		}));
		SnowballPaint.Oval(context, 6, 6, 1.2, 1.2, SnowballPaint.Solid(1, 1, 1, 0.9));
	}

	public void Show(Frame screen,
		(SnowballVector Home, SnowballVector Announce, double Angle, double Opacity) note,
		(SnowballVector Home, double Scale, double Angle, double Opacity) present,
		List<(SnowballVector Home, double Opacity, double Scale)> sparks)
	{
		// These start inverted, so if nothing calls Cover, minX stays above maxX.
		double minX = double.MaxValue, minY = double.MaxValue, maxX = double.MinValue, maxY = double.MinValue;
		void Cover(double x, double y, double reach)
		{
			minX = Math.Min(minX, x - reach); maxX = Math.Max(maxX, x + reach);
			minY = Math.Min(minY, y - reach); maxY = Math.Max(maxY, y + reach);
		}
		SnowballVector origin = new(screen.MinX, screen.MinY);

		if (note.Opacity > 0)
			Cover(note.Home.X, note.Home.Y, Math.Max(_card.Width, _card.Height) / 2 + 4);
		if (present.Opacity > 0)
			Cover(present.Home.X, present.Home.Y, Math.Max(_wrapped.Width, _wrapped.Height) * Math.Max(present.Scale, 1) + 4);
		// Every spark widens the box, even at zero opacity.
		foreach ((SnowballVector home, _, _) in sparks) Cover(home.X, home.Y, SparkSide);

		if (minX > maxX)
		{
			if (IsVisible) Hide();
			return;
		}
		// If placement fails, the layers keep their previous poses.
		if (!Place(screen, new Frame(minX, minY, maxX - minX, maxY - minY))) return;
		// Ordering happens only when the window first appears, not on every frame.
		if (!IsVisible) OrderBelow(SnowballNative.TopMost);

		// Layers are offset from the screen's top-left corner rather than from the fitted box. The
		// card turns and scales about its centre, the gift about (34, 2), and each spark about (6,
		// 6).
		_note.Place(SnowballPaint.Pose(_card.Width / 2, _card.Height / 2, note.Announce.X, note.Announce.Y,
			note.Angle, note.Home.X - origin.X, note.Home.Y - origin.Y));
		_note.Opacity = note.Opacity;
		_present.Place(SnowballPaint.Pose(34, 2, present.Scale, present.Scale, present.Angle,
			present.Home.X - origin.X, present.Home.Y - origin.Y));
		_present.Opacity = present.Opacity;
		for (int index = 0; index < _sparks.Count; index++)
		{
			if (index >= sparks.Count) { _sparks[index].Opacity = 0; continue; } // unused pool entries stay hidden
			(SnowballVector home, double opacity, double scale) = sparks[index];
			_sparks[index].Place(SnowballPaint.Pose(6, 6, scale, scale, 0,
				home.X - origin.X, home.Y - origin.Y));
			// Negative opacities are clamped to zero.
			_sparks[index].Opacity = Math.Max(opacity, 0);
		}
	}
}
