namespace MeldaFen;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Threading.Tasks;
using System.Windows.Threading;

// Snowballs gathered from the snow on the screens, the snowmen stacked from
// them, and the visitors that come around them
public sealed class Snowballs
{
	private const double Tick = 1.0 / 60.0;
	private const double Gravity = 2500;
	private const int MostBalls = 30;
	private const float SeedArea = 90f;
	private const double SeedTime = 0.5;
	private const double Growth = 1.5;
	private const double Smallest = 6;
	private const double Largest = 64;
	private const double ThrowSpeed = 1500;
	private const double ThrownSpeed = 500;
	private const double LongestAloft = 5;
	private const double HitSpeed = 300;
	private const double BreakingFall = 400;
	private const float GiftSnow = 500;

	public SnowballFeed Feed { get; } = new();

	private readonly AppSettings _settings;
	private readonly Snowplough _plough;
	private readonly Santa _santa = new();
	private readonly Yeti _yeti;
	private readonly SnowmanMemory _memory = new();
	private readonly SnowmanFight _fight;
	private readonly ChristmasTrees _trees;
	private readonly Train _train = new();
	private HashSet<int> _prey = new();
	private List<SavedStack> _waiting = [];
	private List<Snowplough.Screen> _shownScreens = [];
	private List<Snowplough.Screen> _ploughScreens = [];
	private List<Snowplough.Screen> _visitScreens = [];
	private readonly List<Ball> _balls = [];
	private Dictionary<LedgeKey, Ledge> _ledges = [];
	private List<Frame> _screens = [];
	private const double Rolling = 4;
	private const double Stacked = 0.82;
	private const double Sink = 1;
	private const double GroundHeight = 5;
	/// <summary>
	/// Id of each screen's ground ledge; id 0 is the dock, anything else a window.
	/// </summary>
	private const long Ground = long.MaxValue;
	private const double JumpSpeed = 6000;
	private const double JumpDistance = 160;
	private const double Adhesion = 3500;
	private const double Feel = 0.06;
	private const double HopSpeed = 650;
	private const double Parting = 0.2;
	private const double RememberEvery = 3;
	private const double DockWait = 6;
	private const double WindowWait = 180;
	private const double SameSpot = 60;
	private readonly record struct LedgeKey(SnowballVector Screen, long Id);

	private sealed record Ledge(
		double MinX,
		double MaxX,
		double Top,
		double Middle,
		IReadOnlyList<Frame> Blockers,
		bool Shown,
		bool Ground)
	{
		/// <summary>
		/// Set after construction when a read compares the shelf with the one before.
		/// </summary>
		public SnowballVector Velocity = SnowballVector.Zero;
		public bool Jumped;
	}

	private sealed class Ball
	{
		public readonly int Id;
		public readonly ulong Seed;
		public readonly SnowballPanel Panel;
		public SnowballVector Center;
		public SnowballVector Velocity = SnowballVector.Zero;
		/// <summary>
		/// How far the ball moved in this step; the ball resting on it follows by this much.
		/// </summary>
		public SnowballVector Moved = SnowballVector.Zero;
		public SnowballVector Ride = SnowballVector.Zero;
		public double Radius;
		public double Angle;
		public Support? Support;
		public LedgeKey? Riding;
		public double? Air;
		public double Rise;
		public bool Hidden;
		public bool Gone;
		public SnowballView.Decor Decor;
		public SnowmanLook DecorLook = SnowmanLook.Classic;
		public SnowmanLook? Look;
		public bool Carried;
		public bool Thrown;
		public double Aloft;

		public Ball(int id, ulong seed, SnowballVector center, double radius, SnowballPanel panel)
		{
			Id = id; Seed = seed; Center = center; Radius = radius; Panel = panel;
		}
	}

	// where a snowball is sitting: on a shelf of the desktop, or right on
	// top of another snowball
	private abstract record Support;
	private sealed record OnLedge(LedgeKey Key) : Support;
	private sealed record OnBall(int Id) : Support;

	// MARK: - Life

	private bool _choppingTree;

	private bool _launched;
	private bool _paused;
	private double _waitingSince;
	private double _waitCheckedAt;
	private double _rememberedAt;
	private ScreenWeather? _weather;
	private Gift? _gift;
	private QuoteCard? _card;
	private DispatcherTimer? _timer;

	private static double Now => (double)System.Diagnostics.Stopwatch.GetTimestamp() / System.Diagnostics.Stopwatch.Frequency;
	private static double Mid(Frame frame) => frame.X + frame.Width / 2.0;

	public Snowballs(AppSettings settings)
	{
		_settings = settings;
		_plough = new(Feed, settings);
		_yeti = new(Feed);
		_fight = new(Feed);
		_trees = new(Feed);
		_weather = settings.ShownWeather;
		settings.PropertyChanged += SettingChanged;
		TrainVisit.Send = SendTrain;
		Run(_weather == ScreenWeather.Snow);
	}

	private void SettingChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
	{
		if (e.PropertyName == nameof(_settings.ThingsBehindWindows))
		{
			SnowballWindow.SettleAll();
		}
		else if (e.PropertyName == nameof(_settings.Snowballs))
		{
			if (!_settings.Snowballs)
			{
				BreakAll();
			}
		}
		else if (e.PropertyName == nameof(_settings.ShownWeather) && _settings.ShownWeather != _weather)
		{
			_weather = _settings.ShownWeather;
			Run(_weather == ScreenWeather.Snow);
		}
	}

	private void BreakAll()
	{
		// Shatter only marks balls Gone, so the panels are closed and the list cleared here.
		_waiting = [];
		_prey = [];
		foreach (var ball in _balls.ToList())
		{
			Shatter(ball);
		}
		foreach (var ball in _balls)
		{
			ball.Panel.Close();
		}
		_balls.Clear();
		_seed = null;
		_memory.Forget();
	}

	private void Run(bool on)
	{
		_trees.Stop();
		_choppingTree = false;
		_timer?.Stop();
		_timer = null;
		foreach (var ball in _balls)
		{
			ball.Panel.Close();
		}
		_balls.Clear();
		_ledges = [];
		_seed = null;
		_dragged = null;
		_plough.Stop();
		_santa.Stop();
		_yeti.Stop();
		TheElves.Stop();
		_prey = [];
		_fight.Stop();
		_gift?.Close();
		_gift = null;
		_card?.Close();
		_card = null;
		StopExtras();
		// Drains what the feed had pending before everything is reset.
		Feed.Take();
		Feed.Publish([], on, []);
		// We keep the snowmen we saved so they can come back when snow does
		bool launching = !_launched;
		_launched = true;
		bool waking = on && _paused;
		// Only the battery or a game holds the snow back while keeping what
		// was saved; any other stop forgets the saved snowmen
		_paused = !on && (_settings.PausedForBattery || _settings.PausedForGame);
		if ((!launching || !on) && !_paused && !waking)
		{
			_memory.Forget();
		}
		// Saved snowmen are loaded only on the first start or on waking from a pause, and only
		// with snow on and snowballs enabled.
		_waiting = (launching || waking) && on && _settings.Snowballs ? _memory.Load() : [];
		if (!on)
		{
			return;
		}
		_tickedAt = Now;
		_waitingSince = _tickedAt;
		_rememberedAt = _tickedAt;
		_plough.Start(_tickedAt);
		_santa.Start(_tickedAt);
		_yeti.Start();
		TheElves.Start();
		_fight.Start(_tickedAt);
		_trees.Start(_tickedAt);
		StartExtras(_tickedAt);
		_timer = new(DispatcherPriority.Render) { Interval = TimeSpan.FromMilliseconds(4) };
		_timer.Tick += Ticked;
		_timer.Start();
	}

	private void Ticked(object? sender, EventArgs e)
	{
		// The 4 ms timer fires unevenly. A step runs only once at least three quarters of a 1/60 s
		// tick has passed, which gives about 60 steps a second.
		if (Now - _tickedAt >= Tick * 0.75)
		{
			Step();
		}
	}

	private void Step()
	{
		double now = Now;
		// dt is capped at 0.05 s, so a stall does not move a ball far enough to pass through a
		// shelf in one step.
		double dt = Math.Min(now - _tickedAt, 0.05);
		_tickedAt = now;
		if (dt <= 0)
		{
			return;
		}
		(var list, var gathered) = Feed.Take();
		if (list is not null)
		{
			Read(list, now);
		}
		BringBack(now);
		ReadPointer(dt);
		LiftPressed();
		_plough.Step(now, dt, _ploughScreens);
		StepTrain(now, dt);
		StepItemGift(now);
		// Everything standing on the shelves, and the plough's pile
		List<Santa.Obstacle> banks = [.. _fight.Standing];
		banks.AddRange(TheElves.Standing);
		if (_plough.Run is Snowplough.PloughRun ploughing)
		{
			banks.Add(Santa.Obstacle.Of(ploughing));
		}
		var giftPending = PendingItem is not null && _itemGift is null;
		// Santa brings the item gift first, otherwise a gift when one is due
		if (!WishTrip.Shared.Flying && _santa.Step(now, dt, _visitScreens, _shownScreens, banks, giftPending || (_gift is null && Gift.Due)) is { } gift)
		{
			if (giftPending)
			{
				LeaveItemGift(gift);
			}
			else
			{
				LeaveGift(gift);
			}
		}
		_itemGift?.Step(now, dt, _shownScreens);
		_gift?.Step(now, dt, _shownScreens);
		// A fight only starts while the elves are not busy
		if (_fight.Busy || !TheElves.Busy)
		{
			_fight.Step(now, dt, ScreenTour.On ? _shownScreens : _visitScreens, _plough.Run);
		}
		StepYeti(now, dt);
		StepElves(now, dt);
		_trees.Step(now, dt);
		foreach (var piece in gathered)
		{
			Absorb(piece, now);
		}
		if (_balls.Count != 0)
		{
			// Built once before any move, so a ball that lands on another this step is not yet
			// seen as its rider by the others.
			var riders = RiderMap();
			// Bottoms move before the balls on them (ordered by Depth), because a rider copies
			// below.Moved from this same step. The list is copied because moves can mark balls
			// Gone.
			foreach (var ball in _balls.OrderBy(Depth).ToList())
			{
				if (!ball.Gone)
				{
					Move(ball, dt, riders);
				}
			}
			Collide(riders);
			Dress(riders);
			foreach (var ball in _balls)
			{
				if (ball.Gone)
				{
					ball.Panel.Close();
				}
			}
			_balls.RemoveAll(ball => ball.Gone);
			foreach (var ball in _balls)
			{
				Place(ball);
			}
		}
		KeepDressCard();
		PublishTargets();
		Remember(now);
	}

	// Tells the feed which snowballs may be hit, whether new snow may
	// gather, and which shelves are shown
	private void PublishTargets()
	{
		var riders = RiderMap();
		var targets = _balls
			.Where(ball => IsLoose(ball, riders))
			.Select(ball => new SnowballFeed.Target(ball.Id, ball.Center, ball.Radius + 14))
			.ToList();
		Feed.Publish(
			targets,
			_settings.Snowballs && _dragged is null && _balls.Count < MostBalls,
			_ledges.Values.Where(ledge => ledge.Shown).Select(Shelf).ToList());
	}

	private static SnowballFeed.Shelf Shelf(Ledge ledge) =>
		new(ledge.MinX, ledge.MaxX, ledge.Top, ledge.Blockers);

	private void Read(IReadOnlyList<SnowballFeed.Screen> list, double now)
	{
		// The first read has no earlier ledges, so dt becomes the 1/120 floor. The floor also
		// keeps shift/dt from blowing up when two reads come close together.
		double dt = Math.Max(now - (_ledges.Count == 0 ? now : _lastRead), 1.0 / 120.0);
		_lastRead = now;
		var fresh = new Dictionary<LedgeKey, Ledge>();
		_screens = list.Select(screen => screen.Frame).ToList();
		SnowballScreens.Update(_screens);
		foreach (var screen in list)
		{
			var origin = new SnowballVector(screen.Frame.MinX, screen.Frame.MinY);
			// Every screen has a ground ledge just above its bottom edge, so a
			// snowball that slips off a shelf lands there instead of falling away
			fresh[new(origin, Ground)] = new(
				screen.Frame.MinX, screen.Frame.MaxX, screen.Frame.MinY + GroundHeight,
				Mid(screen.Frame), [], screen.Shown && screen.Ground, true);
			foreach (var surface in screen.Surfaces)
			{
				// With things behind windows, only the dock shelf (id 0) is kept.
				if (DeskThings.Behind && surface.Id != 0)
				{
					continue;
				}
				var frame = surface.Frame.Offset(screen.Frame.MinX, screen.Frame.MinY);
				// Surface ids repeat across screens, so the screen is part of the key
				var key = new LedgeKey(origin, surface.Id);
				// Blockers come as two corners; they are moved onto the screen and turned into
				// origin and size.
				var blockers = surface.Blockers
					.Select(b => new Frame(b.X + screen.Frame.MinX, b.Y + screen.Frame.MinY,
						b.Z - b.X, b.W - b.Y)).ToList();
				var ledge = new Ledge(
					Math.Max(frame.MinX, screen.Frame.MinX), Math.Min(frame.MaxX, screen.Frame.MaxX), frame.MaxY,
					Mid(frame), blockers, screen.Shown, false);
				// A shelf that moved since the last read carries its speed; one
				// that leapt too far counts as jumped, and its snowballs fall
				if (_ledges.TryGetValue(key, out var previous) && dt < 0.3)
				{
					var shift = new SnowballVector(Mid(frame) - previous.Middle, frame.MaxY - previous.Top);
					ledge.Velocity = shift / dt;
					if (ledge.Velocity.Length > JumpSpeed && shift.Length > JumpDistance)
					{
						ledge.Velocity = SnowballVector.Zero;
						ledge.Jumped = true;
					}
				}
				fresh[key] = ledge;
			}
		}
		_ledges = fresh;
		_trees.Read(_ledges.Select(pair => new TreeShelf(
				new TreeShelfKey(pair.Key.Screen, pair.Key.Id), pair.Value.MinX, pair.Value.MaxX, pair.Value.Top,
				pair.Value.Middle, pair.Value.Velocity, pair.Value.Jumped, pair.Value.Blockers,
				pair.Value.Shown, pair.Value.Ground))
			.ToList());
		// Each screen with its desktop shelf, where there is one
		_shownScreens = list
			.Select(screen =>
			{
				var key = new LedgeKey(new(screen.Frame.MinX, screen.Frame.MinY), 0);
				(double MinX, double MaxX, double Top)? desktop =
					fresh.TryGetValue(key, out var ledge) ? (ledge.MinX, ledge.MaxX, ledge.Top) : null;
				return new Snowplough.Screen(screen.Frame, screen.Shown && screen.Ground, desktop);
			})
			.ToList();
		// Visits stay on the main screen when it is shown
		var main = _settings.MainScreenFrame is { } mainFrame
			? _shownScreens.FirstOrDefault(screen => screen.Frame == mainFrame && screen.Shown)
			: null;
		_visitScreens = main is null ? _shownScreens : [main];
		// The plough starts on the main screen and then goes on to the others
		_ploughScreens = main is null
			? _shownScreens
			: _shownScreens.Where(screen => screen.Frame != main.Frame).Prepend(main).ToList();
	}

	// MARK: - Memory

	// Saves the standing snowmen every few seconds, once nothing is in the air
	private void Remember(double now)
	{
		// Nothing is saved while a ball is in the air or dragged, or before any shelf has been
		// read, since the snowmen would be incomplete.
		if (now - _rememberedAt < RememberEvery || _dragged is not null
		    || _balls.Any(ball => ball.Support is null) || _ledges.Count == 0)
		{
			return;
		}
		_rememberedAt = now;
		var owners = SnowmanMemory.Owners(_balls
			.Select(ball => ball.Support)
			.OfType<OnLedge>()
			.Select(on => on.Key.Id)
			.Where(IsWindow));
		// Stacks still waiting to come back are saved again, so they are not lost before their
		// shelf appears.
		var stacks = new List<SavedStack>(_waiting);
		foreach (var ball in _balls)
		{
			if (ball.Gone || ball.Support is not OnLedge on || !_ledges.TryGetValue(on.Key, out var ledge))
			{
				continue;
			}
			var stack = StackWith(ball);
			var radii = stack.Select(each => each.Radius).ToArray();
			var seeds = stack.Select(each => each.Seed).ToArray();
			var angles = stack.Select(each => each.Angle).ToArray();
			long id = on.Key.Id;
			if (IsWindow(id))
			{
				// A window whose owner is unknown is saved on a later try
				if (!owners.TryGetValue(id, out var owner))
				{
					// A window ledge whose owner is unknown skips the whole save this round;
					// _rememberedAt is already set, so the next try is RememberEvery later.
					return;
				}
				// A window stack is saved as an offset from the window's middle, so it follows the
				// window if it moved. Dock and ground stacks keep an absolute x.
				stacks.Add(new SavedStack(SavedPlace.Window, id, owner, ledge.Middle, ledge.Top,
					on.Key.Screen.X, on.Key.Screen.Y, ball.Center.X - ledge.Middle, radii, seeds, angles, ball.Look));
			}
			else
			{
				stacks.Add(new SavedStack(id == Ground ? SavedPlace.Ground : SavedPlace.Dock, 0, "", 0, 0,
					on.Key.Screen.X, on.Key.Screen.Y, ball.Center.X, radii, seeds, angles, ball.Look));
			}
		}
		_memory.Save(stacks);
	}

	// Stands the saved snowmen back up once their shelf is there again;
	// those whose window never comes back are given up after a while
	private void BringBack(double now)
	{
		if (_waiting.Count == 0 || _ledges.Count == 0 || now - _waitCheckedAt < 0.25)
		{
			return;
		}
		_waitCheckedAt = now;
		double waited = now - _waitingSince;
		var owners = SnowmanMemory.Owners(_ledges.Keys.Select(key => key.Id).Where(IsWindow));
		_waiting.RemoveAll(saved =>
		{
			if (Spot(saved, owners, waited) is { } spot)
			{
				StandUp(saved, spot.Key, spot.Ledge);
				return true;
			}
			// All waiting stacks count from the same start (_waitingSince). Those without a spot
			// are dropped after WindowWait seconds.
			return waited > WindowWait;
		});
	}

	private (LedgeKey Key, Ledge Ledge)? Spot(SavedStack saved, Dictionary<long, string> owners, double waited)
	{
		var origin = new SnowballVector(saved.ScreenX, saved.ScreenY);
		switch (saved.Place)
		{
			case SavedPlace.Ground:
			{
				return GroundSpot(origin);
			}
			case SavedPlace.Dock:
			{
				var dock = new LedgeKey(origin, 0);
				if (_ledges.TryGetValue(dock, out var ledge))
				{
					return (dock, ledge);
				}
				// A dock stack waits DockWait seconds for its dock, then settles on the ground.
				return waited > DockWait ? GroundSpot(origin) : null;
			}
			default:
			{
				if (DeskThings.Behind)
				{
					return GroundSpot(origin);
				}
				// The same window first
				foreach (var pair in _ledges)
				{
					// A window id only counts as the same window when its owner matches too.
					if (pair.Key.Id == saved.Id && owners.TryGetValue(saved.Id, out var owner) && owner == saved.Owner)
					{
						return (pair.Key, pair.Value);
					}
				}
				// Else the closest window of the same owner near the old spot
				(LedgeKey Key, Ledge Ledge)? best = null;
				double bestDistance = double.MaxValue;
				foreach (var pair in _ledges)
				{
					if (!IsWindow(pair.Key.Id) || !owners.TryGetValue(pair.Key.Id, out var owner) || owner != saved.Owner)
					{
						continue;
					}
					double across = Math.Abs(pair.Value.Middle - saved.Middle);
					double up = Math.Abs(pair.Value.Top - saved.Top);
					// Otherwise, a window of the same owner within SameSpot on both axes
					// qualifies; the closest by across + up wins.
					if (across < SameSpot && up < SameSpot && across + up < bestDistance)
					{
						best = (pair.Key, pair.Value);
						bestDistance = across + up;
					}
				}
				return best;
			}
		}
	}

	// The ground of the saved screen, or of any screen
	private (LedgeKey Key, Ledge Ledge)? GroundSpot(SnowballVector origin)
	{
		var key = new LedgeKey(origin, Ground);
		if (_ledges.TryGetValue(key, out var ledge))
		{
			return (key, ledge);
		}
		foreach (var pair in _ledges)
		{
			if (pair.Key.Id == Ground)
			{
				return (pair.Key, pair.Value);
			}
		}
		return null;
	}

	private void StandUp(SavedStack saved, LedgeKey key, Ledge ledge)
	{
		double x = saved.Place == SavedPlace.Window ? saved.Across + ledge.Middle : saved.Across;
		x = Math.Min(Math.Max(x, ledge.MinX), ledge.MaxX);
		Ball? below = null;
		for (int i = 0; i < saved.Radii.Length; i++)
		{
			double radius = saved.Radii[i];
			// Stacked balls overlap: the seat is (rb + r)·Stacked above the lower center. Example:
			// radii 30 and 20 put the upper center 41 higher.
			double y = below is null ? ledge.Top - Sink + radius : below.Center.Y + (below.Radius + radius) * Stacked;
			var ball = MakeBall(new(x, y), radius, saved.Seeds is { } seeds && i < seeds.Length ? seeds[i] : null);
			ball.Angle = saved.Angles is { } angles && i < angles.Length ? angles[i] : 0;
			if (i == 0)
			{
				ball.Look = saved.Look;
			}
			ball.Support = below is null ? new OnLedge(key) : new OnBall(below.Id);
			below = ball;
		}
	}

	// MARK: - Snowballs

	private void ReadPointer(double dt)
	{
		if (SnowballScreens.Pointer() is not { } pointer)
		{
			return;
		}
		if (_pointer is { } before)
		{
			// Pointer speed is smoothed, half the old value and half the new one each step.
			_pointerVelocity = _pointerVelocity * 0.5 + (pointer - before) / dt * 0.5;
		}
		_pointer = pointer;
	}

	private bool IsDragged(Ball ball) => _dragged?.Ball == ball;

	private Frame? ScreenAt(double x, double y)
	{
		foreach (var screen in _screens)
		{
			if (screen.Contains(x, y))
			{
				return screen;
			}
		}
		return null;
	}

	private Ball? Find(int id)
	{
		foreach (var ball in _balls)
		{
			if (ball.Id == id)
			{
				return ball;
			}
		}
		return null;
	}

	// Snow gathered on a snowball grows it; snow gathered in one spot for a
	// short while becomes a new snowball once there is enough of it
	private void Absorb(SnowballFeed.Gathered gathered, double now)
	{
		if (gathered.Ball is { } id && Find(id) is { } hit)
		{
			Grow(hit, gathered.Area);
			return;
		}
		// Pieces within SeedTime of the last one and within SameSpot of it add up. The time is
		// renewed with each piece, so a steady gather keeps growing.
		if (_seed is { } seed && now - seed.At < SeedTime && SnowballVector.Distance(seed.Point, gathered.Point) < SameSpot)
		{
			_seed = (seed.Area + gathered.Area, gathered.Point, now);
		}
		else
		{
			_seed = (gathered.Area, gathered.Point, now);
		}
		// A seed becomes a ball only once it reaches SeedArea, with room under MostBalls and
		// nothing dragged.
		if (_seed is not { } grown || grown.Area < SeedArea || _balls.Count >= MostBalls || _dragged is not null)
		{
			return;
		}
		_seed = null;
		var near = _balls.FirstOrDefault(ball =>
			!IsDragged(ball) && SnowballVector.Distance(ball.Center, grown.Point) < ball.Radius + 14);
		if (near is not null)
		{
			Grow(near, grown.Area);
			return;
		}
		Spawn(grown.Point, grown.Area);
	}

	private static void Grow(Ball ball, float area)
	{
		// New area is added to the disc's area scaled by Growth, so r' = √(r² + 1.5·A/π), capped
		// at Largest. Example: r = 10, A = 100 gives √(100 + 47.7) ≈ 12.2.
		ball.Radius = Math.Min(Largest, Math.Sqrt(ball.Radius * ball.Radius + area * Growth / Math.PI));
	}

	// A new snowball sits on the highest shown shelf under the point
	private void Spawn(SnowballVector point, float area)
	{
		// Example: the minimum SeedArea 90 gives √(135/π) ≈ 6.6, just over Smallest.
		double radius = Math.Max(Smallest, Math.Sqrt(area * Growth / Math.PI));
		(LedgeKey Key, Ledge Ledge)? best = null;
		foreach (var (key, ledge) in _ledges)
		{
			if (ledge.Shown && Shelf(ledge).Holds(point) && (best is null || best.Value.Ledge.Top < ledge.Top))
			{
				best = (key, ledge);
			}
		}
		if (best is not { } spot)
		{
			return;
		}
		// Snow gathered over no shown shelf makes no ball.
		MakeBall(new(point.X, spot.Ledge.Top - Sink + radius), radius).Support = new OnLedge(spot.Key);
	}

	private Ball MakeBall(SnowballVector center, double radius, ulong? seed = null)
	{
		// The shape comes from the id so new balls differ; a saved seed brings back the same
		// shape.
		ulong shape = seed ?? (ulong)(_nextId * 2654435761L + 97L);
		var panel = new SnowballPanel(shape);
		var ball = new Ball(_nextId, shape, center, radius, panel);
		_nextId++;
		panel.View.Grabbed = () => Grab(ball);
		panel.View.Released = Release;
		_balls.Add(ball);
		Place(ball);
		panel.OrderFront();
		return ball;
	}

	private void LeaveGift(SnowballVector point)
	{
		Gift.NoteLeft();
		var gift = new Gift(point, GiftLook.Gift);
		gift.Opened = OpenGift;
		_gift = gift;
	}

	private void OpenGift(SnowballVector point)
	{
		_gift = null;
		if (ScreenAt(point.X, point.Y) is not { } screen)
		{
			return;
		}
		Feed.Publish(new SnowBurst(new((float)(point.X - screen.MinX), (float)(point.Y - screen.MinY)),
			GiftSnow, Vector2.Zero), screen);
		_card?.Close();
		_card = new QuoteCard(Quote.Next(), point, screen, null);
	}

	// A snowball that breaks turns back into snow where it was seen
	private void Shatter(Ball ball)
	{
		if (ball.Gone)
		{
			return;
		}
		ball.Gone = true;
		if (IsDragged(ball))
		{
			_dragged = null;
			System.Windows.Input.Mouse.OverrideCursor = null;
		}
		double x = ball.Center.X;
		double y = ball.Center.Y;
		if (ball.Hidden || ScreenAt(x, y) is not { } screen)
		{
			return;
		}
		// The burst area πr²/Growth undoes Grow, so a broken ball gives back about the snow it
		// gathered. Example: r = 20 returns π·400/1.5 ≈ 838.
		Feed.Publish(new SnowBurst(new((float)(x - screen.MinX), (float)(y - screen.MinY)),
			(float)(Math.PI * ball.Radius * ball.Radius / Growth),
			new((float)ball.Velocity.X, (float)ball.Velocity.Y)), screen);
	}

	private void Smash(Ball ball)
	{
		foreach (var each in StackWith(ball))
		{
			Shatter(each);
		}
	}

	// The whole stack a snowball belongs to, from the bottom up
	private List<Ball> StackWith(Ball ball)
	{
		var bottom = ball;
		// The walks stop after 50 steps, so a loop in the supports cannot hang the step.
		for (int steps = 0; bottom.Support is OnBall on && Find(on.Id) is { } below && steps < 50; steps++)
		{
			bottom = below;
		}
		return Stack(bottom, RiderMap());
	}

	private List<Ball> Stack(Ball bottom, Dictionary<int, int> riders)
	{
		var stack = new List<Ball> { bottom };
		while (riders.TryGetValue(stack[^1].Id, out var id) && Find(id) is { } above && stack.Count < 50)
		{
			stack.Add(above);
		}
		return stack;
	}

	// A snowball landing too fast breaks, with all that sits on it
	private bool Breaks(Ball ball, double speed)
	{
		ball.Thrown = false;
		// Breaks when the landing speed matches a fall of at least BreakingFall: v²/(2·Gravity) ≥
		// 400 means v ≥ √(2·2500·400) ≈ 1414 per second. Thrown is cleared on every landing check,
		// broken or not.
		if (speed * speed / (2 * Gravity) < BreakingFall)
		{
			return false;
		}
		Smash(ball);
		return true;
	}

	private void Move(Ball ball, double dt, Dictionary<int, int> riders)
	{
		var start = ball.Center;
		Advance(ball, start, dt, riders);
		ball.Moved = ball.Center - start;
	}

	private void Advance(Ball ball, SnowballVector start, double dt, Dictionary<int, int> riders)
	{
		if (ball.Carried)
		{
			return;
		}
		if (ball.Support is not OnLedge held || ball.Riding != held.Key)
		{
			ball.Riding = null;
		}
		// A dragged snowball follows the pointer
		if (_dragged is { } drag && drag.Ball == ball)
		{
			if (_pointer is { } grip)
			{
				ball.Center = grip + drag.Grip;
			}
			// A dragged ball keeps a smoothed speed so that letting go can throw it.
			ball.Velocity = ball.Velocity * 0.5 + (ball.Center - start) / dt * 0.5;
			ball.Angle -= (ball.Center.X - start.X) / ball.Radius;
			ball.Hidden = false;
			return;
		}
		// One on another snowball moves with it, and falls off when it slides too far
		if (ball.Support is OnBall onBall)
		{
			if (Find(onBall.Id) is not { } below)
			{
				Fall(ball);
				return;
			}
			ball.Center.X += below.Moved.X;
			// A rider stays at seat height and slides off once it is more than 0.9 of the lower
			// radius to the side.
			ball.Center.Y = below.Center.Y + (below.Radius + ball.Radius) * Stacked;
			ball.Velocity = below.Velocity;
			ball.Hidden = below.Hidden;
			if (Math.Abs(ball.Center.X - below.Center.X) > below.Radius * 0.9)
			{
				Fall(ball);
			}
			return;
		}
		if (ball.Support is not OnLedge standing)
		{
			Drop(ball, dt, riders);
			return;
		}
		var key = standing.Key;
		// A ball falls when its shelf is gone or jumped, or when it stands on the ground under a
		// shown dock, since the dock covers that ground.
		if (!_ledges.TryGetValue(key, out var ledge) || ledge.Jumped
		    || (ledge.Ground && UnderTaskbar(key.Screen, ball.Center.X)))
		{
			Fall(ball);
			return;
		}
		if (!Hop(ball, ledge, key, dt))
		{
			return;
		}
		// The pointer sweeping past pushes a loose snowball along
		bool pushed = !riders.ContainsKey(ball.Id) && !SnowballScreens.LeftButtonDown()
			&& Math.Abs(_pointerVelocity.X) > 30 && _pointerVelocity.Length < 350
			&& _pointer is { } touch
			&& Math.Abs(touch.X - ball.Center.X) < ball.Radius + 4
			&& Math.Abs(touch.Y - ball.Center.Y) < ball.Radius + 8;
		if (pushed)
		{
			ball.Velocity.X = _pointerVelocity.X;
		}
		else
		{
			// Rolling eases the ball's speed toward the shelf's at rate Rolling. After 0.25 s the
			// relative speed is e^-1, about 37% of what it was.
			ball.Velocity.X = ledge.Velocity.X + (ball.Velocity.X - ledge.Velocity.X) * Math.Exp(-dt * Rolling);
		}
		ball.Velocity.Y = ball.Air is null ? ledge.Velocity.Y : ball.Rise;
		ball.Center.X += ball.Velocity.X * dt;
		// The plough shoves what lies in front of it
		if (_plough.Run is { } run && (run.OnDock ? key.Id == 0 : ledge.Ground)
		    && run.Screen.MinX == key.Screen.X && run.Screen.MinY == key.Screen.Y)
		{
			// Balls from one radius in front of the plough to 112·Scale behind its front are
			// pushed to its front and carried along at 120 per second.
			double ahead = (ball.Center.X - run.Front) * run.Way;
			if (ahead < ball.Radius && ahead > -112 * run.Scale)
			{
				ball.Center.X = run.Front + run.Way * ball.Radius;
				ball.Velocity.X = run.Way * 120;
			}
		}
		if (key.Id == 0)
		{
			KeepOn(ball, ledge);
		}
		ball.Center.Y = (ball.Air ?? ledge.Top - Sink) + ball.Radius;
		ball.Angle -= (ball.Velocity.X - ledge.Velocity.X) * dt / ball.Radius;
		ball.Hidden = !ledge.Shown || Blocked(ledge, ball.Center.X);
		// Past either end the ball loses its shelf and starts falling on the next step.
		if (ball.Center.X < ledge.MinX || ball.Center.X > ledge.MaxX)
		{
			ball.Support = null;
		}
	}

	// A shelf that drops away faster than gravity leaves its snowball in the
	// air for a moment; it lands back on it or on a shelf above it. Returns
	// whether the snowball still sits on its shelf
	private bool Hop(Ball ball, Ledge ledge, LedgeKey key, double dt)
	{
		double floor = ledge.Top - Sink;
		if (ball.Riding != key)
		{
			ball.Riding = key;
			ball.Ride = ledge.Velocity;
			ball.Air = null;
			return true;
		}
		var before = ball.Ride;
		ball.Ride += (ledge.Velocity - ball.Ride) * (1 - Math.Exp(-dt / Feel));
		if (ball.Air is null)
		{
			// Ride is the shelf's speed smoothed over Feel seconds. The ball only lets go when
			// that smoothed speed drops faster than Gravity + Adhesion (6000 per second squared).
			// It then rises with the shelf's last upward speed, capped at HopSpeed.
			if (-Gravity - (ball.Ride.Y - before.Y) / dt <= Adhesion)
			{
				return true;
			}
			ball.Air = floor;
			ball.Rise = Math.Min(before.Y, HopSpeed);
		}
		if (ball.Air is not { } air)
		{
			return true;
		}
		ball.Rise -= Gravity * dt;
		double next = air + ball.Rise * dt;
		double x = ball.Center.X;
		(LedgeKey Key, Ledge Ledge)? landing = null;
		foreach (var (otherKey, other) in _ledges)
		{
			double top = other.Top - Sink;
			// A hop can end on another shown shelf above the ball's own floor, but only one the
			// ball passes down through in this step; the highest such shelf wins.
			if (otherKey != key && other.Shown && x >= other.MinX && x <= other.MaxX && top > floor
			    && !Blocked(other, x)
			    && air >= top - Math.Max(other.Velocity.Y, 0) * dt - 0.5 && next <= top
			    && (landing is null || landing.Value.Ledge.Top < other.Top))
			{
				landing = (otherKey, other);
			}
		}
		if (landing is { } land)
		{
			if (Breaks(ball, -ball.Rise))
			{
				return false;
			}
			ball.Support = new OnLedge(land.Key);
			ball.Riding = null;
			ball.Air = null;
			ball.Center.Y = land.Ledge.Top - Sink + ball.Radius;
			ball.Velocity.Y = land.Ledge.Velocity.Y;
			ball.Hidden = !land.Ledge.Shown || Blocked(land.Ledge, ball.Center.X);
			return false;
		}
		ball.Air = next;
		if (next <= floor)
		{
			if (Breaks(ball, -ball.Rise))
			{
				return false;
			}
			ball.Air = null;
		}
		return true;
	}

	private bool UnderTaskbar(SnowballVector screen, double x) =>
		_ledges.TryGetValue(new LedgeKey(screen, 0), out var dock) && dock.Shown && x >= dock.MinX && x <= dock.MaxX;

	// The dock's ends hold a snowball back unless another screen lies beyond
	private void KeepOn(Ball ball, Ledge dock)
	{
		if (ball.Center.X < dock.MinX + ball.Radius && ScreenAt(dock.MinX - 1, dock.Top) is null)
		{
			ball.Center.X = dock.MinX + ball.Radius;
			ball.Velocity.X = Math.Max(ball.Velocity.X, 0);
		}
		if (ball.Center.X > dock.MaxX - ball.Radius && ScreenAt(dock.MaxX + 1, dock.Top) is null)
		{
			ball.Center.X = dock.MaxX - ball.Radius;
			ball.Velocity.X = Math.Min(ball.Velocity.X, 0);
		}
	}

	private bool AtEdge(Ball ball, LedgeKey key, double way)
	{
		if (key.Id != 0 || !_ledges.TryGetValue(key, out var dock))
		{
			return false;
		}
		if (way > 0)
		{
			return ball.Center.X >= dock.MaxX - ball.Radius - 0.5 && ScreenAt(dock.MaxX + 1, dock.Top) is null;
		}
		return ball.Center.X <= dock.MinX + ball.Radius + 0.5 && ScreenAt(dock.MinX - 1, dock.Top) is null;
	}

	private static void Fall(Ball ball)
	{
		ball.Support = null;
		// Falling keeps no upward speed, so a ball leaving a rising shelf does not fly up.
		ball.Velocity.Y = Math.Min(ball.Velocity.Y, 0);
	}

	private void Drop(Ball ball, double dt, Dictionary<int, int> riders)
	{
		ball.Velocity.Y -= Gravity * dt;
		var before = ball.Center;
		ball.Center += ball.Velocity * dt;
		ball.Angle -= ball.Velocity.X * dt / ball.Radius * 0.3;
		ball.Hidden = false;
		if (ball.Thrown && ball.Velocity.Length > HitSpeed && HitYeti(ball))
		{
			Smash(ball);
			return;
		}
		// A thrown snowball breaks on the one it hits, and breaks it too
		if (ball.Thrown && ball.Velocity.Length > HitSpeed)
		{
			var struck = _balls.FirstOrDefault(other => other != ball && !other.Gone && !other.Hidden
				&& !IsDragged(other) && !Rests(other, ball)
				&& SnowballVector.Distance(ball.Center, other.Center) < (ball.Radius + other.Radius) * 0.9);
			if (struck is not null)
			{
				Smash(struck);
				Smash(ball);
				return;
			}
		}
		double speed = -ball.Velocity.Y;
		// Landing on top of a free snowball stacks it; a glancing one is pushed aside
		foreach (var other in _balls)
		{
			if (other == ball || other.Gone || riders.ContainsKey(other.Id) || Rests(other, ball) || other.Support is null)
			{
				continue;
			}
			double seat = other.Center.Y + (other.Radius + ball.Radius) * Stacked;
			double apart = ball.Center.X - other.Center.X;
			// A ball can only sit on a ball with nothing on it, and never on one that rests on the
			// falling ball itself. It must be within 0.75 of that ball's radius sideways and must
			// cross the seat height during this step.
			if (Math.Abs(apart) < other.Radius * 0.75 && before.Y >= seat - 0.5 && ball.Center.Y <= seat)
			{
				if (Breaks(ball, speed))
				{
					return;
				}
				ball.Center = new(other.Center.X, seat);
				ball.Velocity = SnowballVector.Zero;
				ball.Support = new OnBall(other.Id);
				BringForward(ball, riders);
				return;
			}
			double reach = (other.Radius + ball.Radius) * 0.9;
			if (SnowballVector.Distance(ball.Center, other.Center) < reach && ball.Center.Y > other.Center.Y)
			{
				double side = apart >= 0 ? 1 : -1;
				// A glancing ball is put on the contact circle at reach, on the side it came from,
				// and leaves sideways at 120 per second or more.
				ball.Center.X = other.Center.X + side * Math.Sqrt(reach * reach - Math.Pow(ball.Center.Y - other.Center.Y, 2));
				ball.Velocity.X = side * Math.Max(Math.Abs(ball.Velocity.X), 120);
			}
		}
		// The highest shelf passed through this step catches it
		(LedgeKey Key, double Top)? landing = null;
		foreach (var (key, ledge) in _ledges)
		{
			if (!ledge.Shown || ball.Center.X < ledge.MinX || ball.Center.X > ledge.MaxX)
			{
				continue;
			}
			double top = ledge.Top - Sink;
			double reached = top - Math.Max(ledge.Velocity.Y, 0) * dt;
			// A ball lands on a shelf it crossed from above during this step; the check allows for
			// a shelf rising into it. The dock (id 0) catches it even if it did not cross from
			// above. The highest such shelf wins.
			if ((before.Y - ball.Radius >= reached - 0.5 || key.Id == 0)
			    && ball.Center.Y - ball.Radius <= top && !Blocked(ledge, ball.Center.X)
			    && top > (landing?.Top ?? double.MinValue))
			{
				landing = (key, top);
			}
		}
		if (landing is { } land)
		{
			if (Breaks(ball, speed))
			{
				return;
			}
			ball.Center.Y = land.Top + ball.Radius;
			ball.Velocity = new(ball.Velocity.X * 0.6, 0);
			ball.Support = new OnLedge(land.Key);
		}
		else
		{
			// If no shown shelf caught it, the bottom of the screen under it does, keyed as that
			// screen's ground.
			foreach (var screen in _screens)
			{
				double floor = screen.MinY + GroundHeight - Sink;
				if (ball.Center.X >= screen.MinX && ball.Center.X <= screen.MaxX && ball.Center.Y - ball.Radius < floor)
				{
					if (Breaks(ball, speed))
					{
						return;
					}
					ball.Center.Y = floor + ball.Radius;
					ball.Velocity = new(ball.Velocity.X * 0.6, 0);
					ball.Support = new OnLedge(new LedgeKey(new(screen.MinX, screen.MinY), Ground));
					break;
				}
			}
		}
		if (_screens.Any(screen => screen.Inset(-ball.Radius, -ball.Radius).Contains(ball.Center.X, ball.Center.Y)))
		{
			if (ball.Aloft > 0)
			{
				Analytics.Capture("snowball fell back from above", new()
				{
					["radius"] = (int)ball.Radius,
					["seconds"] = Math.Floor(ball.Aloft * 10) / 10
				});
			}
			ball.Aloft = 0;
			return;
		}
		// Thrown above the screens, it may still come back down for a while
		if (_screens.Any(screen => ball.Center.X >= screen.MinX - ball.Radius && ball.Center.X <= screen.MaxX + ball.Radius
		                           && ball.Center.Y > screen.MaxY) && ball.Aloft < LongestAloft)
		{
			ball.Aloft += dt;
			ball.Hidden = true;
			return;
		}
		if (_screens.Count != 0)
		{
			ball.Gone = true;
		}
	}

	// Snowballs on the same shelf push each other apart
	private void Collide(Dictionary<int, int> riders)
	{
		for (int i = 0; i < _balls.Count; i++)
		{
			var left = _balls[i];
			if (left.Support is not OnLedge leftOn)
			{
				continue;
			}
			for (int j = i + 1; j < _balls.Count; j++)
			{
				var right = _balls[j];
				if (right.Support is not OnLedge rightOn || rightOn.Key != leftOn.Key)
				{
					continue;
				}
				double apart = right.Center.X - left.Center.X;
				double overlap = (left.Radius + right.Radius) * 0.95 - Math.Abs(apart);
				if (overlap <= 0)
				{
					continue;
				}
				double way = apart >= 0 ? 1 : -1;
				// A ball counts as held when it carries a rider, is dragged, or is pressed against
				// a dock end with no screen beyond, in the way it would be pushed.
				bool leftFixed = riders.ContainsKey(left.Id) || IsDragged(left) || AtEdge(left, leftOn.Key, -way);
				bool rightFixed = riders.ContainsKey(right.Id) || IsDragged(right) || AtEdge(right, rightOn.Key, way);
				if (leftFixed && rightFixed)
				{
					// Both sides are held, by a rider, the pointer or a closed dock end, so each
					// whole stack eases apart by Parting/2 of the overlap per step (10% each)
					// instead of snapping.
					double step = overlap * Parting / 2;
					foreach (var ball in StackWith(left))
					{
						ball.Center.X -= way * step;
					}
					foreach (var ball in StackWith(right))
					{
						ball.Center.X += way * step;
					}
				}
				else
				{
					double leftMass = left.Radius * left.Radius;
					double rightMass = right.Radius * right.Radius;
					// The push is split by mass (r²), so the heavier ball moves less. Example:
					// left r = 20, right r = 10 gives share = 100/500, so the left one takes 20%
					// of the overlap. A held ball takes none of it.
					double share = leftFixed ? 0 : rightFixed ? 1 : rightMass / (leftMass + rightMass);
					left.Center.X -= way * overlap * share;
					right.Center.X += way * overlap * (1 - share);
					double closing = (left.Velocity.X - right.Velocity.X) * way;
					if (closing > 0)
					{
						if (leftFixed)
						{
							right.Velocity.X = left.Velocity.X + way * closing * 0.4;
						}
						else if (rightFixed)
						{
							left.Velocity.X = right.Velocity.X - way * closing * 0.4;
						}
						else
						{
							// An impulse of 1.4 times the closing speed times the reduced mass is
							// a bounce that keeps 0.4 of the closing speed. Against a held ball
							// the other one bounces off at that same 0.4.
							double impulse = closing * 1.4 / (1 / leftMass + 1 / rightMass);
							left.Velocity.X -= way * impulse / leftMass;
							right.Velocity.X += way * impulse / rightMass;
						}
					}
				}
			}
		}
	}

	// A stack of three or more is a snowman: head and body get his look
	private void Dress(Dictionary<int, int> riders)
	{
		foreach (var ball in _balls)
		{
			ball.Decor = SnowballView.Decor.Plain;
		}
		foreach (var ball in _balls)
		{
			if (ball.Support is OnBall)
			{
				continue;
			}
			var stack = Stack(ball, riders);
			if (stack.Count < 3)
			{
				continue;
			}
			var look = ball.Look ?? SnowmanLook.Classic;
			stack[^1].Decor = SnowballView.Decor.Head;
			stack[^1].DecorLook = look;
			stack[^2].Decor = SnowballView.Decor.Body;
			stack[^2].DecorLook = look;
			stack[^1].Angle = 0;
			stack[^2].Angle = 0;
		}
	}

	private void Place(Ball ball)
	{
		// The outline shows on hover or drag, never on a hidden ball.
		bool hovered = _pointer is { } pointer && SnowballVector.Distance(pointer, ball.Center) <= ball.Radius + 2;
		ball.Panel.Show(ball.Center, ball.Radius, ball.Angle, ball.Decor, ball.DecorLook, ball.Hidden,
			!ball.Hidden && (hovered || IsDragged(ball)));
	}

	private void Grab(Ball ball)
	{
		if (_pointer is null || Pressed(ball))
		{
			return;
		}
		Lift(ball);
	}

	private void Lift(Ball ball)
	{
		if (_pointer is not { } pointer)
		{
			return;
		}
		_dragged = (ball, ball.Center - pointer);
		ball.Support = null;
		ball.Velocity = SnowballVector.Zero;
		ball.Thrown = false;
		BringForward(ball, RiderMap());
		System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Hand;
	}

	// Let go fast, a snowball is thrown; let go slowly above another, it
	// is set on top of it
	private void Release()
	{
		if (ReleasedPress() || _dragged is not { } drag)
		{
			return;
		}
		var ball = drag.Ball;
		_dragged = null;
		double speed = ball.Velocity.Length;
		// Throws are capped at ThrowSpeed. Only a release faster than ThrownSpeed counts as a
		// throw that can hit and break things.
		if (speed > ThrowSpeed)
		{
			ball.Velocity *= ThrowSpeed / speed;
		}
		ball.Thrown = speed > ThrownSpeed;
		if (ball.Thrown)
		{
			System.Windows.Input.Mouse.OverrideCursor = null;
			return;
		}
		var riders = RiderMap();
		var below = _balls
			.Where(other => other != ball && !riders.ContainsKey(other.Id) && !Rests(other, ball)
				&& other.Center.Y < ball.Center.Y
				&& Math.Abs(other.Center.X - ball.Center.X) < other.Radius + ball.Radius * 0.4)
			.MaxBy(other => other.Center.Y);
		if (below is not null)
		{
			ball.Center.X = below.Center.X;
			// The ball is put just above the seat (+1) with no speed, so the next Drop lands it
			// stacked on the ball below instead of beside it.
			ball.Center.Y = Math.Max(ball.Center.Y, below.Center.Y + (below.Radius + ball.Radius) * Stacked + 1);
			ball.Velocity = SnowballVector.Zero;
		}
		System.Windows.Input.Mouse.OverrideCursor = null;
	}

	// A snowball and everything on it come to the front, bottom first
	private void BringForward(Ball ball, Dictionary<int, int> riders)
	{
		Ball? current = ball;
		for (int steps = 0; current is not null && steps < 50; steps++)
		{
			current.Panel.OrderFront();
			current = riders.TryGetValue(current.Id, out var above) ? Find(above) : null;
		}
	}

	// Which snowball sits on which: the one below to the one above
	private Dictionary<int, int> RiderMap()
	{
		var riders = new Dictionary<int, int>();
		foreach (var ball in _balls)
		{
			if (ball.Support is OnBall on)
			{
				// Each ball maps to one rider; if two rest on the same ball, the later one in the
				// list wins.
				riders[on.Id] = ball.Id;
			}
		}
		return riders;
	}

	private bool IsLoose(Ball ball, Dictionary<int, int> riders) =>
		ball.Support is OnLedge && !riders.ContainsKey(ball.Id) && !IsDragged(ball);

	private bool Rests(Ball ball, Ball on)
	{
		var support = ball.Support;
		for (int steps = 0; support is OnBall below && steps < 50; steps++)
		{
			if (below.Id == on.Id)
			{
				return true;
			}
			support = Find(below.Id)?.Support;
		}
		return false;
	}

	private int Depth(Ball ball)
	{
		var support = ball.Support;
		int depth = 0;
		while (support is OnBall below && depth < 50)
		{
			support = Find(below.Id)?.Support;
			depth++;
		}
		return depth;
	}

	private static bool Blocked(Ledge ledge, double x)
	{
		foreach (var blocker in ledge.Blockers)
		{
			if (blocker.Contains(x, ledge.Top + 1))
			{
				return true;
			}
		}
		return false;
	}

	// MARK: - Yeti

	public void SendTrain() => _train.Visit();

	public void SendPlough(bool onDock) => _plough.Send(onDock);

	public void SendSanta(bool onDock) => _santa.Send(onDock);

	internal void SendFight(SnowmanFight.Variant? variant = null) => _fight.Send(variant);

	public void SendYeti()
	{
		// With no snowman standing, a tree is doomed instead
		if (!_balls.Any(ball =>
			    ball.Support is not OnBall && !ball.Hidden && !(StackWith(ball).Count < 3))
		    && _trees.DoomNewest())
		{
			return;
		}
		_yeti.Send();
	}

	public bool TreesReady => _trees.Ready;

	public void GrowTree() => _trees.Grow();

	private void StepYeti(double now, double dt)
	{
		// No new hunt while the elves are busy
		if (!_yeti.Hunting && TheElves.Busy)
		{
			return;
		}
		// A doomed tree comes first, unless a hunt for something else is
		// already under way
		if (_trees.Doomed is { } tree)
		{
			if (!_yeti.Hunting || _choppingTree)
			{
				_choppingTree = true;
				if (!_yeti.Hunting)
				{
					_yeti.Send();
				}
				if (_yeti.Step(now, dt, _shownScreens, tree))
				{
					_trees.Chopped(_yeti.X ?? tree.X);
				}
				return;
			}
		}
		_choppingTree = false;
		if (ChaseTrain(now, dt))
		{
			return;
		}
		// The prey is chosen only between hunts and kept by id, so a hunt follows the same
		// snowman.
		if (_yeti.Hunting is false)
		{
			// The prey is a standing snowman of three or more snowballs
			var bottom = _balls.FirstOrDefault(ball => ball.Support is not OnBall && !ball.Hidden
				&& !ball.Gone && !ball.Carried && StackWith(ball).Count >= 3);
			_prey = bottom is null ? [] : StackWith(bottom).Select(ball => ball.Id).ToHashSet();
		}
		// A dragged prey is followed wherever the pointer carries it
		Ball? carried = _dragged is { } drag ? drag.Ball : null;
		List<Ball>? stack =
			carried is not null && _prey.Contains(carried.Id) ? StackWith(carried) : null;
		stack ??= _balls.FirstOrDefault(ball =>
				_prey.Contains(ball.Id) && !ball.Hidden && !ball.Gone
				&& !(StackWith(ball).Count < 3)) is { } stray
			? StackWith(stray)
			: null;
		Yeti.Target? target = stack is null ? null :
			new([.. stack.Select(ball => (ball.Center, ball.Radius))],
				stack[0].Support is OnLedge at && (at.Key.Id == Ground || at.Key.Id == 0),
				carried is not null && stack.Contains(carried));
		if (_yeti.Step(now, dt, _shownScreens, target) && stack is not null)
		{
			Smash(stack[0]);
		}
	}

	private static bool IsWindow(long id) => id != Ground && id != 0;

	// MARK: - Train

	private readonly List<Gift> _letters = [];
	private List<Ball> _ridingBalls = [];
	private List<SnowballVector> _rideOffsets = [];
	private SnowballVector _rideShift = SnowballVector.Zero;
	private int? _ridingTree;
	private SendBubble? _bubble;
	private Friend? _askedFor;
	private SendModel.Picked? _askedCargo;
	private (int Id, SnowballVector Pointer, OutboxSnowman Snowman)? _pressedToPick;

	private void StartTrain(double now)
	{
		if (!_trainWired)
		{
			WireTrain();
		}
		_train.Start(now);
	}

	private void StopTrain()
	{
		_train.Stop();
		_bubble?.Close();
		_bubble = null;
		_askedCargo = null;
		_askedFor = null;
		foreach (var letter in _letters)
		{
			letter.Close();
		}
		_letters.Clear();
		_pressedToPick = null;
		_ridingBalls = [];
		_rideOffsets = [];
		_ridingTree = null;
		_yetiChasing = false;
	}

	private void StepTrain(double now, double dt)
	{
		_train.Step(now, dt, _visitScreens, _shownScreens, Friends.Shared?.Next);
		Ride();
		RefreshBubble(now);
		foreach (var letter in _letters.ToList())
		{
			letter.Step(now, dt, _shownScreens);
		}
	}

	private bool _trainWired;

	// The send bubble, while it waits for the cargo to be picked
	private SendModel? Picking =>
		_bubble?.Model is { Now: SendModel.Step.Cargo } model ? model : null;

	private bool PickTree(int id)
	{
		if (Picking is { } model && _trees.Standing.FirstOrDefault(tree => tree.Id == id) is { } tree)
		{
			Analytics.Capture("tree picked on screen");
			model.Ship(tree, null);
			return true;
		}
		return false;
	}

	// While the cargo is being picked, tapping a snowman picks him;
	// dragging him still lifts him
	private bool PressedToPick(Ball ball, SnowballVector pointer)
	{
		_pressedToPick = null;
		if (Picking is null || StackWith(ball).FirstOrDefault() is not { } bottom)
		{
			return false;
		}
		if (StandingSnowmen.FirstOrDefault(each => each.Id == bottom.Id) is not { } snowman)
		{
			return false;
		}
		_pressedToPick = (ball.Id, pointer, snowman);
		return true;
	}

	private void LiftPicked()
	{
		if (_pressedToPick is not { } pressed || _dragged is not null || _pointer is not { } pointer
		    || SnowballVector.Distance(pointer, pressed.Pointer) < 6)
		{
			return;
		}
		_pressedToPick = null;
		if (Find(pressed.Id) is { } ball)
		{
			Lift(ball);
		}
	}

	private bool ReleasedPick()
	{
		if (_pressedToPick is { } pressed && _dragged is null)
		{
			_pressedToPick = null;
			if (Picking is { } model)
			{
				Analytics.Capture("snowman picked on screen");
				model.Ship(null, pressed.Snowman);
			}
			return true;
		}
		_pressedToPick = null;
		return false;
	}

	private void WireTrain()
	{
		_trainWired = true;
		_train.PlaceTree = (tree, spot) =>
		{
			if (_ridingTree is { } riding)
			{
				_trees.Vanish(riding);
			}
			_ridingTree = null;
			_trees.Carry(null);
			_trees.Plant(tree, spot.X, spot.Screen);
			Puff(new(spot.X, spot.Screen.MinY + 20), spot.Screen);
		};
		_train.PlaceSnowman = (snowman, spot) =>
			StandSnowman(snowman, spot.X, spot.Screen);
		_train.DropNote = (note, from, point) => DropLetter(note, from, point);
		_train.Delivered = delivery => Friends.Shared?.Delivered(delivery);
		_train.Ready = Ask;
		_train.Landed = (point, screen) =>
		{
			Puff(point, screen);
			// The Yeti chases a train that carries a snowman
			if (_ridingBalls.Count == 0 || _yeti.Hunting)
			{
				return;
			}
			_yetiChasing = true;
			_yeti.Send();
			Analytics.Capture("yeti chased the train");
		};
		// The visit is over, with or without the bubble having been answered
		_train.Left = () =>
		{
			DiscardRiding();
			CloseBubble();
		};
		_trees.Picker = PickTree;
		_trees.Sender = id => SendFromCard(new SendModel.Picked(Tree: true, id));
		if (Friends.Shared is { } friends)
		{
			friends.Summon = friend => SummonTrain(friend);
		}
	}

	// No train before there is snow, and only one visit at a time
	private Summons SummonTrain(Friend? friend, SendModel.Picked? cargo = null)
	{
		if (_timer is null)
		{
			return Summons.NoSnow;
		}
		if (_train.AtStation && _bubble is not null)
		{
			return Summons.Busy;
		}
		// Summon's result is passed on unless it is empty or Coming; only then are the friend and
		// cargo kept for the bubble.
		if (_train.Summon(Now) is { } sent and not Summons.Coming)
		{
			return sent;
		}
		_askedFor = friend;
		_askedCargo = cargo;
		return Summons.Coming;
	}

	private string? SendFromCard(SendModel.Picked cargo)
	{
		Analytics.Capture("send to friend tapped", new() { ["object"] = cargo.Object });
		return SummonTrain(null, cargo) switch
		{
			Summons.Coming => null,
			Summons.Busy => Localized.L.Friends.TrainBusy,
			_ => Localized.L.Friends.SnowFirst,
		};
	}

	// The train stopped: the bubble asks whom to send what to
	private void Ask(SnowballVector point, Frame screen)
	{
		if (Friends.Shared is not { } friends)
		{
			return;
		}
		var model = new SendModel(friends.Recipients, _askedFor, friends.NameHere.Length == 0)
		{
			SaveName = friends.SetName,
			// Only what stands on her screens can be sent
			Trees = _trees.Standing,
			Snowmen = StandingSnowmen,
			Asked = _askedCargo,
		};
		var card = _askedCargo?.Object;
		model.Send = async (friend, cargo) =>
		{
			await friends.Send(cargo, friend, card);
			// Looked up again after the send finished, since the picked tree or snowman may be
			// gone by then. If neither still stands, the train leaves with just the cargo.
			var pickedTree = model.PickedTree;
			var tree =  pickedTree is not null ? _trees.Standing.FirstOrDefault(each => each.Id == pickedTree.Id) : null;
			var pickedSnowman = model.PickedSnowman;
			var snowman = pickedSnowman is not null ? StandingSnowmen.FirstOrDefault(each => each.Id == pickedSnowman.Id) : null;
			if ((tree?.X ?? snowman?.X) is { } x)
			{
				// The train fetches what stands on the screen and takes it away
				if (tree is not null)
				{
					_trees.Raise(tree.Id);
				}
				if (snowman is not null && Find(snowman.Id) is { } standing)
				{
					BringForward(standing, RiderMap());
				}
				_train.Took = () =>
				{
					if (tree is not null)
					{
						_ridingTree = tree.Id;
						_trees.Carry(tree.Id, _train.CarryPoint);
					}
					if (snowman is not null && Find(snowman.Id) is { } rider)
					{
						Carry(rider);
					}
				};
				_train.Fetch(cargo, x, Now);
			}
			else
			{
				_train.Depart(cargo, Now);
			}
			// The bubble closes a while after sending, if it is still this one
			var closing = new DispatcherTimer { Interval = TimeSpan.FromSeconds(6) };
			void close(object? a, EventArgs b)
			{
				closing.Stop();
				// The timer closes the bubble only if it is still the one this send came from.
				if (_bubble?.Model == model)
				{
					CloseBubble();
				}
			}
			closing.Tick += close;
			closing.Start();
		};
		model.Cancel = () =>
		{
			Analytics.Capture("train send cancelled");
			_train.Dismiss(Now);
			CloseBubble();
		};
		_bubble?.Close();
		_bubbleSaw = "";
		_bubble = new(point, screen, model);
	}

	private void CloseBubble()
	{
		_bubble?.FadeOut();
		_bubble = null;
		_askedFor = null;
		_askedCargo = null;
	}

	// Every snowman standing on a shelf, as one of two or more snowballs
	private List<OutboxSnowman> StandingSnowmen
	{
		get
		{
			var found = new List<OutboxSnowman>();
			foreach (var ball in _balls)
			{
				if (ball.Support is OnLedge && !ball.Gone && !ball.Carried
				    && StackWith(ball) is { Count: >= 2 } stack)
				{
					var sent = new SentSnowman(stack.Select(ball => ball.Radius).ToArray(),
						stack.Select(ball => ball.Seed).ToArray(), stack.Select(ball => ball.Angle).ToArray(), ball.Look);
					found.Add(new OutboxSnowman(ball.Id, sent, ball.Center.X));
				}
			}
			return found;
		}
	}

	// A snowman that arrived by train stands on the ground of the screen
	private void StandSnowman(SentSnowman sent, double x, Frame screen)
	{
		var key = new LedgeKey(new(screen.MinX, screen.MinY), Ground);
		if (!_ledges.TryGetValue(key, out var ledge))
		{
			return;
		}
		DiscardRiding();
		var onArrival = new SavedStack(SavedPlace.Ground, 0, "", 0, 0, screen.MinX, screen.MinY, x,
			sent.Radii, sent.Seeds, sent.Angles, sent.Look);
		StandUp(onArrival, key, ledge);
		Puff(new(x, ledge.Top + sent.Radii[0]), screen);
		// Zero makes the next tick's Remember run, saving the new snowman.
		_rememberedAt = 0; // Saved on the next tick
		Analytics.Capture("snowman arrived by train");
	}

	private void Ride()
	{
		if (_train.CarryPoint is not { } point)
		{
			// Nothing is carried while the train carries nothing
			if (_ridingBalls.Count != 0 || _ridingTree is not null)
			{
				DiscardRiding();
			}
			return;
		}
		// Cargo that came aboard elsewhere is shown once the train carries it
		if (_ridingBalls.Count == 0 && _ridingTree is null && _train.CargoAboard is { } cargo)
		{
			Board(cargo, point);
		}
		// Ease any correction away so nothing ever leaps, and stop once
		// it's invisible
		_rideShift *= 0.9;
		// The gap shrinks by 10% a step and snaps to zero under Parting. Example: 100 is about 4
		// after 30 steps (0.9^30 ≈ 0.04).
		if (_rideShift.Length < Parting)
		{
			_rideShift = SnowballVector.Zero;
		}
		// Keep the relative heights we captured at boarding, so stacked
		// balls don't flatten
		for (int i = 0; i < _ridingBalls.Count; i++)
		{
			var ball = _ridingBalls[i];
			var top = new SnowballVector(point.X, point.Y + ball.Radius);
			var heights = i < _rideOffsets.Count ? _rideOffsets[i] : SnowballVector.Zero;
			// The bottom sits on the carry point; the others keep their offsets from boarding, so
			// the stack does not flatten.
			ball.Center = (i == 0 ? top : new SnowballVector(point.X, point.Y + _ridingBalls[0].Radius) + heights) + _rideShift;
			ball.Velocity = SnowballVector.Zero;
			ball.Hidden = false;
		}
		_trees.Carry(_ridingTree, point);
	}

	// Create a snowman with all its pieces, or the tree, on the train
	private void Board(Cargo cargo, SnowballVector point)
	{
		if (cargo.Snowman is { } sent)
		{
			Ball? previous = null;
			_rideOffsets = [];
			_rideShift = SnowballVector.Zero;
			for (int i = 0; i < sent.Radii.Length; i++)
			{
				var radius = sent.Radii[i];
				var center = previous is null ? new(point.X, point.Y + radius) : new SnowballVector(
					point.X,
					(previous?.Center.Y ?? 0) + ((previous?.Radius ?? 0) + radius) * Stacked);
				var ball = MakeBall(center, radius, sent.Seeds is { } seeds && i < seeds.Length ? seeds[i] : null);
				ball.Angle = sent.Angles is { } angles && i < angles.Length ? angles[i] : 0;
				if (i == 0)
				{
					ball.Look = sent.Look;
				}
				ball.Carried = true;
				// The balls are chained with OnBall so StackWith and Dress see a snowman; Carried
				// stops them falling.
				ball.Support = previous is null ? null : new OnBall(previous.Id);
				ball.Panel.OrderFront();
				_ridingBalls.Add(ball);
				_rideOffsets.Add(center - new SnowballVector(point.X, point.Y + sent.Radii[0]));
				previous = ball;
			}
		}
		if (cargo.Tree is { } grown)
		{
			_ridingTree = _trees.Board(grown, point);
		}
	}

	// Lift a standing snowman (bottom and all) off his screen onto the train
	private void Carry(Ball bottom)
	{
		var stack = StackWith(bottom);
		// The bottom loses its shelf; Carried keeps Advance from moving any of them while the
		// train holds them.
		bottom.Support = null; // No shelf
		foreach (var ball in stack)
		{
			ball.Carried = true;
			ball.Panel.OrderFront();
		}
		_ridingBalls = stack;
		_rideOffsets = [.. stack.Select(ball => ball.Center - bottom.Center)];
		// The gap to the train is eased away instead of closed in one move
		_rideShift = bottom.Center - (_train.CarryPoint is { } point
			? new SnowballVector(point.X, point.Y + bottom.Radius)
			: SnowballVector.Zero);
		Analytics.Capture("snowman sent away");
	}

	// Take what rides the train off it
	private void DiscardRiding()
	{
		foreach (var ball in _ridingBalls)
		{
			// Hidden, so they leave no snow behind
			ball.Hidden = true;
			Shatter(ball);
		}
		_ridingBalls = [];
		_rideOffsets = [];
		_rideShift = SnowballVector.Zero;
		if (_ridingTree is { } tree)
		{
			_trees.Vanish(tree);
		}
		_ridingTree = null;
		_trees.Carry(null);
	}

	// A snowman or tree changed hands at the station, and a little snow
	// falls where it happened
	private void Puff(SnowballVector point, Frame screen)
	{
		Feed.Publish(new SnowBurst(new((float)(point.X - screen.MinX), (float)(point.Y - screen.MinY)), 220, Vector2.Zero), screen);
	}

	private void DropLetter(string note, string from, SnowballVector point)
	{
		var letter = new Gift(point, GiftLook.Letter);
		letter.Opened = at =>
		{
			_letters.Remove(letter);
			var screen = ScreenAt(at.X, at.Y) ?? _screens.FirstOrDefault();
			if (screen is not { Width: > 0 })
			{
				return;
			}
			_card?.Close();
			_card = new(new Quote(note, null), at, screen, Localized.L.Friends.FromName(from));
		};
		_letters.Add(letter);
	}

	private bool _yetiChasing;

	// The Yeti chases the snowman riding the train until his hunt ends
	private bool ChaseTrain(double now, double dt)
	{
		if (!_yetiChasing)
		{
			return false;
		}
		var riding = _ridingBalls.Where(ball => !ball.Gone).ToList();
		var target = riding.Count == 0 ? null :
			new Yeti.Target([.. riding.Select(ball => (ball.Center, ball.Radius))], true, false) { Riding = true };
		_yeti.Step(now, dt, _shownScreens, target);
		if (!_yeti.Hunting)
		{
			_yetiChasing = false;
		}
		return true;
	}

	// The bubble's lists are refreshed twice a second at most, and redrawn
	// only when what stands on the screens changed
	private string _bubbleSaw = "";
	private double _bubbleRefreshedAt;

	private void RefreshBubble(double now)
	{
		var model = _bubble?.Model;
		if (model is null || now - _bubbleRefreshedAt < 0.5)
		{
			return;
		}
		_bubbleRefreshedAt = now;
		var trees = _trees.Standing;
		var snowmen = StandingSnowmen;
		// The redraw key lists the ids standing, so a change of which trees or snowmen stand is
		// what triggers a redraw.
		var saw = string.Join(",", trees.Select(tree => "t" + tree.Id)) + ";"
			+ string.Join(",", snowmen.Select(snowman => "s" + snowman.Id));
		model.Trees = trees;
		model.Snowmen = snowmen;
		if (saw == _bubbleSaw)
		{
			return;
		}
		_bubbleSaw = saw;
		model.Refresh();
	}

	private double _tickedAt;
	private double _lastRead;
	private SnowballVector? _pointer;
	private SnowballVector _pointerVelocity = SnowballVector.Zero;
	private (float Area, SnowballVector Point, double At)? _seed;
	private int _nextId;

	// MARK: - Carrying

	private (Ball Ball, SnowballVector Grip)? _dragged;

	private (int Id, SnowballVector Pointer)? _pressedToDress;
	private SnowmanCard? _dressCard;
	private int? _dressedId;

	private static string? PendingItem
	{
		get => Prefs.String("pendingItemGift");
		set => Prefs.Set("pendingItemGift", value);
	}

	// The item gift Santa brings; the pending item is saved so it survives
	// a restart before it is delivered
	private Gift? _itemGift;

	private ShownCard? _itemCard;

	private static double ItemSantaWait => SnowballRandom.In(SameSpot, HitSpeed);
	private double _itemSantaAt = double.MaxValue;
	private double _itemAskedAt = double.MinValue;

	private void StepItemGift(double now)
	{
		// _itemAskedAt starts at MinValue, so the first check passes straight away.
		if (PendingItem is null && !Wardrobe.Shared.ClaimedToday && now - _itemAskedAt > 3600
		    && Wardrobe.Shared.License?.Active == true)
		{
			// Asked at most once an hour
			_itemAskedAt = now;
			_ = Claim();
		}
		if (PendingItem is not null && _itemGift is null && _itemSantaAt == double.MaxValue)
		{
			_itemSantaAt = now + ItemSantaWait;
		}
		if (PendingItem is not null && _itemGift is null && now >= _itemSantaAt)
		{
			// Pushed 900 s ahead so Santa is not sent again while this visit is under way.
			_itemSantaAt = now + 900; // No new visit while Santa is still out
			_santa.Send(false);
		}
	}

	private async Task Claim()
	{
		if (await Wardrobe.Shared.ClaimToday() is not { } item)
		{
			return;
		}
		Analytics.Capture("item gift claimed", new() { ["item"] = item });
		PendingItem = item;
		_itemSantaAt = Now + ItemSantaWait;
	}

	private void LeaveItemGift(SnowballVector point)
	{
		Analytics.Capture("item gift left", new() { ["item"] = PendingItem ?? "none" });
		_itemSantaAt = double.MaxValue;
		var gift = new Gift(point, GiftLook.Item);
		gift.Opened = OpenItemGift;
		_itemGift = gift;
	}

	private void OpenItemGift(SnowballVector point)
	{
		_itemGift = null;
		if (PendingItem is not { } item)
		{
			return;
		}
		PendingItem = null;
		if (ScreenAt(point.X, point.Y) is not { } screen)
		{
			return;
		}
		Feed.Publish(new SnowBurst(new((float)(point.X - screen.MinX), (float)(point.Y - screen.MinY)),
			GiftSnow, Vector2.Zero), screen);
		_itemCard = ItemGiftCard.Show(item, point, screen);
	}

	// MARK: - Elves

	private Elves? _elvesMade;

	private Elves TheElves => _elvesMade ??= MakeElves();

	private Elves MakeElves()
	{
		Elves elves = new(Feed)
		{
			Built = StandBuilt
		};
		Elves.Send = ending => elves.Come(ending);
		return elves;
	}

	private void StepElves(double now, double dt) => TheElves.Step(
		now, dt, _visitScreens,
		_settings.Snowballs && !_yeti.Hunting && !_fight.Busy && _plough.Run is null && !_train.Out
		&& _dragged is null && _balls.Count + 3 <= MostBalls);

	// Stand the elves' snowman on the shelf it was built on
	private void StandBuilt(SentSnowman built, double x, Frame screen, bool onDock)
	{
		var key = new LedgeKey(new(screen.MinX, screen.MinY), onDock ? 0 : Ground);
		if (!_ledges.TryGetValue(key, out var ledge))
		{
			return;
		}
		var saved = new SavedStack(onDock ? SavedPlace.Dock : SavedPlace.Ground, 0, "", 0, 0, screen.MinX, screen.MinY, x, built.Radii, built.Seeds, built.Angles, built.Look);
		StandUp(saved, key, ledge);
		_rememberedAt = 0;
		Analytics.Capture("elves left a snowman");
	}

	// A thrown snowball that hits the Yeti or an elf drives them off
	private bool HitYeti(Ball ball)
	{
		double now = Now;
		if (_yeti.Struck(ball.Center, ball.Radius, now))
		{
			// Driven off while chopping, the tree is spared
			if (_choppingTree)
			{
				_trees.Spare();
			}
			Analytics.Capture("yeti hit by snowball", new()
			{
				["after"] = _choppingTree ? "tree" : _yetiChasing ? "train" : "snowman"
			});
			return true;
		}
		if (TheElves.Struck(ball.Center, ball.Radius, now))
		{
			Analytics.Capture("yeti hit by snowball", new() { ["after"] = "elves" });
			return true;
		}
		return false;
	}

	// MARK: - Snowman card

	private void StartExtras(double now)
	{
		StartTrain(now);
	}

	private void StopExtras()
	{
		_pressedToDress = null;
		CloseDressCard();
		_itemGift?.Close(); _itemGift = null; _itemSantaAt = double.MaxValue;
		_itemAskedAt = double.MinValue;
		StopTrain();
	}

	// Pressing a snowman waits to see whether it's a tap, which opens his
	// card, or a drag, which lifts him
	private bool Pressed(Ball ball)
	{
		_pressedToDress = null;
		if (_pointer is not { } at)
		{
			return false;
		}
		if (PressedToPick(ball, at))
		{
			return true;
		}
		if (ball.Carried || StackWith(ball).Count < 3)
		{
			return false;
		}
		_pressedToDress = (ball.Id, at);
		Restack(ball);
		return true;
	}

	private void LiftPressed()
	{
		if (_pressedToDress is { } pressed && _dragged is null
		    && _pointer is { } pointer && SnowballVector.Distance(pointer, pressed.Pointer) >= 4)
		{
			_pressedToDress = null; // A real drag of the snowman
			if (Find(pressed.Id) is { Gone: false } ball)
			{
				Lift(ball);
			}
		}
		LiftPicked();
	}

	// A tap toggles the card, and the whole stack comes forward
	private bool ReleasedPress()
	{
		if (_pressedToDress is { } pressed && _dragged is null)
		{
			_pressedToDress = null;
			if (Find(pressed.Id) is { Gone: false } ball
			    && StackWith(ball).FirstOrDefault() is { } bottom)
			{
				ToggleDressCard(bottom);
				Restack(bottom);
			}
			return true;
		}
		return ReleasedPick();
	}

	private void ToggleDressCard(Ball bottom)
	{
		// Tapping the snowman whose card is open just closes it.
		bool reopened = _dressedId == bottom.Id;
		CloseDressCard();
		if (reopened)
		{
			return;
		}
		Analytics.Capture("snowman card opened", new() { ["dressed"] = bottom.Look is null ? "no" : "yes" });
		// The card refers to the snowman by id, so one that is gone is left alone
		int id = bottom.Id;
		var look = bottom.Look ?? SnowmanLook.Classic;
		var card = new SnowmanCard(look, chosen => Restyle(id, chosen), () =>
		{
			var message = SendFromCard(new(false, id));
			if (message is null)
			{
				CloseDressCard();
			}
			return message;
		}, CloseDressCard);
		var frame = Around(StackWith(bottom));
		// Beside the snowman, on the screen under the top of his middle
		var on = TreeScreens.At(new(frame.MinX + frame.Width / 2, frame.MinY)).Item2;
		card.Beside(frame, on);
		card.Open();
		_dressCard = card;
		_dressedId = id;
	}

	// The bounding box around all his balls
	private static Frame Around(IReadOnlyList<Ball> stack)
	{
		var x = stack.Min(ball => ball.Panel.Placed.MinX);
		var y = stack.Min(ball => ball.Panel.Placed.MinY);
		var right = stack.Max(ball => ball.Panel.Placed.MaxX);
		var bottom = stack.Max(ball => ball.Panel.Placed.MaxY);
		return new(x, y, right - x, bottom - y);
	}

	private void Restack(Ball ball)
	{
		if (StackWith(ball).FirstOrDefault() is not { } bottom)
		{
			return;
		}
		BringForward(bottom, RiderMap());
		// Once more after the input is handled, so the stack stays in front
		Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
		{
			if (!bottom.Gone)
			{
				BringForward(bottom, RiderMap());
			}
		}));
	}

	private void CloseDressCard()
	{
		_dressCard?.Close();
		_dressCard = null;
		_dressedId = null;
	}

	// A card for a snowman that isn't standing anymore is done
	private void KeepDressCard()
	{
		if (_dressedId is not { } id || Find(id) is not { } ball || ball.Gone || ball.Support is OnBall
		    || ball.Carried || StackWith(ball).Count < 3)
		{
			CloseDressCard();
		}
	}

	private void Restyle(int id, SnowmanLook look)
	{
		if (Find(id) is not { Gone: false } ball)
		{
			return; // The card outlived the snowman it was for
		}
		// Classic is stored as no look.
		ball.Look = look == SnowmanLook.Classic ? null : look;
		// Saved with the new look on the next tick
		_rememberedAt = 0;
	}
}
