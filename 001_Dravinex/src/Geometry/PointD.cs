namespace Dravinex.Geometry
{
    /// <summary>
    /// A point with double-precision coordinates.
    /// </summary>
    public struct PointD
    {
        public PointD(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }
    }
}
