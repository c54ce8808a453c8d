namespace MeldaFen;

/// <summary>
/// The animation, and somebody to watch it.
/// 
/// A song or a snowball is not here to be somewhere: nothing of what it is comes from
/// being on the screen it happened to be on. These two are different - what a man does
/// is in how he is standing this second, so a snowman built anywhere else is just a
/// picture of one man, with the two of them side by side as though watching him.
/// </summary>
internal sealed partial class SnowmanFight
{
    /// <summary>One pair's entire show, picked before anyone watches it.</summary>
    private sealed class Story
    {
        public readonly double MinX, MaxX, Scale;
        public readonly double[] Spawn;
        public readonly double[] At;
        public readonly List<Move[][]> Acts = [];

        /// <summary>How it happened, so the next one does not happen the same way.</summary>
        public Ending? Picked;

        public Story(Variant variant, double minX, double maxX, double scale, Ending? avoiding)
        {
            MinX = minX;
            MaxX = maxX;
            Scale = scale;
            // At most 55% of the stage. Example: 720 px wide caps at 396, so 170 to 230 wins.
            var fight = Math.Min((maxX - minX) * 0.55, SnowballRandom.In(170, 230));
            // Slack on each side, keeping Tallest as a plain 44 px margin. With none, the fight is
            // centred.
            var space = (maxX - minX) / 2 - fight / 2 - Tallest;
            var middle = (minX + maxX) / 2 + (space > 0 ? SnowballRandom.In(-space, space) : 0);
            At = [middle - fight / 2, middle + fight / 2];
            // Each man starts 90 to 170 px further out, but never nearer than 24 px to an edge.
            Spawn = [Math.Max(At[0] - SnowballRandom.In(90, 170), minX + 24), Math.Min(At[1] + SnowballRandom.In(90, 170), maxX - 24)];
            Arrive();

            // Either one can see it coming - there is never a run where only one man has noticed.
            var silent = Random.Shared.Next(2);
            switch (variant)
            {
                case Variant.Quick: Quick(silent, avoiding); break;
                case Variant.Long: Long(silent, avoiding); break;
                case Variant.Both: Both(silent); break;
                case Variant.Backstab: Backstab(silent); break;
            }
        }

        /// <summary>
        /// Acts are stored by man index; who says whose list is "mine".
        /// </summary>
        private void Act(int who, Move[] mine, Move[] theirs) => Acts.Add(who == 0 ? [mine, theirs] : [theirs, mine]);

        /// <summary>
        /// The same 24 px edge margin as spawns and exits.
        /// </summary>
        private double Fit(double x) => Math.Min(Math.Max(x, MinX + 24), MaxX - 24);

        /// <summary>Towards the other man - which way each looks when it matters which is which.</summary>
        private double Toward(int i) => At[1 - i] >= At[i] ? 1 : -1;

        /// <summary>Coming on, in and up - at slightly different times, somebody first.</summary>
        private void Arrive()
        {
            var head = Random.Shared.Next(2);
            // Values 2 and 3 match neither man, so half the time both waddle.
            var run = Random.Shared.Next(4);   // At most one comes in at a trot - the other waddles.
            var a = new Move[2][];
            for (var i = 0; i < 2; i++)
            {
                // Only one man is delayed, by 0.3 to 1 s.
                var late = i == head ? SnowballRandom.In(0.3, 1) : 0;
                a[i] = [Move.Offstage(late), Move.Rise, Move.Walk(At[i], run == i ? Gait.Trot : Gait.Waddle)];
            }
            Acts.Add(a);
        }

        private void Notice(int a)
        {
            if (SnowballRandom.Coin())
            {
                Act(a, [Move.Jump(Face.Shock, Emote.Alert), Move.Wait(0.45)],
                       [Move.Jump(Face.Shock, Emote.Alert), Move.Wait(0.45)]);
            }
            else
            {
                Act(a, [Move.Jump(Face.Shock, Emote.Alert), Move.Wait(0.4, Face.Angry)],
                       [Move.Wait(0.55, null, Emote.Question), Move.Jump(Face.Shock, Emote.Alert)]);
            }
        }

        private static (Aim, Reaction) Miss() => Pick(new (Aim, Reaction)[]
        {
            (Aim.Over, Reaction.Duck),       // over a crouching head
            (Aim.Over, Reaction.Spin),       // one arrives and the other is off spinning
            (Aim.Under, Reaction.Hop),       // the man who waits for the hop is up and moved
            (Aim.Low, Reaction.Lean),        // and the one that stayed still has him over backwards
            (Aim.Wide, Reaction.Watch),      // one wide of a man who is watching it come
            (Aim.Shy, Reaction.Flinch)       // picks him off a flinch his way
        });

        private static Face Mood() => Pick(new[] { Face.Happy, Face.Angry, Face.Sly });

        /// <summary>A hit one man has to earn - each takes it as a challenge, somebody never throws the same line twice, and the one who has it off watches the other find his way to it.</summary>
        private void Dodged(int a)
        {
            var (aim, reaction) = Miss();
            Act(a, [Move.Scoop, Move.WindUp(Mood()), Move.Release(aim)], [Move.Brace(reaction)]);

            switch (Random.Shared.Next(4))
            {
                case 0:
                    // He hates it - and his is the turn to come. Downhearted at first,
                    // then up for it - not from one miss, from two.
                    Act(a, [Move.Wait(0.4, Face.Angry, tremble: true)], [Move.Cheer(0.5)]);
                    break;
                case 1:
                    // He has not seen it coming - and stops dead, head tipped back, to
                    // look how far off it went - then gives a little different.
                    Act(a, [Move.Wait(0.45, Face.Sad, Emote.Question)], [Move.Jump(Face.Happy)]);
                    break;
                case 2:
                    Act(a, [Move.Jump(Face.Angry)], [Move.Wait(0.35, Face.Sly)]);
                    break;
            }
        }

        /// <summary>Miss and miss - first one too many and somebody volunteers, wants the other's hat off, and is the one who does it.</summary>
        private void Volley(int a)
        {
            var other = 1 - a;
            if (Random.Shared.Next(4) == 0)
            {
                Act(a, [Move.Scoop, Move.WindUp(Face.Angry), Move.Release(Aim.Short), Move.Wait(0.55, Face.Sad, Emote.Question)],
                       [Move.Wait(1.1), Move.Cheer(0.7)]);
            }
            else Dodged(a);
            Dodged(other);
        }

        private void Shove(int a)
        {
            var other = 1 - a;
            var start = At[a];
            var way = Toward(a);
            var steal = At[other] - way * 30 * Scale;

            // Not all the way there yet - he is still closing in, watching it being set up.
            Act(a, [Move.Walk(steal, Gait.Trot, Face.Angry)], [Move.Wait(0.5, null, Emote.Question), Move.Wait(0.2, Face.Shock, Emote.Alert)]);
            // Pushed 46 px past where the other stood, kept inside the stage.
            var shove = Fit(At[other] + way * 46);
            Act(a,
                [Move.Shove],
                [Move.Wait(0.14), Move.Stumble(shove)]);
            // At must follow where the scripts leave each man, because later rows aim and walk
            // from it.
            At[a] = steal;
            At[other] = shove;

            // Down, and up again - braced and proud rather than struggling, getting up
            // himself - dusting off, rather than hopping up out of a yawn.
            Act(a, [Move.Cheer(0.8)], [Move.Lie(1.0)]);
            Act(other, [Move.GetUp, Move.Jump(Face.Angry)], [Move.Wait(0.6, Face.Shock, Emote.Alert)]);

            // He backs off to where he was, while the other scoops up - he is not finished.
            Act(a, [Move.Walk(start, Gait.Backward, Face.Shock)], [Move.Scoop]);
            At[a] = start;
            var (aim, reaction) = Miss();
            Act(other, [Move.WindUp(Face.Angry), Move.Release(aim)], [Move.Brace(reaction)]);
        }

        /// <summary>Build something up, dive down behind it, and then both peek out - somebody over the top, not round it.</summary>
        private void Hide(int a)
        {
            var other = 1 - a;
            // Shortest is read here as a plain 26 px gap, scaled.
            var want = At[a] + Toward(a) * Shortest * Scale;
            Act(a, [Move.Jump(Face.Shock, Emote.Alert), Move.Build(want, 0.9), Move.Hide(0.5)],
                   [Move.Wait(0.9, null, Emote.Question), Move.Wait(0.5, Face.Angry)]);
            // Two wall throws: the first takes a full wall down to half, the second flattens it.
            Act(other, [Move.Scoop, Move.WindUp(Mood()), Move.Release(Aim.Wall)], [Move.Brace(Reaction.Crouch)]);
            Act(a, [Move.Peek(0.95)], [Move.Wait(0.95, Face.Angry, tremble: true)]);
            Act(other, [Move.Scoop, Move.WindUp(Face.Angry), Move.Release(Aim.Wall)], [Move.Brace(Reaction.Crouch)]);
            Act(a, [Move.Wait(0.5, Face.Shock, Emote.Alert)], [Move.Cheer(0.5)]);
        }

        /// <summary>Run straight at one - who runs rather than throw - and they thaw one at a time.</summary>
        private void Chase(int a)
        {
            var other = 1 - a;
            var way = Toward(a);
            var back = At[a];
            var caught = At[other];
            var stop = Fit(caught + way * 120);

            // Him first - while he is unarmed, the other watching from where they are.
            Act(a, [Move.Jump(Face.Angry)], [Move.Wait(0.35, Face.Shock, Emote.Alert)]);

            // No shoving - plain running. Nobody puts their hands on a man.
            Act(other, [Move.Walk(stop, Gait.Run, Face.Shock, Emote.Alert)], [Move.Walk(stop - way * 58, Gait.Run, Face.Angry)]);
            Act(other, [Move.Wait(0.3), Move.Jump(Face.Angry)], [Move.Wait(0.3), Move.Wait(0.35, Face.Shock, Emote.Alert)]);
            // Both end where they began, so At stays as it was.
            Act(a, [Move.Walk(back, Gait.Run, Face.Shock, Emote.Alert)], [Move.Walk(caught, Gait.Run, Face.Angry)]);
        }

        /// <summary>Make a show of having won - leaning, knees up, daring him to play - and watch the other one miss.</summary>
        private void Taunt(int a)
        {
            var other = 1 - a;

            // He turns his back mid-show, and the other gets angrier by the second.
            Act(a, [Move.Turn(true), Move.Taunt(1.2)], [Move.Wait(0.6, null, Emote.Question), Move.Wait(0.65, Face.Angry, tremble: true)]);

            // The other throws low - he hops over it, turns back round, and gets a fright.
            Act(other, [Move.Scoop, Move.WindUp(Face.Angry), Move.Release(Aim.Under)], [Move.Brace(Reaction.Hop), Move.Turn(false), Move.Wait(0.4, Face.Shock, Emote.Alert)]);
        }

        private void Kill(int a, Ending? avoiding)
        {
            // One throw at the head that lands - and the other crumbles.
            Act(a,
                [Move.Scoop, Move.WindUp(Face.Angry), Move.Release(Aim.Head)],
                [Move.Brace(Reaction.Take)]);
            Finish(a, avoiding);
        }

        /// <summary>And then off - running at each other, and somebody off to the snowman bin.</summary>
        private void Finish(int winner, Ending? avoiding)
        {
            var loser = 1 - winner;
            // The loser's far side.
            var gone = At[loser] < At[winner] ? MaxX - 24 : MinX + 24;
            // The edge nearer the winner.
            var stepping = At[winner] - MinX < MaxX - At[winner] ? MinX + 24 : MaxX - 24;
            // Never the same ending twice running. Flee is the default branch below.
            var ending = Pick(Enum.GetValues<Ending>().Where(e => e != avoiding).ToArray());
            Picked = ending;

            var rest = new List<Move>();
            switch (ending)
            {
                default:
                    // A little watching-his-back first, then he runs off the far side.
                    rest.AddRange([Move.Cheer(0.5), Move.Wait(0.75, Face.Shock, Emote.Alert, tremble: true), Move.Walk(gone, Gait.Run, Face.Shock, Emote.Alert)]);
                    break;
                case Ending.Dance:
                    rest.AddRange([Move.Dance(1.4), Move.Walk(stepping, Gait.Trot, Face.Happy)]);
                    break;
                case Ending.StealHat:
                    var flank = At[winner] < At[loser] ? -1 : 1;
                    rest.AddRange([
                        Move.Cheer(0.5),
                        Move.Wait(0.55, Face.Sly),

                        Move.Walk(At[loser] + flank * 15 * Scale, Gait.Waddle, Face.Sly),
                        Move.GrabHat,
                        Move.Cheer(0.5),
                        Move.Walk(stepping, Gait.Trot, Face.Happy)]);
                    break;
                case Ending.Mourn:
                    rest.AddRange([Move.Wait(0.8, Face.Shock, Emote.Alert), Move.Mourn(1.5), Move.Walk(stepping, Gait.Trot, Face.Sad)]);
                    break;
            }
            // The winner always dives out last, while the loser crumbles in the same act.
            rest.Add(Move.Dive);
            Act(winner, [.. rest], [Move.Crumble]);
        }

        /// <summary>One throw and over - or a shake of the heads neither meant.</summary>
        private void Quick(int a, Ending? avoiding)
        {
            if (SnowballRandom.Coin())
            {
                // A stare-down first, then one throw that lands.
                Act(a,
                    [Move.Wait(1.0, Face.Angry)], [Move.Wait(1.0, Face.Angry)]);
                Act(a,
                    [Move.Scoop, Move.WindUp(Face.Angry), Move.Release(Aim.Head)],
                    [Move.Scoop, Move.Brace(Reaction.Take)]);
                Finish(a, avoiding);
            }
            else
            {
                // A handshake offered, and answered with a snowball.
                Act(a,
                    [Move.Wait(0.5, Face.Sly)], [Move.Handshake(0.7)]);
                Kill(a, avoiding);
            }
        }

        /// <summary>
        /// Two or three rounds of throwing, shoving, hiding, chasing or taunting, taken in
        /// turns, sometimes a breather, and then one hit that ends it.
        /// </summary>
        private void Long(int a, Ending? avoiding)
        {
            Notice(a);
            var mover = a;

            // Rows are shuffled, not fixed - usually two, now and then three.
            var rows = new[] { 0, 1, 2, 3, 4 };
            // The first count rows are used. If throwing is not among them it replaces the first,
            // e.g. [3,1,...] with count 2 becomes [0,1].
            Random.Shared.Shuffle(rows);
            var count = Random.Shared.Next(3) == 0 ? 3 : 2;

            // There is always some throwing - a story with none is register-and-leave.
            if (!rows.Take(count).Contains(0)) rows[0] = 0;
            foreach (var row in rows.Take(count))
            {
                switch (row)
                {
                    case 0: Volley(mover); break;
                    case 1: Shove(mover); break;
                    case 2: Hide(mover); break;
                    case 3: Chase(mover); break;
                    default: Taunt(mover); break;
                }
                mover = SnowballRandom.Coin() ? mover : 1 - mover;
            }
            if (Random.Shared.Next(3) == 0)
            {
                Act(a, [Move.Pant(1.1)], [Move.Pant(1.1)]);
            }
            // The killer is picked afresh, whoever acted first.
            Kill(Random.Shared.Next(2), avoiding);
        }

        /// <summary>
        /// Both of them go down. Coin flip: both throw at once and both crumble - or one
        /// lands his and cheers, and the other, staggering, lands one back.
        /// </summary>
        private void Both(int a)
        {
            Notice(a);
            // No Finish here, so Picked stays null.
            if (SnowballRandom.Coin()) Dodged(a);
            if (SnowballRandom.Coin())
            {
                // A stare-down, then the same throw from both sides at once.
                Act(a, [Move.Wait(0.8, Face.Angry)], [Move.Wait(0.8, Face.Angry)]);
                // One shared list is enough, because moves hold no progress.
                var both = new[] { Move.Scoop, Move.WindUp(Face.Angry), Move.Release(Aim.Head), Move.Brace(Reaction.Take), Move.Crumble };
                Act(a, both, both);
            }
            else
            {
                // The cheer is a Brace, so the thrower waits for the return throw before he
                // crumbles.
                Act(a,
                    [Move.Scoop, Move.WindUp(Face.Angry), Move.Release(Aim.Head), Move.Brace(Reaction.Cheer), Move.Crumble],
                    [Move.Brace(Reaction.Take), Move.Stagger(0.8), Move.WindUp(Face.Dizzy), Move.Release(Aim.Head), Move.Crumble]);
            }
        }

        /// <summary>
        /// One shows the white flag, they meet in the middle and shake hands - and as he
        /// walks off, the other hits him from behind.
        /// </summary>
        private void Backstab(int a)
        {
            var other = 1 - a;
            Notice(a);

            // Both scoop up - one drops his ball and waves the white flag, the other waits to see it.
            Act(a,
                [Move.Scoop, Move.Wait(0.35, Face.Angry), Move.DropBall, Move.FlagOut, Move.Wave(1.5)],
                [Move.Scoop, Move.Wait(0.6, Face.Angry), Move.Wait(1.5, null, Emote.Question)]);
            Act(other, [Move.DropBall, Move.Jump(Face.Happy, Emote.Heart)], [Move.Wave(0.75)]);
            var mid = (At[0] + At[1]) / 2;
            var way = Toward(a);
            // They meet 15 px either side of the middle, scaled.
            var left = mid - way * 15 * Scale;
            var right = mid + way * 15 * Scale;
            Act(a, [Move.Walk(left, Gait.Waddle, Face.Sad)], [Move.Walk(right, Gait.Waddle, Face.Happy)]);
            At[a] = left;
            At[other] = right;
            Act(a, [Move.Handshake(1.3)], [Move.Handshake(1.3)]);

            // He turns and walks off happy - while the one with the flag tosses it away,
            // scoops up, and throws at his back.
            var taken = Fit(right + way * 72);
            Act(other, [Move.Turn(true), Move.Walk(taken, Gait.Waddle, Face.Happy), Move.Brace(Reaction.Take)],
                       [Move.Wait(0.55, Face.Sly), Move.FlagAway, Move.Wait(0.2, Face.Sly), Move.Scoop, Move.WindUp(Face.Sly), Move.Release(Aim.Head)]);
            At[other] = taken;
            var away = At[a] - MinX < MaxX - At[a] ? MinX + 24 : MaxX - 24;   // towards the nearer edge
            Act(a, [Move.Cheer(0.6), Move.Wait(0.5, Face.Sly), Move.Walk(away, Gait.Tiptoe, Face.Sly), Move.Dive],
                   [Move.Crumble]);
        }
    }
}
