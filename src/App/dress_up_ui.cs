namespace MeldaFen;

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

internal sealed record ItemInfo(ImageSource Icon, string Name, bool OnTree)
{
	/// <summary>
	/// What an item tag names on screen — its picture and label. A hat and a
	/// topper can wear the same name, so the picture comes from the kind too.
	/// </summary>
	public static ItemInfo? Of(string item)
	{
		// Only the first colon splits, so the value may hold colons of its own. A tag with no
		// colon gives no info.
		var split = item.Split(':', 2);
		if (split.Length != 2)
			return null;

		var (kind, value) = (split[0], split[1]);
		// Tree items take their label from TreeNames instead of this name.
		var name = Localized.L.DressUp.Name(value);
		return kind switch
		{
			"hat" when SnowmanLook.Parse<SnowmanHat>(value) is { } hat
				=> new(SnowmanIcons.Hat(hat), name, false),
			"face" when SnowmanLook.Parse<SnowmanFace>(value) is { } face
				=> new(SnowmanIcons.Face(face), name, false),
			"arms" when SnowmanLook.Parse<SnowmanArms>(value) is { } arms
				=> new(SnowmanIcons.Arms(arms), name, false),
			"outfit" when SnowmanLook.Parse<SnowmanOutfit>(value) is { } outfit
				=> new(SnowmanIcons.Outfit(outfit), name, false),
			"topper" when SnowmanLook.Parse<TreeTopper>(value) is { } topper
				=> new(TreeIcons.Topper(topper), TreeNames.Title(topper), true),
			"trim" when SnowmanLook.Parse<TreeTrim>(value) is { } trim
				=> new(TreeIcons.Trim(trim), TreeNames.Title(trim), true),
			_ => null
		};
	}
}

/// <summary>
/// A small card that fades in where it is placed and fades away once,
/// on its button or on a click outside it.
/// </summary>
internal abstract class ShownCard : SnowballWindow
{
	/// <summary>Card edge to panel edge — room for the shadow to fade.</summary>
	protected const double Room = 24;

	private OutsideClicks? _clicks;
	private bool _fading;

	/// <summary>
	/// The window grows by Room on every side for the shadow. Mouse input is turned on so the
	/// card's button and clicks reach it.
	/// </summary>
	protected ShownCard(FrameworkElement content, double width, double height)
		: base(content, width + Room * 2, height + Room * 2) => IgnoresMouse = false;

	/// <summary>Fades in at the given frame, then waits for a click outside.</summary>
	protected void Appear(Frame card)
	{
		// The window's shadow needs a little room to fade into.
		Place(new(card.MinX - Room, card.MinY - Room, card.Width + Room * 2, card.Height + Room * 2));
		// Starts invisible before coming to the front, so the card never flashes at full opacity.
		Opacity = 0;
		OrderFront();
		BeginAnimation(OpacityProperty, new DoubleAnimation(1, TimeSpan.FromSeconds(.3)));
		_clicks = new(Fade, true);
	}

	/// <summary>Fades out and closes. Gone for good after this.</summary>
	protected void Fade()
	{
		// Both the card's button and an outside click call this, so only the first call fades and
		// later calls return.
		if (_fading)
			return;

		_fading = true;
		// Outside clicks stop now, before the fade starts, so clicking during the fade-out starts
		// nothing new.
		_clicks?.Stop();
		var fade = new DoubleAnimation(0, TimeSpan.FromSeconds(.25));
		// Closing and the Faded hook both wait for the fade to finish. Until then,
		// UnlockedAllCard._open stays set, so Present during a fade-out shows no second card.
		fade.Completed += (_, _) =>
		{
			Close();
			Faded();
		};
		BeginAnimation(OpacityProperty, fade);
	}

	/// <summary>The card left the screen; clear whatever still remembers it.</summary>
	protected virtual void Faded()
	{
	}
}

/// <summary>What an item gift shows: a small card at the cursor naming the very item.</summary>
internal sealed class ItemGiftCard : ShownCard
{
	private const double CardWidth = 300;
	private const double CardHeight = 236;

	public static ItemGiftCard? Show(string item, SnowballVector above, Frame screen)
	{
		var info = ItemInfo.Of(item);

		// An item this build cannot show leaves no card behind.
		if (info is null)
			return null;

		var card = new ItemGiftCard(info);
		// Centres the 300-wide card on the cursor and keeps it 12 from each screen side. Min is
		// applied last, so on a screen too narrow for both margins the right margin wins. With a
		// screen from 0 to 1920: a cursor at X 100 gives max(-50, 12) = 12, and a cursor at 1900
		// gives min(1750, 1608) = 1608.
		var minX = Math.Min(Math.Max(above.X - 150, screen.MinX + 12), screen.MaxX - CardWidth - 12);
		// The card sits 40 below the cursor and is pulled up only when it would cross the bottom
		// margin. The top edge is not clamped.
		var minY = Math.Min(above.Y + 40, screen.MaxY - CardHeight - 12);
		card.Appear(new(minX, minY, CardWidth, CardHeight));
		return card;
	}

	private ItemGiftCard(ItemInfo info) : this(new Grid(), info)
	{
	}

	/// <summary>
	/// The same Grid goes to the base as the window content and is filled here.
	/// </summary>
	private ItemGiftCard(Grid stage, ItemInfo info) : base(stage, CardWidth, CardHeight)
	{
		var text = Localized.L.DressUp;
		var panel = CardParts.Card(CardWidth, CardHeight, 18, Room);
		var column = new StackPanel
		{
			Margin = new(16),
			VerticalAlignment = VerticalAlignment.Center
		};

		var title = CardParts.Text(text.GiftTitle, 13, FontWeights.Black, CardParts.Gold, 1);
		title.HorizontalAlignment = HorizontalAlignment.Center;
		column.Children.Add(title);

		// The item itself, set off in a golden hush, the picture popping out.
		var stage_art = new Grid { Height = 80, Margin = new(0, 10, 0, 0) };
		var hush = new RadialGradientBrush(Brand.Rgb(.91, .72, .29, .45), Brand.Rgb(.91, .72, .29, 0));
		stage_art.Children.Add(new Ellipse { Width = 104, Height = 104, Fill = hush, Margin = new(0, -12, 0, -12) });

		var pop = new ScaleTransform(.4, .4);
		var tilt = new RotateTransform(-20);
		var picture = new Image { Source = info.Icon, Width = 74, Height = 74, RenderTransformOrigin = new(.5, .5) };
		// Scale and tilt both turn about the picture's centre, set by RenderTransformOrigin. They
		// ease from 0.4 and −20° to full size and upright.
		picture.RenderTransform = new TransformGroup { Children = { pop, tilt } };
		RenderOptions.SetBitmapScalingMode(picture, BitmapScalingMode.HighQuality);
		stage_art.Children.Add(picture);
		column.Children.Add(stage_art);

		// The name of the item — hat, topper, all the same.
		var label = CardParts.Text(info.Name, 18, FontWeights.Bold, Colors.White, 1);
		label.HorizontalAlignment = HorizontalAlignment.Center;
		label.Margin = new(0, 10, 0, 0);
		column.Children.Add(label);

		// Which one wears it.
		var wearer = CardParts.Text(info.OnTree ? text.ForTree : text.ForSnowman, 12.5,
			FontWeights.Normal, Colors.White, .6);
		wearer.TextAlignment = TextAlignment.Center;
		wearer.TextWrapping = TextWrapping.Wrap;
		wearer.Margin = new(0, 8, 0, 10);
		column.Children.Add(wearer);

		var ok = CardParts.RedGold(text.Nice, 30, Fade);
		ok.HorizontalAlignment = HorizontalAlignment.Center;
		column.Children.Add(ok);

		panel.Child = column;
		stage.Children.Add(panel);

		// The picture pops out with a little wobble.
		var pop_in = new ElasticEase { EasingMode = EasingMode.EaseOut, Oscillations = 1, Springiness = 4 };
		const double pop_secs = .6;
		var pop_up = new DoubleAnimation(1, TimeSpan.FromSeconds(pop_secs))
		{
			EasingFunction = pop_in,
			BeginTime = TimeSpan.FromSeconds(.1)
		};

		// One animation drives both axes, so the picture grows without stretching.
		pop.BeginAnimation(ScaleTransform.ScaleXProperty, pop_up);
		pop.BeginAnimation(ScaleTransform.ScaleYProperty, pop_up);
		tilt.BeginAnimation(RotateTransform.AngleProperty,
			new DoubleAnimation(0, TimeSpan.FromSeconds(pop_secs))
			{
				EasingFunction = pop_in,
				BeginTime = TimeSpan.FromSeconds(.1)
			});
	}
}

/// <summary>The card for unlocking every item in either kind.</summary>
internal sealed class UnlockedAllCard : ShownCard
{
	private const double CardWidth = 360;
	private const double CardHeight = 300;
	private static UnlockedAllCard? _open;

	public static void Present()
	{
		// Only one such card is open at a time; a second call while one is showing or fading is
		// dropped.
		if (_open is not null)
			return;

		var screen = TreeScreens.Primary().Item2;
		_open = new();
		// Centred across the primary screen, with its top 30% of the way down.
		_open.Appear(new(screen.MinX + screen.Width / 2 - CardWidth / 2, screen.MinY + screen.Height * .3,
			CardWidth, CardHeight));
	}

	private UnlockedAllCard() : this(new Grid())
	{
	}

	private UnlockedAllCard(Grid stage) : base(stage, CardWidth, CardHeight)
	{
		var text = Localized.L.DressUp;
		var panel = CardParts.Card(CardWidth, CardHeight, 20, Room);
		var column = new StackPanel
		{
			Margin = new(18),
			VerticalAlignment = VerticalAlignment.Center
		};

		var face = CardParts.Text("✨  " + text.AllTitle + "  ✨", 17, FontWeights.Black, CardParts.Gold, 1);
		face.FontFamily = new("Segoe UI, Segoe UI Symbol, Yu Gothic UI, Meiryo UI, Malgun Gothic");
		face.HorizontalAlignment = HorizontalAlignment.Center;
		column.Children.Add(face);

		var looks = new ImageSource[]
		{
			SnowmanIcons.Hat(SnowmanHat.Santa),
			SnowmanIcons.Face(SnowmanFace.Cool),
			TreeIcons.Trim(TreeTrim.Gingerbread),
			SnowmanIcons.Outfit(SnowmanOutfit.Tuxedo),
			SnowmanIcons.Hat(SnowmanHat.Viking),
			TreeIcons.Topper(TreeTopper.Heart),
			SnowmanIcons.Arms(SnowmanArms.Broom),
			SnowmanIcons.Hat(SnowmanHat.Crown)
		};

		// The picks pop in one after another, a little swing to each.
		var row = new UniformGrid { Columns = 4, Width = 240, HorizontalAlignment = HorizontalAlignment.Center, Margin = new(0, 12, 0, 0) };
		for (var index = 0; index < looks.Length; index++)
		{
			// Each picture starts hidden and small, so it stays unseen until its own start time.
			var pop = new ScaleTransform(.3, .3);
			var picture = new Border
			{
				Width = 52,
				Height = 52,
				Margin = new(4),
				CornerRadius = new(12),
				Background = Brand.Solid(Colors.White, .07),
				Child = new Image { Source = looks[index], Width = 44, Height = 44 },
				Opacity = 0,
				RenderTransformOrigin = new(.5, .5),
				RenderTransform = pop
			};

			// Staggers the pictures by 0.05 s each: the eighth starts at 0.35 s and settles by
			// 0.85 s.
			var begin = TimeSpan.FromSeconds(.05 * index);
			var ease = new ElasticEase { EasingMode = EasingMode.EaseOut, Oscillations = 1, Springiness = 5 };
			var pop_up = new DoubleAnimation(1, TimeSpan.FromSeconds(.5)) { BeginTime = begin, EasingFunction = ease };
			pop.BeginAnimation(ScaleTransform.ScaleXProperty, pop_up);
			pop.BeginAnimation(ScaleTransform.ScaleYProperty, pop_up);
			picture.BeginAnimation(OpacityProperty,
				new DoubleAnimation(1, TimeSpan.FromSeconds(.3)) { BeginTime = begin });

			row.Children.Add(picture);
		}
		column.Children.Add(row);

		var line = CardParts.Text(text.AllLine, 12.5, FontWeights.Normal, Colors.White, .6);
		line.TextAlignment = TextAlignment.Center;
		line.TextWrapping = TextWrapping.Wrap;
		line.Margin = new(0, 12, 0, 12);
		column.Children.Add(line);

		var ok = CardParts.RedGold(text.LetsGo, 30, Fade);
		ok.HorizontalAlignment = HorizontalAlignment.Center;
		column.Children.Add(ok);

		panel.Child = column;
		stage.Children.Add(panel);
	}

	protected override void Faded() => _open = null;
}
