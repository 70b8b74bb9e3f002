namespace Dravinex.Geometry
{
    /// <summary>
    /// The infinite line a*x + b*y + c = 0.
    /// </summary>
    public struct LineD
    {
        public LineD(double a, double b, double c)
        {
            A = a;
            B = b;
            C = c;
        }

        public double A { get; set; }

        public double B { get; set; }

        public double C { get; set; }

        /// <summary>
        /// Solves both line equations together; parallel or identical lines give null.
        /// </summary>
        public PointD? PointOfIntersection(LineD line)
        {
            var determinant = (A * line.B) - (line.A * B);
            if (determinant == 0)
            {
                return null;
            }

            var x = ((B * line.C) - (line.B * C)) / determinant;
            var y = ((line.A * C) - (A * line.C)) / determinant;
            return new PointD(x, y);
        }
    }
}
