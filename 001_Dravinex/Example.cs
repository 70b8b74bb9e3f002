// The README's example of calling the library; it is not part of Dravinex.dll.
using System;
using System.Linq;
using System.Collections.Specialized;
using Dravinex.ComponentModel;
using Dravinex.Geometry;
using Dravinex.Utilities;

static class Example
{
    static void Main()
    {
        // Each Children.Add result is used as a node, so the chain goes one level deeper per call
        // and leaf ends up holding the last node added.
        var root = new TreeNode<string>("root");
        var leaf = root.Children.Add("docs").Children.Add("readme");
        Console.WriteLine(string.Join("/", leaf.GetTreePath().Select(n => n.Data)));

        Console.WriteLine(PathUtils.Combine("data", "logs", "today.txt"));
        Console.WriteLine(HashUtils.MD5("abc").Bytes2Hex());
        Console.WriteLine(new Uri("http://host/scan?id=1").BuildUri(new NameValueCollection { { "code", "条码 1" } }).AbsoluteUri);

        // The segments are the two diagonals of a 2-by-2 square, crossing at (1, 1); .Value reads
        // the nullable result without a check.
        var crossing = new LineSegmentD(0, 0, 2, 2).PointOfIntersection(new LineSegmentD(0, 2, 2, 0)).Value;
        Console.WriteLine("{0}, {1}", crossing.X, crossing.Y);
    }
}
