/*
 * Draws and animates a furry desk figure as a tree of layers inside a window base class. The
 * constructor renders each part's fixed drawing once into its own layer and stacks the layers back
 * to front. Show is then called repeatedly with position, facing, stance and time. It only
 * re-poses the layers and shows or hides them, re-rendering just the eyes when the expression
 * changes. Each stance turns its progress value into arm angles, lean, squash, hop, snowball fill
 * and a pop-up mark, timed with Ease and Pop. Still reuses the same drawing routines for a cached
 * standing portrait, and Hand gives the release point of a throw from constants that match the
 * throwing pose.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace MeldaFen;

/// <summary>
/// The desk yeti: a fluffy white figure with horns and blue mittens who stands on
/// the desk, scoops and throws snowballs, cheers, sulks and can be knocked down.
/// </summary>
internal sealed class YetiPanel : SnowballWindow {
    // The figure is drawn on a 140 x 112 canvas and shown at this scale.
    private const double Scale = 0.66;
    /// <summary>
    /// At Scale the window is 140 × 0.66 = 92.4 wide and 112 × 0.66 = 73.92 tall, and Show sizes
    /// its frame from these products.
    /// </summary>
    private const double Wide  = 140;
    private const double Tall  = 112;

    // The soles rest this far above the bottom edge of the canvas.
    private const double Feet = 6;

    // Both mittens hang from the shoulders on either side of the round body.
    private static readonly SnowballVector FrontShoulder = new(54, 24);
    /// <summary>
    /// Shoulders sit 22 units either side of the body's centre line at x = 32. ArmLength is used
    /// only by Hand, to place the mitten along the arm.
    /// </summary>
    private static readonly SnowballVector BackShoulder = new(10, 24);
    private const double ArmLength = 21;

    /// <summary>
    /// Outline is shared by the fur, arm and foot drawings, so one colour change restyles all of
    /// them.
    /// </summary>
    private static readonly SolidColorBrush Outline = SnowballPaint.Solid(0.50, 0.62, 0.84);
    private static readonly SolidColorBrush Mitten = SnowballPaint.Solid(0.56, 0.72, 1.00);

    // The centres of the two eyes.
    private static readonly double[] EyeSpots = [23.6, 40.4];

    // Normal, happy and sad eyes, in that order.
    private static readonly Action<DrawingContext>[] Looks = new Action<DrawingContext>[] { DrawEyes, DrawHappyEyes, DrawSadEyes };

    /// <summary>
    /// The standing portrait, drawn once and kept.
    /// </summary>
    public static ImageSource Still =>
        _still ??= TourArt.Picture(64, 76, context => {
            // The two feet go 9 units either side of the portrait's centre at 32. Each foot
            // drawing is centred on its own x = 9, so the shift is x − 9.
            foreach (var x in new[] { 32 - 9.0, 32 + 9 }) {
                context.PushTransform(new TranslateTransform(x - 9, 0));
                DrawFoot(context);
                context.Pop();
            }

            // Lifted off the feet.
            context.PushTransform(new TranslateTransform(0, 4));

            // The back mitten, behind the body, all by itself.
            Arm(BackShoulder, holding: false);

            // Drawing order sets the stacking: back mitten, fur, eyes, brows, then the front
            // mitten, so the front arm covers the body.
            DrawFur(context);
            DrawEyes(context);

            // Set brows over both eyes.
            var brows = SnowballPaint.Shape(path => {
                foreach (var (spot, way) in new[] {
                    (EyeSpots[0],  1.0),
                    (EyeSpots[1], -1.0),
                }) {
                    // way flips the slant for the second eye. Each brow runs from a higher outer
                    // end at y 37.6 to a lower inner end at y 34, giving a set, frowning look (y
                    // grows upward; the head tufts sit near y 50).
                    SnowballPaint.Begin(path, spot - way * 4.5, 37.6, false);
                    SnowballPaint.Line(path, spot + way * 3.5, 34);
                }
            });
            context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.16, 0.20, 0.38), 2, round: false), brows);

            // In front of him, holding a snowball.
            Arm(FrontShoulder, holding: true);

            context.Pop();

            // Moves the arm drawing so its anchor point (9, 26) lands on the shoulder. This is the
            // same anchor that Show passes when posing the live arm layers.
            void Arm(SnowballVector shoulder, bool holding) {
                context.PushTransform(new TranslateTransform(shoulder.X - 9, shoulder.Y - 26));
                DrawArm(context);
                if (holding) {
                    // Shrinks the 24-unit snowball drawing to 14 units (factor 14/24) and nudges
                    // it by 2 so it sits in the mitten.
                    context.PushTransform(new MatrixTransform(14.0 / 24, 0, 0, 14.0 / 24, 2, 2));
                    DrawSnowball(context);
                    context.Pop();
                }
                context.Pop();
            }
        });

    /// <summary>
    /// Filled on the first read of Still and returned from then on.
    /// </summary>
    private static ImageSource? _still;

    /// <summary>
    /// Chaining through the private constructor lets the stage be created once, handed to the base
    /// class and also kept in _stage.
    /// </summary>
    public YetiPanel() : this(new SnowballStage()) { }

    /// <summary>
    /// Every drawing is rendered here once. Show afterwards only moves, scales and fades these
    /// layers.
    /// </summary>
    private YetiPanel(SnowballStage stage) : base(stage, Wide * Scale, Tall * Scale) {
        _stage = stage;
        stage.Root.Children.Add(_figure);

        // Feet first, under everything.
        foreach (var foot in new[] { _leftFoot, _rightFoot }) {
            using (var context = foot.RenderOpen()) DrawFoot(context);
            _figure.Children.Add(foot);
        }
        _figure.Children.Add(_trunk);
        // Both arms are drawn now but joined to _trunk further down, so they sit in the right
        // place among the fur and face.
        foreach (var arm in new[] { _backArm, _frontArm }) using (var context = arm.RenderOpen()) DrawArm(context);

        // The snowball he's packing, or is about to throw.
        using (var context = _snowball.RenderOpen()) DrawSnowball(context);
        // As a child of the front arm, the snowball turns with the arm's angle and needs no pose
        // of its own for the swing.
        _frontArm.Children.Add(_snowball);

        // And the axe for when he gets one of those instead.
        using (var context = _axe.RenderOpen()) DrawAxe(context);
        // The axe is posed once here and never moved again. Show only switches its opacity.
        _axe.Place(SnowballPaint.Pose(18, 32, 1, 1, 0, 9, 6));
        _frontArm.Children.Add(_axe);

        var fur = new SnowballLayer();
        using (var context = fur.RenderOpen()) DrawFur(context);

        using (var context = _carrot.RenderOpen()) DrawCarrot(context);
        // The carrot is drawn at three quarters size. Its visibility is set per frame from the
        // stole flag.
        _carrot.Place(SnowballPaint.Pose(0, 0, 0.75, 0.75, 0, 33, 16.5));

        // Back arm beneath the fur, then the face, the carrot and the front arm.
        _trunk.Children.Add(_backArm);
        // _trunk children are stacked back to front: back arm, fur, eyes, carrot, front arm.
        _trunk.Children.Add(fur);
        _trunk.Children.Add(_eyes);
        _trunk.Children.Add(_carrot);
        _trunk.Children.Add(_frontArm);

        // The mark is added to _figure last, so it draws above the trunk and feet.
        using (var context = _bang.RenderOpen()) DrawBang(context);
        _figure.Children.Add(_bang);
    }

    /// <summary>
    /// Where the front mitten is at the moment of release — and therefore where a
    /// thrown snowball leaves from.
    /// </summary>
    public static SnowballVector Hand(double x, double bottom, double way) =>
        new(x + way * Scale * (FrontShoulder.X - 32 + Math.Sin(Release) * ArmLength),
            bottom + Scale * (FrontShoulder.Y + 4 - Math.Cos(Release) * ArmLength));

    /// <summary>
    /// Called each frame. Every pose value starts at its resting default and is then overridden by
    /// the stance case. The same (stance, progress) pair also drives the fade and the choice of
    /// eyes.
    /// </summary>
    public void Show(double x, double bottom, double way, (Stance stance, double progress) pose, double stride, bool moving, bool stole, bool axe, double time, double alpha) {
        // Dividing stride by 13 gives the walking phase in radians that the arm swing, lean,
        // footfall and foot lift all read.
        var turn = stride / 13;

        var progress = pose.progress;
        var frontAngle = 0.18;
        // At rest the back arm sways by ±0.04 at a slow rate, while the front arm stays at 0.18.
        var backAngle = -0.18 + Math.Sin(time * 2) * 0.04;
        var lean = 0.0;
        var height = 1.0;
        var hop = 0.0;
        var fill = 0.0;
        var mark = 0.0;

        switch (pose.stance) {
            case Stance.Stand:
                // A breathing bob of ±2% in height.
                height = 1 + Math.Sin(time * 3) * 0.02;
                break;
            case Stance.Run:
                // Both arms share the phase, so they swing together around ±0.8. The lean wobbles
                // at half the step rate about −0.14.
                frontAngle = 0.8 + Math.Sin(turn) * 0.7;
                backAngle = -0.8 + Math.Sin(turn) * 0.7;
                lean = -0.14 + Math.Sin(turn / 2) * 0.05;
                break;
            case Stance.Surprised:
                // The mark pops fully in by progress 0.16. The hop's sine reaches zero at π/10.5 ≈
                // 0.299, so cutting it off at 0.3 ends the hop at about zero height without a
                // jump.
                mark = Pop(progress / 0.16);
                frontAngle = Release;
                backAngle = -Release;

                // A startled hop, a beat.
                hop = progress < 0.3 ? Math.Abs(Math.Sin(progress * 10.5)) * 8 : 0;
                break;
            case Stance.Scoop:
                frontAngle = 0.85;
                backAngle = -0.85;
                height = 0.86;
                // Fill is clamped to 0..1 and becomes the snowball's scale later on, so the ball
                // grows as he scoops.
                fill = Math.Min(Math.Max(progress, 0), 1);
                break;
            case Stance.Aim:
                // Winds the front arm from the scooping angle 0.85 back to Cocked (3.45). For
                // example, at progress 0.5 Ease gives 0.5 and the angle is 2.15.
                var winding = Ease(progress);
                frontAngle = 0.85 + (Cocked - 0.85) * winding;
                backAngle = -0.5;
                lean = 0.12 * winding;
                fill = 1;
                break;
            case Stance.Threw:
                // Swings the arm from 3.45 down to 0.9 within the first 0.14 of progress, passing
                // Release (2.4) at Ease ≈ 0.41. Hand uses Release: at x 100, bottom 0, way 1 it
                // gives about (123.9, 28.7), i.e. 0.66 × (22 + sin 2.4 × 21) and 0.66 × (28 − cos
                // 2.4 × 21). Hand ignores lean, hop and squash and uses the trunk's resting offset
                // of 4.
                frontAngle = Cocked + (0.9 - Cocked) * Ease(progress / 0.14);
                backAngle = -0.5;
                // The follow-through lean of −0.18 eases back to upright by progress 0.30.
                lean = -0.18 * (1 - Ease(progress / 0.30));
                break;
            case Stance.Cheer:
                // Both arms raised near 2.7 radians and waving fast, while he hops up to 9 units.
                frontAngle = 2.7 + Math.Sin(time * 16) * 0.25;
                backAngle = -2.7 + Math.Sin(time * 16) * 0.25;
                hop = Math.Abs(Math.Sin(time * 9)) * 9;
                break;
            case Stance.Shrug:
                // Arms out at ±1.3, and he stands 3% taller, which also narrows the trunk
                // slightly.
                frontAngle = 1.3;
                backAngle = -1.3;
                height = 1.03;
                break;
            case Stance.Sad:
                frontAngle = 0.05;
                backAngle = -0.05;
                // Arms hang almost straight while a quick lean of ±0.07 shakes him.
                lean = Math.Sin(time * 15) * 0.07;
                height = 0.95;
                break;
            case Stance.Down:
                // The mark pops in by 0.16 and vanishes at 0.35.
                mark = progress < 0.35 ? Pop(progress / 0.16) : 0;

                // Knocked over, with a small flop once he lands.
                var knocked = Ease(progress / 0.40);
                // The flop is a half sine between progress 0.40 and 0.70, peaking at 0.55 where it
                // takes 0.12 off the lean.
                var flop = progress > 0.40 && progress < 0.70 ? Math.Sin((progress - 0.40) / 0.30 * Math.PI) * 0.12 : 0;
                // A full knock leans him 1.5 radians, spreads the arms by 1.6 more and squashes
                // him 8%.
                lean = 1.5 * knocked - flop;
                frontAngle = 0.9 + 1.6 * knocked;
                backAngle = -0.9 - 1.6 * knocked;
                height = 1 - 0.08 * knocked;
                break;
        }

        // The frame is centred on x and raised by the hop, with the soles resting on bottom. For
        // example, x 100 gives a left edge of 100 − 46.2 = 53.8, and the top is bottom + hop −
        // 3.96.
        var frame = new Frame(x - Wide * Scale / 2, bottom + hop - Feet * Scale, Wide * Scale, Tall * Scale);
        // Place is skipped when the frame equals Placed, so an unmoving figure does not re-place
        // the window every frame.
        if (Placed != frame) Place(frame);

        // Knocked down, he fades out once he has lain there a while.
        var fade = pose.stance == Stance.Down ? Math.Min(Math.Max(1 - (progress - 1.7) / 0.6, 0), 1) : 1;
        // The fade starts only for Down. Progress 1.7 gives 1, 2.0 gives 0.5, and 2.3 or more
        // gives 0; this is multiplied by alpha.
        _stage.Root.Opacity = alpha * fade;

        // way enters both the horizontal factor and the lean, so a way of −1 mirrors the figure
        // and its lean together.
        _figure.Place(SnowballPaint.Pose(32, 0, way * Scale, Scale, way * lean, Wide * Scale / 2, Feet * Scale));

        // While moving the trunk bobs up to 2.5 units twice per step (the absolute sine).
        var footfall = moving ? Math.Abs(Math.Sin(turn)) * 2.5 : 0;
        // The width factor 1 + (1 − height)/2 widens as the height shrinks. For example, Scoop's
        // 0.86 height gives width 1.07.
        _trunk.Place(SnowballPaint.Pose(32, 0, 1 + (1 - height) / 2, height, 0, 32, 4 + footfall));
        // Arms turn about their (9, 26) anchor, placed at the shoulder points.
        _frontArm.Place(SnowballPaint.Pose(9, 26, 1, 1, frontAngle, FrontShoulder.X, FrontShoulder.Y));
        _backArm.Place(SnowballPaint.Pose(9, 26, 1, 1, backAngle, BackShoulder.X, BackShoulder.Y));
        // The feet shuffle ±3 units in opposite directions. Each lifts up to 5 only on its own
        // half of the step, because of the Max with 0 on opposite sines.
        _leftFoot.Place(SnowballPaint.Pose(9, 0, 1, 1, 0, 23 + (moving ? Math.Cos(turn) * 3 : 0), moving ? Math.Max(0, Math.Sin(turn)) * 5 : 0));
        _rightFoot.Place(SnowballPaint.Pose(9, 0, 1, 1, 0, 41 - (moving ? Math.Cos(turn) * 3 : 0), moving ? Math.Max(0, -Math.Sin(turn)) * 5 : 0));

        // The snowball grows in his mitten as he scoops it; the axe replaces it.
        var swell = Math.Max(fill, 0.01);
        // The snowball shows only while fill is above zero and no axe is held. An axe always wins.
        _snowball.Opacity = fill > 0 && !axe ? 1 : 0;
        _axe.Opacity = axe ? 1 : 0;

        // swell keeps the scale at least 0.01, so the transform never collapses to zero even while
        // the ball is hidden.
        _snowball.Place(SnowballPaint.Pose(12, 12, swell, swell, 0, 9, 5));

        _carrot.Opacity = stole ? 1 : 0;

        // Same floor as swell. The mark is hidden by opacity while mark is 0.
        var grow = Math.Max(mark, 0.01);
        _bang.Opacity = mark > 0 ? 1 : 0;
        _bang.Place(SnowballPaint.Pose(8, 0, way * grow, grow, 0, 32, 66));

        // Happy while he's cheering, sad when he's sad or knocked down.
        var look = pose.stance switch {
            Stance.Cheer => 1,
            Stance.Sad or Stance.Down => 2,
            _ => 0
        };
        // Eyes are re-rendered only when the expression changes. On other frames only their pose
        // is updated.
        if (look != _look) {
            _look = look;
            using var context = _eyes.RenderOpen();
            // look indexes Looks, whose order matches the switch: 0 normal, 1 happy, 2 sad.
            Looks[look](context);
        }

        // A blink every 2.8 seconds, with the normal eyes only.
        var blink = look == 0 && time % 2.8 < 0.11 ? 0.12 : 1.0;
        // The blink squeezes the eyes to 12% height about their centre (32, 28) for 0.11 s out of
        // every 2.8 s. Happy and sad eyes never blink.
        _eyes.Place(SnowballPaint.Pose(32, 28, 1, blink, 0, 32, 28));
    }

    private readonly SnowballStage _stage;
    private readonly SnowballLayer _figure = new();
    private readonly SnowballLayer _trunk = new();
    private readonly SnowballLayer _eyes = new();
    private readonly SnowballLayer _frontArm = new();
    private readonly SnowballLayer _backArm = new();
    private readonly SnowballLayer _leftFoot = new();
    private readonly SnowballLayer _rightFoot = new();
    private readonly SnowballLayer _snowball = new();
    private readonly SnowballLayer _axe = new();
    private readonly SnowballLayer _carrot = new();
    private readonly SnowballLayer _bang = new();
    /// <summary>
    /// −1 matches no look, so the first Show always renders the eyes.
    /// </summary>
    private int _look = -1;

    protected override bool OnDesk => true;

    // Overlapping ovals merged into one shape.
    private static GeometryGroup Union(IEnumerable<(double x, double y, double rx, double ry)> ovals) {
        // With the Nonzero rule, overlapping ellipses fill as one area. Freeze makes the group
        // immutable so it can be shared.
        var group = new GeometryGroup { FillRule = FillRule.Nonzero };
        foreach (var (cx, cy, rx, ry) in ovals) group.Children.Add(new EllipseGeometry(new(cx, cy), rx, ry));
        group.Freeze();
        return group;
    }

    /// <summary>
    /// Puts a tuft on the oval's edge at each of tufts even angles, adds the extra circles, and
    /// merges everything with Union.
    /// </summary>
    private static GeometryGroup Fluffy(double centerX, double centerY, double rx, double ry, int tufts, (double x, double y, double r)[] extra) {
        var ovals = new List<(double, double, double, double)> { (centerX, centerY, rx, ry) };
        for (int i = 0; i < tufts; i++) {
            var angle = i * 2 * Math.PI / tufts;
            // Tuft sizes alternate 3.8 and 3.1. With an even count such as the body's 22, the
            // pattern stays regular all the way around.
            var small = i % 2 == 0 ? 3.8 : 3.1;
            ovals.Add((centerX + Math.Cos(angle) * rx, centerY + Math.Sin(angle) * ry, small, small));
        }
        foreach (var (x, y, r) in extra) ovals.Add((x, y, r, r));
        return Union(ovals);
    }

    private static void FillFur(DrawingContext context, Geometry shape, double top, double bottom) {
        // An outline, then a light ramp over it.
        context.DrawGeometry(null, SnowballPaint.Stroke(Outline, 2.2, round: false), shape);
        // The outline is stroked first and the fill drawn over it. The fill hides each oval's
        // inner stroke half, so only the merged silhouette keeps an edge.
        var blue = new LinearGradientBrush(
            SnowballPaint.Stops((SnowballPaint.Rgb(1.00, 1.00, 1.00), 0), (SnowballPaint.Rgb(0.96, 0.98, 1.00), 0.6), (SnowballPaint.Rgb(0.82, 0.88, 0.99), 1)));
        // Absolute mapping ties the ramp to the given y range rather than to the shape's bounds.
        // The body uses top 54 and bottom 1, white at the top.
        blue.MappingMode = BrushMappingMode.Absolute;
        blue.StartPoint = new(0, top);
        blue.EndPoint = new(0, bottom);
        context.DrawGeometry(blue, null, shape);
    }

    /// <summary>
    /// Draws, back to front: horns, tufted body, face patch, cheeks, smile and a small white spark.
    /// </summary>
    private static void DrawFur(DrawingContext context) {
        // The horns, behind the fur.
        var horns = SnowballPaint.Shape(path => {
            foreach (var side in new[] { -1.0, 1.0 }) {
                SnowballPaint.Begin(path, 32 + side * 13, 44, closed: false);
                SnowballPaint.Quad(path, 32 + side * 16.5, 50.5, 32 + side * 15.5, 46.5);
            }
        });
        // Each horn is stroked twice, a wide dark stroke then a narrower light one, leaving a dark
        // border around a pale horn.
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.74, 0.58, 0.38), 7.4, round: false), horns);
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(1.00, 0.89, 0.66), 5.2, round: false), horns);

        // The round, tufted body with a few tufts on top of the head.
        FillFur(context, Fluffy(32, 26, 23.5, 22, 22, [(27.5, 49.5, 3.6), (32, 51.5, 4.4), (36.5, 49.5, 3.6)]), 54, 1);

        // The face, a blue patch on the front of the fur.
        var mass = Union([(32, 26, 17.5, 12.5), (25, 30.5, 9.5, 9.5), (39, 30.5, 9.5, 9.5)]);
        var top = new LinearGradientBrush(SnowballPaint.Stops(
            (SnowballPaint.Rgb(0.76, 0.87, 1.00), 0), (SnowballPaint.Rgb(0.63, 0.78, 1.00), 1)));
        top.MappingMode = BrushMappingMode.Absolute;
        top.StartPoint = new(0, 40);
        top.EndPoint = new(0, 13);
        context.DrawGeometry(top, null, mass);
        SnowballPaint.Oval(context, 18.8, 22.6, 3.7, 2.3, SnowballPaint.Solid(1.00, 0.56, 0.68, 0.85));
        SnowballPaint.Oval(context, 45.2, 22.6, 3.7, 2.3, SnowballPaint.Solid(1.00, 0.56, 0.68, 0.85));

        // Two quadratic segments from 28.6 to 35.4 meet at x 32.
        var smile = SnowballPaint.Shape(path => {
            SnowballPaint.Begin(path, 28.6, 21.8, closed: false);
            SnowballPaint.Quad(path, 32, 21.2, 30.2, 19.2);
            SnowballPaint.Quad(path, 35.4, 21.8, 33.8, 19.2);
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.16, 0.20, 0.38), 1.3, round: false), smile);

        var spark = SnowballPaint.Shape(path => {
            SnowballPaint.Begin(path, 33.2, 20.2, closed: true);
            SnowballPaint.Line(path, 35.4, 20.9);
            SnowballPaint.Line(path, 34.8, 18.1);
        });
        context.DrawGeometry(SnowballPaint.Solid(1.00, 1.00, 1.00), null, spark);
    }

    /// <summary>
    /// At each eye centre: a dark oval, then a larger highlight above and a small dim one below.
    /// </summary>
    private static void DrawEyes(DrawingContext context) {
        foreach (var spot in EyeSpots) {
            SnowballPaint.Oval(context, spot, 28, 5.0, 5.6, SnowballPaint.Solid(0.09, 0.11, 0.24));
            SnowballPaint.Oval(context, spot + 1.6, 30.3, 2.1, 2.3, SnowballPaint.Solid(1, 1, 1));
            SnowballPaint.Oval(context, spot - 1.6, 25.9, 1.0, 1.0, SnowballPaint.Solid(1, 1, 1, 0.9));
        }
    }

    /// <summary>
    /// A quadratic arc for each eye, with both ends at y 26.4 and the curve pulled toward y 33.
    /// </summary>
    private static void DrawHappyEyes(DrawingContext context) {
        var arcs = SnowballPaint.Shape(path => {
            foreach (var spot in EyeSpots) {
                SnowballPaint.Begin(path, spot - 4.4, 26.4, closed: false);
                SnowballPaint.Quad(path, spot + 4.4, 26.4, spot, 33);
            }
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.09, 0.11, 0.24), 2.1, round: false), arcs);
    }

    /// <summary>
    /// The normal eyes plus brows that rise toward the middle (inner end at y 37.2, outer at 35),
    /// and a pale drop under the first eye.
    /// </summary>
    private static void DrawSadEyes(DrawingContext context) {
        DrawEyes(context);
        var brows = SnowballPaint.Shape(path => {
            foreach (var (spot, way) in new[] { (EyeSpots[0], 1.0), (EyeSpots[1], -1.0) }) {
                SnowballPaint.Begin(path, spot - way * 4.0, 35, closed: false);
                SnowballPaint.Line(path, spot + way * 3.0, 37.2);
            }
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.16, 0.20, 0.38), 1.5, round: false), brows);
        SnowballPaint.Oval(context, EyeSpots[0] - 4.2, 23, 1.4, 2, SnowballPaint.Solid(0.50, 0.78, 1.00, 0.95));
    }

    /// <summary>
    /// The arm oval spans y 4.5 to 26.5, so the anchor (9, 26) used elsewhere sits at its end. The
    /// mitten sits at the other end.
    /// </summary>
    private static void DrawArm(DrawingContext context) {
        SnowballPaint.Oval(context, 9, 15.5, 7.2, 11.0, Outline);
        SnowballPaint.Oval(context, 9, 15.5, 6.0, 9.8, SnowballPaint.Solid(0.95, 0.97, 1.00));
        SnowballPaint.Oval(context, 9, 9.6, 4.4, 3.4, Mitten);
    }

    /// <summary>
    /// The foot is centred at (9, 5), which is the origin that Still and the live feet poses offset
    /// from.
    /// </summary>
    private static void DrawFoot(DrawingContext context) {
        SnowballPaint.Oval(context, 9, 5, 7.6, 4.6, Outline);
        SnowballPaint.Oval(context, 9, 5, 6.5, 3.5, Mitten);
    }

    // Arm angles: where a throw lets go, and how far it winds back.
    private const double Release = 2.4;
    /// <summary>
    /// Angles in radians for the front arm: the scoop starts at 0.85, Aim winds back to Cocked, and
    /// Threw passes Release on the way down.
    /// </summary>
    private const double Cocked = 3.45;

    /// <summary>
    /// The handle runs from y 32 to 4 at x 18. The constructor's axe pose anchors on (18, 32).
    /// </summary>
    private static void DrawAxe(DrawingContext context) {
        var handle = SnowballPaint.Shape(path => {
            SnowballPaint.Begin(path, 18, 32, closed: false);
            SnowballPaint.Line(path, 18, 4);
        });
        context.DrawGeometry(null, SnowballPaint.Stroke(SnowballPaint.Solid(0.50, 0.33, 0.18), 3, round: false), handle);

        // The blade, then its bright edge.
        var head = SnowballPaint.Shape(path => {
            // The blade is a closed outline of lines and quadratic curves out to x 0, filled grey.
            SnowballPaint.Begin(path, 20, 13, closed: true);
            SnowballPaint.Line(path, 13, 13);
            SnowballPaint.Quad(path, 3, 16, 7, 14);
            SnowballPaint.Quad(path, 3, 0, 0, 8);
            SnowballPaint.Quad(path, 13, 4, 7, 3);
            SnowballPaint.Line(path, 20, 4);
        });
        context.DrawGeometry(SnowballPaint.Solid(0.72, 0.77, 0.84), null, head);

        // A thin lighter strip along the blade's outer curve.
        var edge = SnowballPaint.Shape(path => {
            SnowballPaint.Begin(path, 3, 16, closed: true);
            SnowballPaint.Quad(path, 3, 0, 0, 8);
            SnowballPaint.Line(path, 6, 2);
            SnowballPaint.Quad(path, 6, 14, 3.5, 8);
        });
        context.DrawGeometry(SnowballPaint.Solid(0.93, 0.95, 0.98), null, edge);
    }

    /// <summary>
    /// A pop from 0 to 1 that overshoots a little before it settles.
    /// </summary>
    private static double Pop(double progress) {
        // t = clamp(p) − 1. At p = 0 the result is 1 − 2.7 + 1.7 = 0, and at p = 1 it is 1. At p =
        // 0.8 it is 1 − 0.0216 + 0.068 ≈ 1.046, which is the overshoot.
        var time = Math.Min(Math.Max(progress, 0), 1) - 1;
        return 1 + 2.7 * time * time * time + 1.7 * time * time;
    }

    /// <summary>
    /// A smoothstep on clamped input: 0 maps to 0, 0.25 to 0.156, 0.5 to 0.5 and 1 to 1.
    /// </summary>
    private static double Ease(double progress) {
        var time = Math.Min(Math.Max(progress, 0), 1);
        return time * time * (3 - 2 * time);
    }

    private static void DrawSnowball(DrawingContext context) {
        // A soft rim, the ball, and a highlight.
        SnowballPaint.Oval(context, 12, 12, 11, 11, SnowballPaint.Solid(0.45, 0.53, 0.66, 0.6));
        // The ball is centred at (12, 12) in a 24-unit box. Show scales it about that centre, and
        // Still shrinks it by 14/24.
        SnowballPaint.Oval(context, 12, 12, 10.2, 10.2, SnowballPaint.Solid(0.96, 0.975, 1.00));
        SnowballPaint.Oval(context, 9.5, 15, 5, 5, SnowballPaint.Solid(1, 1, 1));
    }

    // The carrot he can steal.
    private static void DrawCarrot(DrawingContext context) {
        // A nub of green top.
        SnowballPaint.Box(context, 0, 3.8, 4, 4.4, SnowballPaint.Solid(0.30, 0.68, 0.32));

        // An orange triangle from the green nub out to its tip at x 23.
        var body = SnowballPaint.Shape(path => {
            SnowballPaint.Begin(path, 3, 10, closed: true);
            SnowballPaint.Line(path, 23, 6);
            SnowballPaint.Line(path, 3, 2);
        });
        context.DrawGeometry(SnowballPaint.Solid(0.96, 0.50, 0.12), null, body);
    }

    /// <summary>
    /// Builds an exclamation mark: white shapes first, then smaller red ones on top, leaving a
    /// white border.
    /// </summary>
    private static void DrawBang(DrawingContext context) {
        var red = SnowballPaint.Solid(0.96, 0.27, 0.22);
        var white = SnowballPaint.Solid(1, 1, 1);
        // The bar's white edge is a 3-unit stroke. Only its outer half stays visible once the red
        // bar is filled over it.
        context.DrawRoundedRectangle(null, SnowballPaint.Stroke(white, 3, round: false), new(4.6, 10.5, 6.8, 17.5), 3.2, 3.2);
        SnowballPaint.Oval(context, 8, 4.5, 5.2, 5.2, white);
        SnowballPaint.Rounded(context, 4.6, 10.5, 6.8, 17.5, 3.2, red);
        SnowballPaint.Oval(context, 8, 4.5, 3.7, 3.7, red);
    }

    /// <summary>
    /// The stances Show understands. Each sets its own arm angles, lean, height, hop, fill or mark.
    /// </summary>
    public enum Stance {
        Stand,
        Run,
        Cheer,
        Sad,
        Surprised,
        Scoop,
        Aim,
        Threw,
        Down,
        Shrug,
    }
}
