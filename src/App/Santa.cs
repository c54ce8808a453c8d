using System;
using System.Collections.Generic;
using System.Linq;

namespace MeldaFen;

// The road Santa walks along the bottom of the screens: one leg per screen,
// each standing on its own floor (the dock's edge when there is one, the
// screen's own bottom otherwise), and the legs hand the road over at the
// shared edge with a smooth rise from one level to the next.
internal sealed class SantaRoute
{
    const double Touchdown = 0.3;       // share of each strip given to the approach and the exit
    public const double Steepest = 0.55;
    const double Highest = 0.45;        // how far up his screen a rise may lift him

    public IReadOnlyList<Leg> Legs { get; }
    public int Home { get; }                // which leg the home screen is on

    public double MinX => Legs[0].From;
    public double MaxX => Legs[^1].To;

    // The road's bottom at x, asked of the leg that holds x
    public double Bottom( double x )
    {
        // Anything at or past the last leg's To falls to the last leg, and anything left of the
        // first leg's To, including below MinX, goes to the first leg.
        Leg leg = Legs.FirstOrDefault( l => x < l.To ) ?? Legs[^1];
        return leg.Bottom( x );
    }

    // the slope under his feet, by central difference
    public double Slope( double x ) => ( Bottom( x + 1 ) - Bottom( x - 1 ) ) / 2;

    // One leg per screen of the chain, measured in the home screen's
    // pixels; the rises between legs meet on a plateau both legs' gaits
    // can reach, kept below the lower screen's top by his height.
    public SantaRoute( IReadOnlyList<Snowplough.Screen> chain, Snowplough.Screen home, bool onDock, double half, double tall )
    {
        ScreenPixels route   = ScreenTour.Physical( home.Frame );
        List<ScreenPixels> pixels = chain.Select( screen => ScreenTour.Physical( screen.Frame ) ).ToList();
        List<Frame> frames    = pixels.Select( own => new Frame( route.PointX( own.Pixels.MinX ),
                                                                 route.PointY( own.Pixels.MaxY ),
                                                                 route.PointX( own.Pixels.MaxX ) - route.PointX( own.Pixels.MinX ),
                                                                 route.PointY( own.Pixels.MinY ) - route.PointY( own.Pixels.MaxY ) ) )
                             .ToList();

        var legs = new List<Leg>();
        for( int i = 0; i < chain.Count; i++ )
        {
            (double, double, double)? dock = onDock && chain[i].Dock is { } d
                ? ( route.PointX( pixels[i].PixelX( d.Item1 ) ),
                    route.PointX( pixels[i].PixelX( d.Item2 ) ),
                    route.PointY( pixels[i].PixelY( d.Item3 ) ) )
                : null;
            ( double minX, double maxX ) strip = dock is { } s
                ? ( s.Item1, s.Item2 )
                : ( frames[i].MinX, frames[i].MaxX );
            double width = strip.maxX - strip.minX;

            // Touch sits 30% in from each end of the strip, so a strip from 0 to 1000 is flat from
            // 300 to 700. From and To split the gap between neighbouring frames at its middle, and
            // the two outer ends reach half past their screen's edge. On a dock the floor is one
            // below the dock's converted y.
            var leg = new Leg
            {
                Screen      = chain[i].Frame,
                Frame       = frames[i],
                Own         = pixels[i],
                Route       = route,
                Floor     = dock is { } u ? u.Item3 - 1 : frames[i].MinY,
                Strip     = strip,
                Touch   = ( strip.minX + width * Touchdown,
                            strip.maxX - width * Touchdown ),
                From      = i == 0                ? frames[i].MinX - half : ( frames[i - 1].MaxX + frames[i].MinX ) / 2,
                To        = i == chain.Count - 1 ? frames[i].MaxX + half : ( frames[i].MaxX + frames[i + 1].MinX ) / 2,
            };
            legs.Add( leg );
        }

        // The outer ends have no neighbour to meet, so they rise as far as their own reach and
        // ceiling allow.
        legs[0].Rise.left = legs[0].Most( legs[0].Reach.left );
        legs[^1].Rise.right = legs[^1].Most( legs[^1].Reach.right );
        for( int i = 0; i < legs.Count - 1; i++ )
        {
            // The plateau between two levels: as high as both gaits can
            // climb, never below either floor, and his full height below
            // the lower of the two screens' tops.
            Leg left  = legs[i];
            Leg right = legs[i + 1];
            // Example: floors 0 and 40, each side able to climb 60, tops 1080 and 900, tall 80.
            // Most is min(60, 100) = 60, the top cap 820 does not bite, and the plateau is max(40,
            // 60) = 60, giving rises 60 and 20. The outer Max keeps both rises from going
            // negative.
            double most    = Math.Min( left.Floor + left.Most( left.Reach.right ), right.Floor + right.Most( right.Reach.left ) );
            double plateau = Math.Max( Math.Max( left.Floor, right.Floor ),
                                       Math.Min( most, Math.Min( left.Frame.MaxY, right.Frame.MaxY ) - tall ) );
            left.Rise.right = plateau - left.Floor;
            right.Rise.left = plateau - right.Floor;
        }

        Legs = legs;
        // FindIndex gives -1 when the home frame is not in the chain, which falls back to the
        // first leg.
        Home = Math.Max( legs.FindIndex( leg => leg.Screen == home.Frame ), 0 );
    }

    // One screen's stretch of the road: flat on the floor between the
    // touchdown points, gliding up to the rise on either side.
    internal sealed class Leg
    {
        public (double left, double right) Rise;

        public required Frame        Screen { get; init; }
        public required Frame        Frame  { get; init; }
        public required ScreenPixels Own    { get; init; }
        public required ScreenPixels Route  { get; init; }
        public required double       Floor  { get; init; }
        public required ( double minX, double maxX ) Strip { get; init; }
        public required ( double left, double right ) Touch { get; init; }
        public required double       From   { get; init; }
        public required double       To     { get; init; }

        /// <summary>
        /// At least 1, so Glide never divides by zero and Most never collapses to zero when a
        /// touchdown point lies on or past From or To.
        /// </summary>
        public ( double left, double right ) Reach => ( Math.Max( Touch.left - From, 1 ), Math.Max( To - Touch.right, 1 ) );

        /// <summary>
        /// Highest share of the frame's height above its MinY, less the floor. A floor already
        /// above that leaves no room and gives 0.
        /// </summary>
        public double Ceiling => Math.Max( Frame.MinY + Frame.Height * Highest - Floor, 0 );

        public double Grow => Route.Scale / Own.Scale;

        /// <summary>
        /// Local and Along undo each other, passing through the shared pixels between the route's
        /// points and this screen's own.
        /// </summary>
        public SnowballVector Local( SnowballVector point )
            => new SnowballVector( Own.PointX( Route.PixelX( point.X ) ), Own.PointY( Route.PixelY( point.Y ) ) );

        public SnowballVector Along( SnowballVector point )
            => new SnowballVector( Route.PointX( Own.PixelX( point.X ) ), Route.PointY( Own.PixelY( point.Y ) ) );

        public double Bottom( double x )
        {
            // The half cosine is steepest at mid-reach, at rise·π/(2·reach). Most picks the rise
            // that makes this tan(Steepest), so a reach of 100 allows about 39.
            if( x < Touch.left )  return Floor + Glide( Touch.left - x, Reach.left, Rise.left );
            if( x > Touch.right ) return Floor + Glide( x - Touch.right, Reach.right, Rise.right );
            return Floor;
        }

        // a half cosine from the floor up to the rise
        static double Glide( double distance, double reach, double rise )
            => distance >= reach ? rise : rise * ( 1 - Math.Cos( Math.PI * distance / reach ) ) / 2;

        // the highest rise a glide over this reach can climb without
        // getting steeper than Steepest, and no higher than Ceiling
        public double Most( double reach ) => Math.Min( Ceiling, 2 * reach * Math.Tan( Steepest ) / Math.PI );
    }
}
