/*
 * Runs the fight frame by frame, apart from drawing it. A Bout holds two Fighters and plays the
 * Story's acts in order. Each man works through his own list of moves: a move starts with Begin
 * and advances with Tick until Tick reports it done, and the next act loads only when both men's
 * lists are empty. Throws become Flights on a three-point curve; when they land, they queue
 * Effects for the panel to show and clear. Panic replaces a standing man's moves with a run for
 * the edge. PoseOf turns each man's state and current move into the FighterPose that Rig draws.
 */
using System.Windows;

namespace MeldaFen;

/// <summary>
/// The simulation the panel was drawn for - and what it looked at, which it started
/// without. A man is drawn where he is on the desk; doing something somewhere else is
/// what an expression is for.
/// </summary>
internal sealed partial class SnowmanFight
{
    /// <summary>A ball in the air, on a curve through where it left, where it peaks and where it lands.</summary>
    private sealed class Flight(SnowballVector start, SnowballVector through, SnowballVector end, double time, int? target, Aim? aim, double size = 1)
    {
        /// <summary>
        /// Start, Through and End must have three different x values. At divides by their
        /// differences, so two equal x values would give a zero denominator.
        /// </summary>
        public readonly SnowballVector Start = start, Through = through, End = end;
        public readonly double Time = time;
        public readonly int? Target = target;
        public readonly Aim? Aim = aim;
        public readonly double Size = size;
        public double Age;

        /// <summary>
        /// Goes from 0 to 1 over Time seconds and stays at 1 after, so a flight that is not yet
        /// removed is drawn where it landed.
        /// </summary>
        public double Progress => Clamped(Age / Time);

        /// <summary>Where the ball is - the curve through the three points, taken along x.</summary>
        public SnowballVector At(double progress)
        {
            var x = Start.X + (End.X - Start.X) * progress;
            // The three Lagrange basis weights for a quadratic in x. Each weight is 1 at its own
            // point and 0 at the other two. For example, with x values 0, 50 and 100, progress 0.5
            // gives x = 50, so a = 0, b = 1 and c = 0, and the ball is exactly at Through.Y.
            var a = (x - Through.X) * (x - End.X) / ((Start.X - Through.X) * (Start.X - End.X));
            var b = (x - Start.X) * (x - End.X) / ((Through.X - Start.X) * (Through.X - End.X));
            var c = (x - Start.X) * (x - Through.X) / ((End.X - Start.X) * (End.X - Through.X));
            return new(x, a * Start.Y + b * Through.Y + c * End.Y);
        }
    }

    /// <summary>
    /// Everything a man does goes into this room, and everything he can be seen doing
    /// comes out of it - feelings as well as feet.
    /// </summary>
    private sealed partial class Bout
    {
        /// <summary>
        /// Arm angles for hanging at rest. Pose code mixes from and back to these.
        /// </summary>
        public const double FrontRest = -2.15, BackRest = 2.15;

        /// <summary>Point at a man and one goes - slow enough to track.</summary>
        private const double ThrowSpeed = 430;

        /// <summary>How late a stumble is into his own fall - the first bump goes when he does.</summary>
        private const double PoofAt = 0.5;

        /// <summary>How long a hat takes to come off - and how long it is left off for the other to find.</summary>
        public const double HatTime = 0.95, LingerTime = 1.3, FadeTime = 0.6;

        /// <summary>A fall past flat - some lean, plus flopping over.</summary>
        public const double Lying = -1.5;

        /// <summary>How long a tossed flag is in the air.</summary>
        public const double FlagTime = 0.7;

        /// <summary>
        /// Screen and Floor are fixed when the bout is made. Story positions are x values on the
        /// desk, and heights are measured up from Floor.
        /// </summary>
        public readonly Frame Screen;
        public readonly double Floor, Scale;
        public readonly bool Sent;
        public readonly Story Story;
        public readonly Fighter[] Men;
        /// <summary>
        /// Flights are removed when they land, so Brace can tell a throw at him is still coming
        /// just by whether one is listed with his index as its Target.
        /// </summary>
        public readonly List<Flight> Flights = [];
        /// <summary>
        /// Filled during Advance and emptied by the caller after it has shown them, so each effect
        /// is shown once.
        /// </summary>
        public readonly List<Effect> Effects = [];
        /// <summary>
        /// Seconds since the bout began. Flags, hats, mounds and the fade-out are all measured from
        /// stamps taken off this clock.
        /// </summary>
        public double Age;
        public double WallX, WallHeight;
        public (double X, double Height, double Way, double At)? Tossed;
        /// <summary>
        /// Index into Story.Acts. Panic pushes it to the end, so no further act is loaded.
        /// </summary>
        private int _act;
        /// <summary>
        /// Set once, when the last act finishes. Everything after that is the 1.3 s linger and then
        /// the 0.6 s fade.
        /// </summary>
        private double? _endedAt;

        /// <summary>Once the screen asks for the puppet back, nobody starts anything new - they get back under cover and go.</summary>
        private bool _panicked;

        public Bout(Frame screen, double floor, double scale, bool sent, Story story)
        {
            Screen = screen;
            Floor = floor;
            Scale = scale;
            Sent = sent;
            Story = story;
            // Man 0 starts facing right and man 1 facing left. Story puts man 0 on the left, so
            // they face each other.
            Men = [new(story.Spawn[0], 1), new(story.Spawn[1], -1)];
            for (var i = 0; i < 2; i++) Men[i].Load(story.Acts[0][i]);
        }

        public double Size(int i) => Scale * Men[i].Size;

        /// <summary>How much of that man is there: full size somewhere, shrinking as he goes.</summary>
        public double Fading => _endedAt is { } at ? Ease((Age - at - LingerTime) / FadeTime) : 0;

        /// <summary>
        /// True 1.9 s after the last act finished (LingerTime + FadeTime). The caller then drops
        /// the bout.
        /// </summary>
        public bool Finished => _endedAt is { } at && Age > at + LingerTime + FadeTime;

        /// <summary>How far into a mound the man has sunk - gone to nothing while the weather still has him.</summary>
        public double MoundSize(int i) => Men[i].PileAt is { } at ? Ease((Age - at) / 0.25) * (1 - Fading) : 0;

        public void Advance(double dt)
        {
            // Flights move before the men run. A ball that lands this frame is then already gone
            // when a bracing man checks for it.
            Age += dt;
            MoveFlights(dt);
            for (var i = 0; i < 2; i++) Run(i, dt);

            // When both have nothing left to do, the story has said its piece.
            if (_endedAt is null && Men.All(m => m.Current is null))
            {
                // With the index already past the end, as Panic leaves it, this increment keeps it
                // past the end, and the bout is marked ended.
                _act++;
                if (_act < Story.Acts.Count)
                    for (var i = 0; i < 2; i++) Men[i].Load(Story.Acts[_act][i]);
                else _endedAt = Age;
            }
        }

        /// <summary>A plough is coming - everyone still standing drops what he is doing and runs for it.</summary>
        public void Panic(double front, double way)
        {
            // Runs once per bout, and never after the story has ended.
            if (_panicked || _endedAt is not null) return;
            _panicked = true;

            // Nobody starts a new act or finishes queueing the one in hand - that would
            // walk a man back into view while the clear-up runs.
            _act = Story.Acts.Count;
            foreach (var man in Men)
            {
                // A man who is gone, or who has started to crumble, keeps what he has. A man still
                // offstage never appears at all.
                if (man.Gone || man.HatFrom is not null) continue;
                if (man.Current?.Kind is MoveKind.Offstage)
                {
                    man.Gone = true;
                    man.Load([]);
                    continue;
                }
                // A man already diving out carries on.
                if (man.Current?.Kind is MoveKind.Dive) continue;

                // Whatever he is doing stops - a man mid-throw does not throw at the puppet.
                var away = (man.X - front) * way >= 0 ? way : -way;
                var rest = new List<Move>();
                // A man lying down has to get up before he can jump.
                if (man.Current?.Kind is MoveKind.Stumble or MoveKind.Lie) rest.Add(Move.GetUp);
                if (man.Flag)
                {
                    // A raised flag is thrown away, backwards from the way he runs, so it does not
                    // vanish between frames.
                    Tossed = (man.X, 40 * Scale, -away, Age);
                }
                man.Turned = false;
                man.Flag = false;
                man.Holding = false;
                // Clearing Targeted means no move in his new list can be held up waiting for a
                // ball. Flights already in the air still land and puff.
                man.Targeted = false;
                WallHeight = 0;
                rest.AddRange([Move.Jump(Face.Shock, Emote.Alert), Move.Wait(SnowballRandom.In(0.05, 0.3), Face.Shock, Emote.Alert, tremble: true), Move.Walk(away > 0 ? Story.MaxX - 24 : Story.MinX + 24, Gait.Run, Face.Shock, Emote.Alert), Move.Dive]);
                // Load resets his clock and Began, so the jump's Begin runs next frame.
                man.Load([.. rest]);
            }
        }

        /// <summary>
        /// Every flight is aged first, then each one due is landed, and only after that are they
        /// removed, so Land sees each finished flight exactly once.
        /// </summary>
        private void MoveFlights(double dt)
        {
            foreach (var flight in Flights) flight.Age += dt;
            foreach (var flight in Flights) if (flight.Age >= flight.Time) Land(flight);
            Flights.RemoveAll(f => f.Age >= f.Time);
        }

        private void Land(Flight flight)
        {
            switch (flight.Aim)
            {
                case Aim.Head: Effects.Add(new Effect.Puff(flight.End.X, flight.End.Y, 14, 110)); break;
                case Aim.Wall:
                    // A tall wall loses its top; a low one is flattened.
                    WallHeight = WallHeight > 0.6 ? 0.5 : 0;
                    Effects.Add(new Effect.Puff(flight.End.X, flight.End.Y, WallHeight == 0 ? 20 : 10, WallHeight == 0 ? 130 : 80));
                    break;
                // Only DropBall makes flights with no aim. Its puff is set on the ground rather
                // than at End.Y.
                case null: Effects.Add(new Effect.Puff(flight.End.X, 1, 4, 40)); break;
                default: Effects.Add(new Effect.Puff(flight.End.X, flight.End.Y, 8, 70)); break;
            }
        }

        private void Run(int i, double dt)
        {
            var me = Men[i];
            var move = me.Current;
            if (move is null) return;
            // Begin runs on the first frame a move is current, before its clock starts counting.
            if (!me.Began)
            {
                me.Began = true;
                me.Clock = 0;
                Begin(i, move);
            }
            me.Clock += dt;
            // A finished move steps the index on without starting the next one. The next Begin
            // runs on the following frame, so even an instant move such as Turn takes one frame.
            if (!Tick(i, move, dt)) return;
            if (move.Kind == MoveKind.Dive) me.Gone = true;
            me.Index++;
            me.Clock = 0;
            me.Began = false;
        }

        private void Begin(int i, Move move)
        {
            var me = Men[i];
            switch (move.Kind)
            {
                case MoveKind.Rise: Effects.Add(new Effect.Puff(me.X, 3, 8, 60)); break;
                case MoveKind.Turn: me.Turned = move.Away; break;
                // Scoop and WindUp draw their timings here. Tick and Apply both read the same
                // stored value, so the pose and the end of the move agree.
                case MoveKind.Scoop: me.ScoopTime = SnowballRandom.In(0.36, 0.5); break;
                case MoveKind.WindUp:
                    me.Holding = true;
                    me.Style = Pick(ThrowStyle.All);
                    me.WindTime = SnowballRandom.In(0.26, 0.42);
                    break;
                case MoveKind.Brace: me.Flair = SnowballRandom.In(0.85, 1.15); break;
                case MoveKind.Release: me.Holding = false; Launch(i, move.Aim); break;
                case MoveKind.DropBall:
                    // A snowball made just to be shown - handed down, not thrown - and a
                    // screen nobody is sitting at has somewhere to start rolling.
                    me.Holding = false;
                    var facing = Facing(i);
                    var s = Size(i);
                    // The hands are 15 * size in front of him and 24 * size up. The ball falls to
                    // the ground 8 ahead of them in 0.24 s, the same time the DropBall move lasts.
                    var hands = new SnowballVector(me.X + facing * 15 * s, 24 * s);
                    Flights.Add(new(hands, hands + new SnowballVector(facing * 3, -8 * s), new(hands.X + facing * 8, 0), 0.24, null, null));
                    break;
                case MoveKind.Stumble:
                    me.From = me.X;
                    Effects.Add(new Effect.Puff(me.X, 8, 8, 70));
                    break;
                // Starts the hat clock. The man himself stays visible until Tick marks him Gone
                // after HatTime.
                case MoveKind.Crumble: me.HatFrom = Age; break;
                case MoveKind.FlagOut: me.Flag = true; break;
                case MoveKind.FlagAway:
                    me.Flag = false;
                    // The flag leaves from just in front of him, at flag height, heading backwards
                    // from the way he faces.
                    Tossed = (me.X + Facing(i) * 14 * Size(i), 40 * Size(i), -Facing(i), Age);
                    break;
                case MoveKind.Build:
                    WallX = move.To;
                    WallHeight = 0;
                    break;
                case MoveKind.Dive: Effects.Add(new Effect.Puff(me.X, 3, 10, 80)); break;
            }
        }

        /// <summary>Carry a move on by one frame - true once it is done and the next can start.</summary>
        private bool Tick(int i, Move move, double dt)
        {
            var me = Men[i];
            var c = me.Clock;
            switch (move.Kind)
            {
                case MoveKind.Walk:
                    // The step is Speed × Pace × dt. When the distance left fits within one step,
                    // he lands exactly on the target and the move ends, so he never overshoots.
                    var left = move.To - me.X;
                    var step = Speed(move.Gait) * me.Pace * dt;
                    if (move.Gait == Gait.Run) Sweat(i);
                    if (Math.Abs(left) <= step)
                    {
                        me.Walked += Math.Abs(left);
                        me.X = move.To;
                        return true;
                    }
                    me.X += Math.Sign(left) * step;
                    me.Walked += step;
                    return false;
                case MoveKind.Turn: return true;
                case MoveKind.Rise: return c >= 0.45;
                case MoveKind.Jump: return c >= 0.3;
                case MoveKind.Scoop: return c >= me.ScoopTime;
                case MoveKind.WindUp: return c >= me.WindTime;
                case MoveKind.Release: return c >= 0.26;
                case MoveKind.Brace:
                    // Until the ball thrown at him has come down - whether it came before he braced or not.
                    if (!me.Targeted || Flights.Any(f => f.Target == i)) return false;
                    me.Targeted = false;
                    return true;
                case MoveKind.DropBall: return c >= 0.24;
                case MoveKind.Shove: return c >= 0.2;
                case MoveKind.Stumble:
                    // His x eases from where he was shoved to the stumble target over PoofAt
                    // seconds, and a second puff marks the landing.
                    me.X = Mix(me.From, move.To, Ease(c / PoofAt));
                    if (c < PoofAt) return false;
                    Effects.Add(new Effect.Puff(me.X, 4, 12, 90));
                    return true;
                case MoveKind.GetUp: return c >= 0.38;
                case MoveKind.Crumble:
                    if (c < HatTime) return false;
                    // After HatTime he drops into a mound: PileAt starts MoundSize, Gone hides the
                    // figure, and the Burst goes out at 20 × size above the floor.
                    me.PileAt = Age;
                    me.Gone = true;
                    Effects.Add(new Effect.Burst(me.X, 20 * Size(i)));
                    return true;
                case MoveKind.FlagOut or MoveKind.FlagAway: return c >= 0.25;
                case MoveKind.Build:
                    // The wall grows in a straight line over the move's time, from 0 to full
                    // height 1.
                    WallHeight = Clamped(c / move.Time);
                    return c >= move.Time;
                case MoveKind.GrabHat:
                    // The hat changes heads halfway through the grab. From then on the panel draws
                    // the loser's hat on this man.
                    if (c >= 0.25) Men[1 - i].WornBy = i;
                    return c >= 0.5;
                case MoveKind.Dive: return c >= 0.38;
                // Wait, Stagger, Cheer, Dance and the other timed moves all end after their own
                // Time.
                default: return c >= move.Time;
            }
        }

        private void Sweat(int i)
        {
            var me = Men[i];
            // Throttled to one drop every 0.1 s of bout time, however many frames pass.
            if (Age < me.SweatAt) return;
            me.SweatAt = Age + 0.1;
            var way = Facing(i);

            // The neck, tucked in behind, on the back of the run.
            Effects.Add(new Effect.Sweat(me.X - way * 7 * Size(i), 46 * Size(i), -way));
        }

        /// <summary>How fast each gait takes him - somebody has worked out how fast a snowman can run.</summary>
        private static double Speed(Gait gait) => gait switch
        {
            Gait.Waddle => 78,
            Gait.Trot => 140,
            Gait.Run => 240,
            Gait.Tiptoe => 105,
            _ => 130
        };

        /// <summary>
        /// The throw's direction comes from where both men stand now, not from Facing, so a man who
        /// has turned away still throws toward the other.
        /// </summary>
        private void Launch(int i, Aim aim)
        {
            var other = 1 - i;
            var way = Men[other].X >= Men[i].X ? 1 : -1;
            var scale = Size(i);
            var style = Men[i].Style;
            // The ball leaves 14 × size in front of him, at the hand height of his ThrowStyle.
            var ours = new SnowballVector(Men[i].X + way * 14 * scale, style.HandHeight * scale);
            var them = Men[other].X;

            SnowballVector through, end;
            int? target = other;
            switch (aim)
            {
                case Aim.Head:
                    // Head: the ball lands 7 × their size short of their centre, at head height.
                    // The peak is halfway, and its height rises with distance times the style's
                    // Arc. For example, with an overhand throw at scale 1 from x 100 toward 300,
                    // the ball leaves at 114, peaks over 203.5 at y 80.92 and lands at 293.
                    end = new SnowballVector(them - way * 7 * Size(other), 40 * Size(other));
                    through = new SnowballVector((ours.X + end.X) / 2, 40 * scale + Math.Abs(them - ours.X) * style.Arc);
                    break;
                case Aim.Over:
                    // Over, Under, Low and Wide all pass directly over him at a height picked for
                    // that aim, then land beyond him. Brace uses Through.X to time the dodge.
                    through = new(them, SnowballRandom.In(Tallest, 54) * Size(other));
                    end = new(them + way * SnowballRandom.In(35, 75), 0);
                    break;
                case Aim.Under:
                    through = new(them, SnowballRandom.In(8, 13) * Size(other));
                    end = new(them + way * SnowballRandom.In(24, 50), 0);
                    break;
                case Aim.Low:
                    through = new(them, SnowballRandom.In(34, 40) * Size(other));
                    end = new(them + way * SnowballRandom.In(40, 70), 0);
                    break;
                case Aim.Wide:
                    through = new(them, SnowballRandom.In(76, 92) * Size(other));
                    end = new(them + way * SnowballRandom.In(70, 110), 0);
                    break;
                case Aim.Shy:
                    end = new(them - way * SnowballRandom.In(16, 30), 0);
                    through = new((ours.X + end.X) / 2, 42 * scale + Math.Abs(them - ours.X) * style.Arc * 0.7);
                    break;
                case Aim.Short:
                    // Short has no target, so no one is marked to brace. It lands halfway between
                    // the two men.
                    target = null;
                    end = new(Men[i].X + way * Math.Abs(them - Men[i].X) * 0.5, 0);
                    through = new((ours.X + end.X) / 2, 42 * scale + 16);
                    break;
                default:
                    // Any other aim is a wall shot, to the wall's x at 20 × bout scale, without
                    // either man's size.
                    end = new(WallX, 20 * Scale);
                    through = new((ours.X + end.X) / 2, 40 * scale + Math.Abs(WallX - ours.X) * 0.2);
                    break;
            }

            // Marked as soon as the ball leaves, so a Brace started later still waits for it.
            if (target is { } t) Men[t].Targeted = true;

            var speed = ThrowSpeed * style.Speed * SnowballRandom.In(0.92, 1.08);
            // Flight time is horizontal distance over speed. In the Head example, 179 / 430 is
            // about 0.42 s for an overhand throw with no jitter.
            Flights.Add(new(ours, through, end, Math.Abs(end.X - ours.X) / speed, target, aim, SnowballRandom.In(0.9, 1.2)));
        }

        /// <summary>
        /// Each faces the other - unless he has turned away, and when they stand on the
        /// same spot he keeps the way he last looked.
        /// </summary>
        public double Facing(int i)
        {
            var apart = Men[1 - i].X - Men[i].X;
            // Facing is updated only when they are more than 1 apart, so when they overlap he
            // keeps the last way he looked.
            if (Math.Abs(apart) > 1) Men[i].LastWay = apart > 0 ? 1 : -1;
            return Men[i].Turned ? -Men[i].LastWay : Men[i].LastWay;
        }

        /// <summary>Where a man is and what he is doing, in the puppet panel's own units.</summary>
        public FighterPose PoseOf(int i)
        {
            var me = Men[i];
            var pose = new FighterPose(me.X, Facing(i));
            // Each man's clock is offset by 0.37 s, so the two do not breathe or blink in step.
            var time = Age + i * 0.37;
            pose.Visible = !me.Gone;
            pose.Holding = me.Holding;
            pose.Flag = me.Flag;
            pose.Hat = me.HatFrom is null;
            pose.Squash = 1 + Math.Sin(time * 3) * 0.015;
            // Blinks for 0.11 s out of every 2.7 s.
            if (time % 2.7 < 0.11) pose.Look = Face.Blink;

            // A move that has not had its Begin yet, such as one loaded this frame, is drawn as a
            // plain standing pose.
            if (me.Current is { } move && me.Began) Apply(move, ref pose, i, time);
            return pose;
        }

        private static void Express(ref FighterPose pose, Move move)
        {
            if (move.Look is { } look) pose.Look = look;
            pose.Sign = move.Sign;
        }

        /// <summary>What each move looks like in the middle of it - a man in the middle does not have arms folded behind him.</summary>
        private void Apply(Move move, ref FighterPose pose, int i, double time)
        {
            var me = Men[i];
            var c = me.Clock;
            var s = Size(i);
            switch (move.Kind)
            {
                case MoveKind.Offstage: pose.Visible = false; break;
                // Rises from 70 × size below the floor to rest over 0.45 s, with a small bounce
                // near the middle of the rise.
                case MoveKind.Rise: pose.Lift = -70 * s * (1 - Ease(c / 0.45)) + Arc(c / 0.45) * 6 * s; break;
                case MoveKind.Walk:
                    Walk(ref pose, me, move.Gait, move.To, s, time);
                    Express(ref pose, move);
                    break;
                case MoveKind.Wait:
                    Express(ref pose, move);
                    if (move.Tremble) pose.Lean = Math.Sin(c * 55) * 0.03;
                    break;
                case MoveKind.Jump:
                    pose.Lift = Arc(c / 0.3) * 11 * s;
                    Express(ref pose, move);
                    break;
                case MoveKind.Scoop:
                    var drop = me.ScoopTime / 3;
                    // The 0.42 s default splits into thirds: bend down, hold, then straighten up.
                    var down = Ease(c / drop) * (1 - Ease((c - 2 * drop) / drop));
                    pose.Lean = down * 0.55;
                    pose.Squash = 1 - down * 0.08;
                    pose.Front = Mix(FrontRest, -2.9, down);
                    break;
                case MoveKind.WindUp:
                    var wound = Ease(c / me.WindTime);
                    pose.Lean = me.Style.WindLean * wound;
                    pose.Front = Mix(FrontRest, me.Style.PullBack, wound);
                    pose.Look = move.Look ?? Face.Normal;
                    if (me.Style == ThrowStyle.Hopping) pose.Squash = 1 - 0.14 * wound;
                    if (me.Style == ThrowStyle.Lob) pose.Squash = 1 - 0.06 * wound;

                    // A spin winds up a little way round - a throw without it is the flip it was.
                    if (me.Style == ThrowStyle.Spin && wound < 0.85 && Math.Sin(wound * 19) < 0) pose.Way = -pose.Way;
                    break;
                case MoveKind.Release:
                    // The first 0.12 s swings the arm from pulled back to thrown through, and the
                    // next 0.14 s returns it to rest. Together they fill Release's 0.26 s.
                    if (c < 0.12)
                    {
                        pose.Lean = Mix(me.Style.WindLean, me.Style.FollowLean, c / 0.12);
                        pose.Front = Mix(me.Style.PullBack, me.Style.Through, c / 0.12);
                    }
                    else
                    {
                        pose.Lean = Mix(me.Style.FollowLean, 0, (c - 0.12) / 0.14);
                        pose.Front = Mix(me.Style.Through, FrontRest, (c - 0.12) / 0.14);
                    }
                    if (me.Style == ThrowStyle.Hopping) pose.Lift = Arc(c / 0.26) * 13 * s;
                    pose.Look = Face.Happy;
                    break;
                case MoveKind.Brace: Brace(ref pose, move.Reaction, i, s, time); break;
                case MoveKind.DropBall:
                    // The front arm drops to the Lying angle over 0.12 s. Lying stands in as a
                    // dropped-arm angle here, not as a fall.
                    pose.Front = Mix(FrontRest, Lying, c / 0.12);
                    pose.Back = Mix(BackRest, 1.5, c / 0.12);
                    pose.Look = Face.Normal;
                    break;
                case MoveKind.Shove:
                    if (c < 0.12)
                    {
                        pose.Lean = Mix(0, -0.2, c / 0.12);
                        pose.Front = Mix(FrontRest, 0.4, c / 0.12);
                        pose.Back = Mix(BackRest, 0.4, c / 0.12);
                    }
                    else
                    {
                        // The lunge takes the last 0.08 s of the 0.2 s shove, with both arms
                        // thrust out.
                        pose.Lean = Mix(-0.2, 0.42, (c - 0.12) / 0.08);
                        pose.Front = Lying;
                        pose.Back = Lying;
                    }
                    pose.Look = Face.Angry;
                    break;
                case MoveKind.Stumble:
                    pose.Lean = Mix(0, Lying, Ease(c / 0.3));
                    // Lifted by how far he leans, so a man tipped over rests on his side rather
                    // than sinking into the floor, plus a bounce.
                    pose.Lift = Math.Abs(Math.Sin(pose.Lean)) * 11 * s + Arc(c / 0.42) * 14 * s;
                    pose.Look = Face.Shock;

                    // Wider apart than standing - nothing held together right to the last.
                    pose.Front = -0.8 + Math.Sin(c * 40) * 0.5;
                    pose.Back = 0.8 - Math.Sin(c * 40) * 0.5;
                    break;
                case MoveKind.Lie:
                    pose.Lean = Lying;
                    pose.Lift = 11 * s;
                    pose.Look = Face.Dizzy;
                    pose.Front = -1.2 + Math.Sin(c * 18) * 0.2;
                    pose.Back = 1.2 - Math.Sin(c * 18) * 0.2;
                    break;
                case MoveKind.GetUp:
                    pose.Lean = Mix(Lying, 0, Ease(c / 0.38));
                    pose.Lift = Math.Abs(Math.Sin(pose.Lean)) * 11 * s + Arc(c / 0.38) * 4 * s;
                    pose.Look = Face.Dizzy;
                    break;
                case MoveKind.Crumble:
                    pose.Look = Face.Dizzy;
                    pose.Lean = -0.28 * (1 - Ease(c / 0.2)) + Math.Sin(c * 38) * 0.2 * (1 - c / 0.5);
                    pose.Squash = 1 - 0.22 * (1 - Ease(c / 0.16));
                    pose.Front = -0.9 + Math.Sin(c * 40) * 0.5;
                    pose.Back = 0.9 - Math.Sin(c * 40) * 0.5;
                    break;
                case MoveKind.Stagger:
                    pose.Look = Face.Dizzy;
                    pose.Lean = Math.Sin(c * 9) * 0.24;
                    pose.Lift = Math.Abs(Math.Sin(c * 9)) * 2 * s;
                    break;
                case MoveKind.Cheer: Cheer(ref pose, c, s); break;
                case MoveKind.Dance:
                    // Faces alternate about every 0.29 s, and the hop is timed to the same wave.
                    pose.Way = Math.Sin(c * 11) > 0 ? 1 : -1;
                    pose.Lift = Math.Abs(Math.Sin(c * 11)) * 9 * s;
                    pose.Front = -0.5 + Math.Sin(c * 22) * 0.3;
                    pose.Back = 0.5 - Math.Sin(c * 22) * 0.3;
                    pose.Look = Face.Happy;
                    break;
                case MoveKind.Taunt:
                    pose.Lean = Math.Sin(c * 20) * 0.2;
                    pose.Lift = Math.Abs(Math.Sin(c * 10)) * 2 * s;
                    pose.Squash = 1 + Math.Sin(c * 20) * 0.05;
                    pose.Look = Face.Happy;
                    pose.Front = -0.6;
                    pose.Back = 0.6;
                    break;
                case MoveKind.Mourn:
                    pose.Lean = 0.24;
                    pose.Look = Face.Sad;
                    pose.Front = -2.6;
                    pose.Back = 2.6;
                    break;
                case MoveKind.Pant:
                    pose.Lean = 0.24 + Math.Sin(c * 14) * 0.06;
                    pose.Squash = 1 + Math.Sin(c * 14) * 0.03;
                    pose.Look = Face.Sad;
                    pose.Front = -2.7;
                    pose.Back = 2.7;
                    break;
                case MoveKind.FlagOut:
                    pose.Front = Mix(FrontRest, -0.5, c / 0.25);
                    pose.Look = Face.Sad;
                    break;
                case MoveKind.FlagAway:
                    pose.Front = Mix(-0.5, 0.8, c / 0.25);
                    pose.Look = Face.Sly;
                    break;
                case MoveKind.Wave:
                    pose.Front = -0.5 + Math.Sin(c * 9) * 0.35;
                    pose.Lift = Math.Abs(Math.Sin(c * 4.5)) * 2 * s;
                    pose.Look = Face.Sad;
                    // Pops to 1.25 over 0.1 s, then settles to 1 over the next 0.1 s.
                    pose.Bubble = c < 0.1 ? Mix(0, 1.25, c / 0.1) : Mix(1.25, 1, (c - 0.1) / 0.1);
                    break;
                case MoveKind.Handshake:
                    pose.Front = -1.35 + Math.Sin(c * 14) * 0.2;
                    pose.Lift = Math.Abs(Math.Sin(c * 14)) * 1.5 * s;
                    pose.Look = Face.Happy;
                    pose.Sign = Emote.Heart;
                    break;
                case MoveKind.Build:
                    pose.Lean = Math.Abs(Math.Sin(c * 9)) * 0.45;
                    pose.Front = -2.75;
                    pose.Look = Face.Shock;
                    break;
                case MoveKind.Hide:
                    pose.Squash = 0.5;
                    pose.Wide = 1.04;
                    pose.Front = -0.9;
                    pose.Back = 0.9;
                    pose.Look = Face.Shock;
                    break;
                case MoveKind.Peek:
                    // Rises over 0.2 s, holds, and drops from 0.75 s, so he is back down as Peek's
                    // 0.95 s ends.
                    var seen = Ease(c / 0.2) * (1 - Ease((c - 0.75) / 0.2));
                    pose.Squash = Mix(0.5, 0.92, seen);
                    pose.Wide = 1.04;
                    pose.Lean = Math.Sin(c * 16) * 0.08 * seen;
                    pose.Look = Face.Happy;
                    break;
                case MoveKind.GrabHat:
                    pose.Lean = Arc(c / 0.5) * 0.55;
                    pose.Front = -2.8;
                    pose.Look = Face.Sly;
                    break;
                case MoveKind.Dive:
                    var progress = c / 0.38;
                    // In the first half of the dive he hops up, and Arc clamps to zero after that.
                    // In the second half he sinks as far as 70 × size. For example, at progress
                    // 0.75 the lift is -35 × size.
                    pose.Lift = Arc(progress * 2) * 14 * s - 70 * s * Clamped(progress * 2 - 1);
                    pose.Look = Face.Shock;
                    pose.Front = -0.5;
                    pose.Back = 0.5;
                    break;
            }
        }

        private static void Walk(ref FighterPose pose, Fighter me, Gait gait, double to, double s, double time)
        {
            // Within half a unit of the target the pose stays standing, so no step is drawn for a
            // leftover fraction.
            if (Math.Abs(to - me.X) <= 0.5) return;
            var way = to > me.X ? 1 : -1;
            // Walking backward, he keeps facing the way he came from.
            pose.Way = gait == Gait.Backward ? -way : way;
            switch (gait)
            {
                case Gait.Backward:
                case Gait.Waddle or Gait.Trot:
                    // The stride phase comes from distance walked, not time, so the legs never
                    // slide. Waddle steps every 8 units, and Trot and Backward every 10, all times
                    // size.
                    var step = me.Walked / ((gait == Gait.Waddle ? 8 : 10) * s);
                    pose.Lift = Math.Abs(Math.Sin(step)) * 3.5 * s;
                    pose.Lean = Math.Sin(step) * 0.14 + (gait == Gait.Backward ? -0.12 : 0);
                    pose.Front = FrontRest + Math.Sin(step) * 0.35;
                    pose.Back = BackRest + Math.Sin(step) * 0.35;
                    break;
                case Gait.Run:
                    var run = me.Walked / (7 * s);
                    pose.Lift = Math.Abs(Math.Sin(run)) * 6 * s;
                    pose.Lean = 0.2 + Math.Sin(run) * 0.14;
                    pose.Front = -0.45 + Math.Sin(time * 26) * 0.45;
                    pose.Back = 0.45 - Math.Sin(time * 26) * 0.45;
                    break;
                case Gait.Tiptoe:
                    var tip = me.Walked / (11 * s);
                    pose.Lift = Math.Abs(Math.Sin(tip)) * 5 * s;
                    pose.Lean = -0.05;
                    pose.Front = -0.9;
                    pose.Back = 0.9;
                    break;
            }
        }

        private static void Cheer(ref FighterPose pose, double c, double s)
        {
            pose.Look = Face.Happy;
            pose.Lift = Math.Abs(Math.Sin(c * 14)) * 10 * s;
            pose.Front = -0.6 + Math.Sin(c * 24) * 0.25;
            pose.Back = 0.6 - Math.Sin(c * 24) * 0.25;
        }

        private void Brace(ref FighterPose pose, Reaction reaction, int i, double s, double time)
        {
            // Only the first flight aimed at him counts.
            var flight = Flights.Find(f => f.Target == i);
            if (reaction == Reaction.Cheer)
            {
                Cheer(ref pose, Men[i].Clock, s);
                if (flight is not null && flight.Progress > 0.55) pose.Look = Face.Shock;
                return;
            }
            if (reaction == Reaction.Crouch)
            {
                pose.Squash = 0.5;
                pose.Wide = 1.04;
                pose.Front = -0.9;
                pose.Back = 0.9;
                pose.Look = Face.Shock;
                return;
            }

            pose.Lean = Math.Sin(time * 9) * 0.07;
            pose.Lift = Math.Abs(Math.Sin(time * 9)) * 1.6 * s;
            if (flight is null) return;
            var progress = flight.Progress;
            if (reaction == Reaction.Take)
            {
                if (progress > 0.6) pose.Look = Face.Shock;
                return;
            }

            // How far along its flight the ball passes him - the dodge is timed around that.
            var at = (flight.Through.X - flight.Start.X) / (flight.End.X - flight.Start.X);
            pose.Lean = 0;
            pose.Lift = 0;
            pose.Look = Face.Shock;

            var flair = Men[i].Flair;
            // Rises from at - 0.4 to at - 0.2 of progress, holds, then falls from at + 0.05 to at
            // + 0.2. For example, with at = 0.5 it builds from 0.1, is full from 0.3 to 0.55, and
            // is gone by 0.7.
            var passing = Ease((progress - at + 0.4) / 0.2) * (1 - Ease((progress - at - 0.05) / 0.15));
            switch (reaction)
            {
                case Reaction.Duck:
                    pose.Squash = 1 - 0.42 * passing * flair;
                    pose.Front = Mix(FrontRest, -0.6, passing);
                    pose.Back = Mix(BackRest, 0.6, passing);
                    break;
                case Reaction.Hop:
                    // One hop arched over at - 0.34 to at + 0.34 of progress, peaking as the ball
                    // passes under him.
                    pose.Lift = Arc((progress - at + 0.34) / 0.68) * 38 * s * flair;
                    pose.Front = -1.4;
                    pose.Back = 1.4;
                    break;
                case Reaction.Lean:
                    pose.Lean = -0.78 * passing * flair;
                    pose.Front = Mix(FrontRest, -1.1, passing);
                    pose.Back = Mix(BackRest, 1.1, passing);
                    break;
                case Reaction.Spin:
                    if (passing > 0.05 && Math.Sin(progress * 46) < 0) pose.Way = -pose.Way;
                    pose.Squash = 1 - 0.22 * passing * flair;
                    pose.Lift = passing * 5 * s;
                    break;
                case Reaction.Watch:
                    pose.Lean = -0.2 * flair * Ease(progress / 0.5);
                    pose.Look = progress > 0.75 ? Face.Happy : Face.Normal;
                    pose.Sign = progress > 0.45 ? Emote.Question : null;
                    break;
                case Reaction.Flinch:
                    // Flinches only as the ball closes in, from 0.55 to 0.75 of its progress.
                    var flinch = Ease((progress - 0.55) / 0.2);
                    pose.Squash = 1 - 0.14 * flinch * flair;
                    pose.Lean = -0.14 * flinch;
                    pose.Front = Mix(FrontRest, -0.5, flinch);
                    pose.Back = Mix(BackRest, 0.5, flinch);
                    break;
            }
        }
    }
}
