using System;
using System.Collections;
using System.Drawing;
using Crainiate.ERM4;

namespace PrireNor.PM.Routing
{
    /// <summary>
    /// Routes a line with horizontal and vertical segments. Each docked end leaves its shape
    /// straight out of its side: the port's side, or for a shape the side that faces the other end.
    /// </summary>
    public class DirectionalRouter : BaseRouter
    {
        #region Fields
        /// <summary>Length of the straight piece leaving a docked end before the first bend.</summary>
        private const float StubLength = 15;

        private readonly Line line;
        #endregion

        #region Constructor
        /// <summary>Creates a router for a line.</summary>
        public DirectionalRouter(Line line)
        {
            this.line = line;
        }
        #endregion

        #region Routing
        /// <summary>Computes the route from the line's start to its end into SolutionArray.</summary>
        public override void CalculateRoute()
        {
            Origin start = line.Start;
            Origin end = line.End;
            PointF startAim = AimPoint(start);
            PointF endAim = AimPoint(end);

            PortOrientation? startSide = LeavingSide(start, endAim);
            PortOrientation? endSide = LeavingSide(end, startAim);
            PointF s = EndPoint(start, startSide);
            PointF e = EndPoint(end, endSide);

            // A free end has no side; it leaves along the main axis toward the other end, without a stub.
            PointF s1 = startSide.HasValue ? Move(s, startSide.Value, StubLength) : s;
            PointF e1 = endSide.HasValue ? Move(e, endSide.Value, StubLength) : e;
            PortOrientation ds = startSide ?? Toward(s, e1);
            PortOrientation de = endSide ?? Toward(e, s1);

            ArrayList points = new ArrayList();
            points.Add(s);
            bool hs = IsHorizontal(ds);
            bool he = IsHorizontal(de);

            if (hs && he)
            {
                RouteParallel(points, s, e, s1, e1, ds, de, true, start, end);
            }
            else if (!hs && !he)
            {
                RouteParallel(points, s, e, s1, e1, ds, de, false, start, end);
            }
            else if (hs)
            {
                PointF corner = new PointF(e.X, s.Y);
                if (Ahead(s, corner, ds) && Ahead(e, corner, de))
                {
                    points.Add(corner);
                }
                else
                {
                    points.Add(s1);
                    points.Add(new PointF(s1.X, e1.Y));
                    points.Add(e1);
                }
            }
            else
            {
                PointF corner = new PointF(s.X, e.Y);
                if (Ahead(s, corner, ds) && Ahead(e, corner, de))
                {
                    points.Add(corner);
                }
                else
                {
                    points.Add(s1);
                    points.Add(new PointF(e1.X, s1.Y));
                    points.Add(e1);
                }
            }

            points.Add(e);
            RefinePoints(points);
            SolutionArray = points;
        }

        /// <summary>
        /// Both ends leave along the same axis (horizontal when <paramref name="horizontal"/>): facing
        /// ends meet in the middle; otherwise the route goes round beside or between the ends.
        /// </summary>
        private static void RouteParallel(ArrayList points, PointF s, PointF e, PointF s1, PointF e1, PortOrientation ds, PortOrientation de, bool horizontal, Origin start, Origin end)
        {
            float sMain = horizontal ? s.X : s.Y;
            float eMain = horizontal ? e.X : e.Y;
            float sCross = horizontal ? s.Y : s.X;
            float eCross = horizontal ? e.Y : e.X;
            int sSign = Sign(ds);
            int eSign = Sign(de);

            if (sSign != eSign && (eMain - sMain) * sSign > 0)
            {
                // Facing ends: one bend line half-way between them.
                float middle = (sMain + eMain) / 2;
                points.Add(Make(middle, sCross, horizontal));
                points.Add(Make(middle, eCross, horizontal));
            }
            else if (sSign == eSign)
            {
                // Both leave the same way: go out past the farther one.
                float outer = sSign > 0 ? Math.Max(sMain, eMain) + StubLength : Math.Min(sMain, eMain) - StubLength;
                points.Add(Make(outer, sCross, horizontal));
                points.Add(Make(outer, eCross, horizontal));
            }
            else
            {
                // Ends turned away from each other: leave each side, then cross between or around the shapes.
                float s1Main = horizontal ? s1.X : s1.Y;
                float e1Main = horizontal ? e1.X : e1.Y;
                float cross = Between(start, end, sCross, eCross, horizontal);
                points.Add(s1);
                points.Add(Make(s1Main, cross, horizontal));
                points.Add(Make(e1Main, cross, horizontal));
                points.Add(e1);
            }
        }

        /// <summary>
        /// A cross-axis coordinate for a detour: half-way between the two docked shapes when they do
        /// not overlap on that axis, else just beyond both.
        /// </summary>
        private static float Between(Origin start, Origin end, float sCross, float eCross, bool horizontal)
        {
            RectangleF? a = DockedBounds(start);
            RectangleF? b = DockedBounds(end);
            if (!a.HasValue || !b.HasValue)
            {
                return (sCross + eCross) / 2;
            }
            float aLow = horizontal ? a.Value.Top : a.Value.Left;
            float aHigh = horizontal ? a.Value.Bottom : a.Value.Right;
            float bLow = horizontal ? b.Value.Top : b.Value.Left;
            float bHigh = horizontal ? b.Value.Bottom : b.Value.Right;
            if (aHigh <= bLow)
            {
                return (aHigh + bLow) / 2;
            }
            if (bHigh <= aLow)
            {
                return (bHigh + aLow) / 2;
            }
            return Math.Max(aHigh, bHigh) + StubLength;
        }
        #endregion

        #region Ends
        /// <summary>Where the other end aims: the port, the centre of the docked shape, or the free location.</summary>
        private static PointF AimPoint(Origin origin)
        {
            if (origin.Port == null && origin.Shape != null)
            {
                RectangleF r = origin.Shape.Rectangle;
                return new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
            }
            return origin.Location;
        }

        /// <summary>The side an end leaves by: its port's side, the docked shape's side facing the other end, or none when free.</summary>
        private static PortOrientation? LeavingSide(Origin origin, PointF otherAim)
        {
            if (origin.Port != null)
            {
                return origin.Port.Orientation;
            }
            if (origin.Shape == null)
            {
                return null;
            }
            RectangleF r = origin.Shape.Rectangle;
            float dx = otherAim.X - (r.X + r.Width / 2);
            float dy = otherAim.Y - (r.Y + r.Height / 2);
            if (Math.Abs(dx) / Math.Max(r.Width, 1) >= Math.Abs(dy) / Math.Max(r.Height, 1))
            {
                return dx >= 0 ? PortOrientation.Right : PortOrientation.Left;
            }
            return dy >= 0 ? PortOrientation.Bottom : PortOrientation.Top;
        }

        /// <summary>The end point: the middle of the leaving side of a docked shape, else the origin's location.</summary>
        private static PointF EndPoint(Origin origin, PortOrientation? side)
        {
            if (origin.Port == null && origin.Shape != null && side.HasValue)
            {
                RectangleF r = origin.Shape.Rectangle;
                switch (side.Value)
                {
                    case PortOrientation.Top:
                        return new PointF(r.X + r.Width / 2, r.Y);
                    case PortOrientation.Bottom:
                        return new PointF(r.X + r.Width / 2, r.Bottom);
                    case PortOrientation.Left:
                        return new PointF(r.X, r.Y + r.Height / 2);
                    default:
                        return new PointF(r.Right, r.Y + r.Height / 2);
                }
            }
            return origin.Location;
        }

        private static RectangleF? DockedBounds(Origin origin)
        {
            Element docked = origin.DockedElement;
            if (docked is SolidElement)
            {
                return docked.Rectangle;
            }
            return null;
        }
        #endregion

        #region Geometry helpers
        private static bool IsHorizontal(PortOrientation side)
        {
            return side == PortOrientation.Left || side == PortOrientation.Right;
        }

        /// <summary>+1 for Right/Bottom, -1 for Left/Top.</summary>
        private static int Sign(PortOrientation side)
        {
            return side == PortOrientation.Right || side == PortOrientation.Bottom ? 1 : -1;
        }

        private static PointF Move(PointF p, PortOrientation side, float distance)
        {
            distance *= Sign(side);
            return IsHorizontal(side) ? new PointF(p.X + distance, p.Y) : new PointF(p.X, p.Y + distance);
        }

        /// <summary>The main-axis direction from one point toward another.</summary>
        private static PortOrientation Toward(PointF from, PointF to)
        {
            float dx = to.X - from.X;
            float dy = to.Y - from.Y;
            if (Math.Abs(dx) >= Math.Abs(dy))
            {
                return dx >= 0 ? PortOrientation.Right : PortOrientation.Left;
            }
            return dy >= 0 ? PortOrientation.Bottom : PortOrientation.Top;
        }

        /// <summary>Whether a point lies strictly ahead of another in a direction.</summary>
        private static bool Ahead(PointF from, PointF to, PortOrientation side)
        {
            float d = IsHorizontal(side) ? to.X - from.X : to.Y - from.Y;
            return d * Sign(side) > 0;
        }

        private static PointF Make(float main, float cross, bool horizontal)
        {
            return horizontal ? new PointF(main, cross) : new PointF(cross, main);
        }
        #endregion
    }
}
