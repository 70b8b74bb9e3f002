/*
 * Describes a 2D segment between two points. LineD turns the segment into a·x + b·y + c = 0 for
 * the infinite line through both points. PointOfIntersection crosses the two lines and keeps the
 * point only if it falls inside both segments' bounding boxes.
 */
namespace Dravinex.Geometry
{
    public struct LineSegmentD
    {
        public static readonly LineSegmentD Empty;

        public LineSegmentD(PointD p1, PointD p2)
        {
            P1 = p1;
            P2 = p2;
        }

        public LineSegmentD(double x1, double y1, double x2, double y2)
        {
            P1 = new PointD(x1, y1);
            P2 = new PointD(x2, y2);
        }

        public PointD P1 { get; set; }

        public PointD P2 { get; set; }

        /// <summary>
        /// For (0,0)-(2,2): a = 2, b = -2, c = 0, giving 2x - 2y = 0, which both endpoints satisfy.
        /// </summary>
        public LineD LineD
        {
            get
            {
                var a = P2.Y - P1.Y;
                var b = P1.X - P2.X;
                var c = (P2.X * P1.Y) - (P1.X * P2.Y);
                return new LineD(a, b, c);
            }
        }

        public PointD? PointOfIntersection(LineSegmentD lineSegment)
        {
            var pointOfIntersection = LineD.PointOfIntersection(lineSegment.LineD);

            if (!pointOfIntersection.HasValue)
            {
                return null;
            }

            var pof = pointOfIntersection.Value;

            // The point already lies on both lines, so lying within both bounding boxes means it
            // lies on both segments. The bounds are inclusive, so segments that meet at an
            // endpoint count. For (0,0)-(2,2) and (0,2)-(2,0), the lines meet at (1,1), which is
            // inside both boxes.
            if (pof.X >= System.Math.Min(P1.X, P2.X))
            {
                if (pof.X <= System.Math.Max(P1.X, P2.X))
                {
                    if (pof.Y >= System.Math.Min(P1.Y, P2.Y))
                    {
                        if (pof.Y <= System.Math.Max(P1.Y, P2.Y))
                        {
                            if (pof.X >= System.Math.Min(lineSegment.P1.X, lineSegment.P2.X))
                            {
                                if (pof.X <= System.Math.Max(lineSegment.P1.X, lineSegment.P2.X))
                                {
                                    if (pof.Y >= System.Math.Min(lineSegment.P1.Y, lineSegment.P2.Y))
                                    {
                                        if (pof.Y <= System.Math.Max(lineSegment.P1.Y, lineSegment.P2.Y))
                                        {
                                            return pof;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
