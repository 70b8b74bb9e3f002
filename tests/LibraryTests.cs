/*
 * Checks the library helpers one area per test: tree nodes and their child collections, model
 * copying, line geometry, buffer and object pools, and string, hex, hash, guid, URI, path, enum,
 * dictionary, conversion and reflection helpers. Each test builds small inputs, often through the
 * private types Tree, Source, Target, Access and Providers, and asserts exact outputs. The
 * expected values therefore also serve as worked examples of each helper's rules.
 */
using Dravinex.ComponentModel;
using Dravinex.Geometry;
using Dravinex.Reflection;
using Dravinex.Reflection.Emit;
using Dravinex.Threads;
using Dravinex.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using Xunit;

namespace Dravinex.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Builds A with children B and C, and puts D and E under B. b and e hand back the B and E
        /// nodes so that tests can check parent links from inside the tree.
        /// </summary>
        private static TreeNode<string> Tree(out TreeNode<string> b, out TreeNode<string> e)
        {
            var root = new TreeNode<string>("A");
            b = root.Children.Add("B");
            b.Children.AddRange(new[] { "D", "E" });
            root.Children.Add("C");
            e = b.Children[1];
            return root;
        }

        [Fact]
        public void TreesWalkFindAndPathsFollowParentLinks()
        {
            var root = Tree(out var b, out var e);
            Predicate<TreeNode<string>> leaf = n => n.Children.Count == 0;
            // Breadth-first visits A, B, C, D, E, so the first leaf is C. Depth-first visits A, B,
            // D, E, C, so the first leaf is D. Find returns every match in the same visiting
            // orders.
            Assert.Equal("C", root.Walk(leaf, TreeSearchMode.BreadthFirstSearch).Data);
            Assert.Equal("D", root.Walk(leaf, TreeSearchMode.DepthFirstSearch).Data);
            Assert.Equal(new[] { "C", "D", "E" }, root.Find(leaf, TreeSearchMode.BreadthFirstSearch).Select(n => n.Data));
            Assert.Equal(new[] { "D", "E", "C" }, root.Find(leaf, TreeSearchMode.DepthFirstSearch).Select(n => n.Data));
            // The path runs from the root down to the node itself, while GetParents leaves the
            // node out. Closest looks only among ancestors, so C, which is on a sibling branch, is
            // never found from E.
            Assert.Equal(new[] { "A", "B", "E" }, e.GetTreePath().Select(n => n.Data));
            Assert.Equal(new[] { "A", "B" }, e.GetParents().Select(n => n.Data));
            Assert.Equal(new[] { "B" }, e.GetParents(n => n.Data == "B").Select(n => n.Data));
            Assert.Same(b, e.Closest(n => n.Data == "B"));
            Assert.Null(e.Closest(n => n.Data == "C"));
            // A mode value outside the defined ones throws rather than falling back to a default
            // search.
            Assert.Throws<ArgumentException>(() => root.Walk(leaf, (TreeSearchMode)5));
        }

        [Fact]
        public void TreeNodeCollectionKeepsParentOnlyForChildren()
        {
            var root = Tree(out var b, out var e);
            var d = b.Children[0];
            // Removing a child clears its Parent, which leaves d free to be placed elsewhere.
            b.Children.RemoveAt(0);
            Assert.Null(d.Parent);
            // e still has B as its parent, and the setter refuses a node that belongs to another
            // parent. The detached d is accepted and gets root as its parent, replacing C.
            Assert.Throws<ArgumentException>(() => root.Children[1] = e);
            root.Children[1] = d;
            Assert.Same(root, d.Parent);
            // Clear detaches every child in the same way.
            b.Children.Clear();
            Assert.Null(e.Parent);
        }

        [Fact]
        public void TreeNodeCollectionDetachesTheReplacedNode()
        {
            var root = Tree(out var b, out var e);
            // Replacing B at index 0 detaches it, so B becomes a root and E's path now starts at
            // B.
            root.Children[0] = new TreeNode<string>("X");
            Assert.Null(b.Parent);
            Assert.Equal(new[] { "B", "E" }, e.GetTreePath().Select(n => n.Data));
        }

        private class Source
        {
            public string Name { get; set; }
            public int Count { get; set; }
            public string Extra { get; set; }
        }

        private class Target
        {
            public string Name { get; set; }
            public int Count { get; set; }
            /// <summary>
            /// Extra has no setter here, so the converter has to skip it while still copying Name
            /// and Count.
            /// </summary>
            public string Extra => "fixed";
        }

        [Fact]
        public void ModelConverterCopiesSameNamedWritableProperties()
        {
            var target = new Target();
            new ModelConverter<Source, Target>().Convert(new Source { Name = "n", Count = 3, Extra = "x" }, target);
            Assert.Equal("n", target.Name);
            Assert.Equal(3, target.Count);
            Assert.Equal("fixed", target.Extra);
        }

        [Fact]
        public void LineSegmentsIntersectOnlyWithinBothSegments()
        {
            var segment = new LineSegmentD(0, 0, 2, 2);
            // A line is held as a, b, c of ax + by + c = 0. Here 2x − 2y = 0 holds at both (0,0)
            // and (2,2). Likewise x − 1 = 0 and y − 2 = 0 meet at (1,2).
            Assert.Equal(new LineD(2, -2, 0), segment.LineD);
            Assert.Equal(new PointD(1, 1), segment.PointOfIntersection(new LineSegmentD(0, 2, 2, 0)));
            // Touching at a shared endpoint counts as an intersection.
            Assert.Equal(new PointD(2, 2), segment.PointOfIntersection(new LineSegmentD(2, 2, 3, 0)));
            // (1,0)–(3,2) lies on y = x − 1, parallel to the segment, so there is no intersection
            // point.
            Assert.Null(segment.PointOfIntersection(new LineSegmentD(1, 0, 3, 2)));
            // The two lines meet at (2,2). That point is on the first segment but outside x 3..4
            // of the second, so the segments do not intersect.
            Assert.Null(segment.PointOfIntersection(new LineSegmentD(3, 0, 4, -2)));
            Assert.Equal(new PointD(1, 2), new LineD(1, 0, -1).PointOfIntersection(new LineD(0, 1, -2)));
        }

        [Fact]
        public void BufferPoolHandsOutSlicesThenFallsBackAndReusesRecycled()
        {
            // The asserts show two four-byte slices in one array, handed out at offsets 0 and 4. A
            // request after the slices run out, or one larger than a slice, gets its own array of
            // exactly the requested length.
            var pool = new BufferPool(4, 2);
            var first = pool.Get(3);
            var second = pool.Get(4);
            Assert.Same(first.Array, second.Array);
            Assert.Equal(new[] { 0, 4 }, new[] { first.Offset, second.Offset });
            var fallback = pool.Get(2);
            Assert.NotSame(first.Array, fallback.Array);
            Assert.Equal(2, fallback.Array.Length);
            Assert.Equal(8, pool.Get(8).Array.Length);
            Assert.Throws<ArgumentOutOfRangeException>(() => pool.Get(0));
            // Recycling by any offset inside a slice frees that slice, so offset 5 frees the slice
            // at 4. The next Get(1) returns that freed slice rather than the recycled fallback
            // array.
            pool.Recycle(second.Array, 5);
            pool.Recycle(fallback.Array, 0);
            var reused = pool.Get(1);
            Assert.Same(first.Array, reused.Array);
            Assert.Equal(4, reused.Offset);
            pool.Recycle(reused.Array, reused.Offset);
            var saea = new System.Net.Sockets.SocketAsyncEventArgs();
            // SetBuffer takes a slice in the same way. RecycleBuffer returns the slice and clears
            // the event args' Buffer, leaving the slice at 4 free again.
            pool.SetBuffer(saea, 2);
            Assert.Same(first.Array, saea.Buffer);
            pool.RecycleBuffer(saea);
            Assert.Null(saea.Buffer);
            Assert.Equal(4, pool.Get(1).Offset);
        }

        private class Counted : IDisposable
        {
            public bool Disposed;
            public void Dispose() => Disposed = true;
        }

        [Fact]
        public void ObjectPoolReusesRecycledObjectsAndDisposesWhatItCreated()
        {
            // As the asserts show, with true the pool's Dispose also disposes the objects its
            // factory made. first comes back from Get after being recycled, while foreign was
            // recycled but never made by the pool, so it stays undisposed.
            var pool = new ObjectPool<Counted>(true, () => new Counted());
            var first = pool.Get();
            pool.Recycle(first);
            Assert.Same(first, pool.Get());
            var foreign = new Counted();
            pool.Recycle(foreign);
            pool.Dispose();
            Assert.True(first.Disposed);
            Assert.False(foreign.Disposed);

            // Objects created on several threads at once are all kept for disposal.
            var made = new System.Collections.Concurrent.ConcurrentBag<Counted>();
            var shared = new ObjectPool<Counted>(true, () => { var c = new Counted(); made.Add(c); return c; });
            // 500000 concurrent Gets with no Recycle make the factory run on many threads at once.
            // Every object it made must still be tracked and disposed.
            System.Threading.Tasks.Parallel.For(0, 500000, i => shared.Get());
            shared.Dispose();
            Assert.All(made, c => Assert.True(c.Disposed));
        }

        [Fact]
        public void StringUtilitiesMatchCutAndFormat()
        {
            Assert.True("Abc".EqualAnyIgnoreCase("x", "ABC"));
            Assert.False("Abc".EqualAny(StringComparison.Ordinal, "ABC"));
            Assert.True("hello".StartsWithAny(StringComparison.Ordinal, "x", "he"));
            Assert.True("hello".EndsWithAnyIgnoreCase("LO"));
            Assert.Equal("he", "hello".Left(2));
            // Left, Right and SubstringOf clamp lengths past the end instead of throwing, so
            // Left(9) of a five-character string returns all of it.
            Assert.Equal("hello", "hello".Left(9));
            Assert.Equal("lo", "hello".Right(2));
            Assert.Equal("ello", "hello".SubstringOf(1, 99));
            // Inserts the text twice at index 1.
            Assert.Equal("a--b", "ab".Insert(1, "-", 2));
            Assert.True("abc".Is7Bit());
            Assert.False("中".Is7Bit());
            // Removes only one leading match, compared without case: "aab" minus "A" gives "ab".
            Assert.Equal("ab", "aab".TrimStartsString("A"));
            // Removes every space and tab, not just those at the ends.
            Assert.Equal("abc", " a b\tc ".TrimAllSpace());
            Assert.Equal(@"\u4e2d\u0041", StringUtils.ToUnicode("中A"));
            Assert.Equal("中A", StringUtils.FromUnicode(@"\u4e2d\u0041"));
            // Named holes keep their alignment and format: {v,6:N2} with 1.5 gives 1.50 padded to
            // six characters. A name missing from the dictionary, {y}, is left as written.
            Assert.Equal("x=  1.50 {y}", "x={v,6:N2} {y}".FormatNamedWith(new Dictionary<string, object> { { "v", 1.5m } }));
            Assert.Equal("n=7;", new StringBuilder().AppendNamedFormat("n={n};", new { n = 7 }).ToString());
            // AppendIf(false) adds nothing. AppendLineIf formats its argument into the text and
            // adds the line break.
            Assert.Equal("a1" + Environment.NewLine, new StringBuilder().AppendIf(false, "x").AppendLineIf(true, "a{0}", 1).ToString());
        }

        [Fact]
        public void HexAndHashUtilities()
        {
            Assert.Equal("0aff", new byte[] { 0x0a, 0xff }.Bytes2Hex());
            Assert.Equal("0AFF", new byte[] { 0x0a, 0xff }.Bytes2Hex(true));
            Assert.Equal(new byte[] { 0x0a, 0xff }, "0aFF".Hex2Bytes());
            // Empty input gives an empty array, while odd-length text throws.
            Assert.Empty("".Hex2Bytes());
            Assert.Throws<ArgumentException>(() => "abc".Hex2Bytes());
            // Offset 1 plus count 2 runs past the end of a two-byte array.
            Assert.Throws<ArgumentOutOfRangeException>(() => new byte[2].Bytes2Hex(1, 2, false));
            // The key is not repeated, so bytes past its length are copied unchanged: 0x0f ^ 0xff
            // = 0xf0, 0xf0 ^ 0x00 = 0xf0, and 0x55 stays 0x55.
            Assert.Equal(new byte[] { 0xf0, 0xf0, 0x55 }, new byte[] { 0x0f, 0xf0, 0x55 }.XorWith(new byte[] { 0xff, 0 }));
            // Each hash overload, taking a string, bytes, a stream or a byte range, is checked
            // against the digest of "abc". The last call hashes bytes 1..3 of "xabc", which are
            // "abc".
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", HashUtils.MD5("abc").Bytes2Hex());
            Assert.Equal("a9993e364706816aba3e25717850c26c9cd0d89d", HashUtils.SHA1(Encoding.ASCII.GetBytes("abc")).Bytes2Hex());
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", HashUtils.SHA256(new MemoryStream(Encoding.ASCII.GetBytes("abc"))).Bytes2Hex());
            Assert.StartsWith("cb00753f45a35e8b", HashUtils.SHA384("abc").Bytes2Hex());
            Assert.StartsWith("ddaf35a193617aba", HashUtils.SHA512(Encoding.ASCII.GetBytes("xabc"), 1, 3).Bytes2Hex());
        }

        [Fact]
        public void GuidUtilitiesGiveFixedAndTimeOrderedGuids()
        {
            // The number fills the last bytes of an otherwise zero guid.
            Assert.Equal(new Guid("00000000-0000-0000-0000-000000000102"), GuidUtils.GenerateGuid(0x0102));
            Assert.Equal(0x0807060504030201L, EndianUtils.SwapInt64(0x0102030405060708L));
            var earlier = GuidUtils.GenerateComb();
            System.Threading.Thread.Sleep(20);
            // Combs made 20 ms apart sort in creation order when compared as strings.
            Assert.True(string.CompareOrdinal(earlier.ToString(), GuidUtils.GenerateComb().ToString()) < 0);
            // Two combs of the same time unit (the first 12 digits) differ in their random part.
            string a, b;
            do
            {
                a = GuidUtils.GenerateComb().ToString("N");
                b = GuidUtils.GenerateComb().ToString("N");
            }
            while (a.Substring(0, 12) != b.Substring(0, 12));
            Assert.True(Enumerable.Range(12, 20).Count(i => a[i] != b[i]) > 8, a + " " + b);
        }

        [Fact]
        public void BuildUriMergesAndEncodesTheQuery()
        {
            // A null value removes key b. A new key is encoded as UTF-8 with + for spaces, and the
            // existing a=x%20y is re-encoded with +.
            var uri = new Uri("http://host/p?a=x%20y&b=1").BuildUri(new NameValueCollection { { "b", null }, { "c", "中 文" } });
            Assert.Equal("?a=x+y&c=%e4%b8%ad+%e6%96%87", uri.Query, ignoreCase: true);
            // Properties of an object replace query keys of the same name.
            Assert.Equal("?a=2", new Uri("http://host/p?a=1").BuildUri(new { a = 2 }).Query);
            // Segments are joined with one slash whether or not either side already ends or starts
            // with one.
            Assert.Equal("http://host/a/b/c", new Uri("http://host/a/b").Combine("c").ToString());
            Assert.Equal("http://host/api/a/b", new Uri("http://host/api/").Combine("a", "b").ToString());
            Assert.Equal("http://host/a/b/c/d", new Uri("http://host/a/").Combine("b/", "c/d").ToString());
            Assert.Equal("x", HttpUtils.ParseQueryString("?k=x&k2", true, Encoding.UTF8)["k"]);
        }

        [Fact]
        public void PathUtilitiesCombineAndRelate()
        {
            Assert.Equal("a/b", PathUtils.Combine("a", "b"));
            // An empty part is skipped, while a rooted part such as /r discards the parts before
            // it.
            Assert.Equal("b", PathUtils.Combine("", "b"));
            Assert.Equal("/r/x", PathUtils.Combine("a", "/r", "x"));
            // The format rewrites every separator, including those inside a part.
            Assert.Equal(@"a\b\c", PathUtils.Combine(DirectorySeparatorFormat.Windows, "a", "b/c"));
            Assert.Equal("a/b/c", PathUtils.Combine(DirectorySeparatorFormat.Auto, "a/b", "c"));
            // The base is taken as a directory, so ../z from /x/y goes up to /x.
            Assert.Equal("/x/z", PathUtils.GetAbsolutePath("/x/y", "../z"));
            Assert.Equal("c/d e.txt", PathUtils.GetRelativePath("/a/b/", "/a/b/c/d e.txt"));
            Assert.Equal(@"..\c", PathUtils.GetRelativePath("/a/b/", "/a/c", DirectorySeparatorFormat.Windows));
            // The base must end with a separator, otherwise the call throws.
            Assert.Throws<ArgumentException>(() => PathUtils.GetRelativePath("/a/b", "/a/b/c"));
            Assert.True(PathUtils.IsBaseDirectory("/a/b", "/a/b/c"));
            // Matching is by whole segments, so /a/b is not a base of /a/bc.
            Assert.False(PathUtils.IsBaseDirectory("/a/b", "/a/bc"));
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Assert.True(PathUtils.EnsureDirectory(dir).Exists);
            // Calling it again on an existing directory still returns that directory.
            Assert.True(PathUtils.EnsureDirectory(dir).Exists);
            Directory.Delete(dir);
        }

        [Flags]
        private enum Access
        {
            [Description("read")]
            Read = 1,
            Write = 2,
            Run = 4
        }

        [Fact]
        public void EnumDictionaryCollectionExpressionObjectDateAndFileUtilities()
        {
            Assert.Equal(Access.Read | Access.Run, EnumUtils.ParseFlagEnum<Access>("read, Run", true));
            Assert.Equal(Access.Read | Access.Write, Access.Read.Include(Access.Write));
            Assert.Equal(Access.Read, (Access.Read | Access.Run).Exclude(Access.Run));
            Assert.Equal("read", EnumUtils.GetEnumFieldAttribute<Access, DescriptionAttribute>(Access.Read).Description);
            // The map has an entry for every field, null where the attribute is absent.
            Assert.Null(EnumUtils.GetEnumFieldAttributes<Access, DescriptionAttribute>()[Access.Write]);

            var dict = new Dictionary<string, int> { { "a", 1 } };
            // AddOrIgnore keeps a = 1 and AddOrReplace adds b. AddWhen skips c because the
            // dictionary has 2 entries, not more than 5. Each call returns the dictionary, so the
            // calls chain.
            dict.AddOrIgnore("a", 2).AddOrReplace("b", 3).AddWhen("c", 4, d => d.Count > 5);
            Assert.Equal(new[] { 1, 3 }, new[] { dict["a"], dict["b"] });
            Assert.Equal(9, dict.RemoveByKeys("a").GetValueOrDefault("a", 9));

            var list = new List<int>();
            // AsEnumerable<int> casts the items of the non-generic ArrayList.
            list.AddRange(new System.Collections.ArrayList { 1, 2 }.AsEnumerable<int>());
            Assert.Equal(new[] { 1, 2 }, list);

            System.Linq.Expressions.Expression<Func<Source, object>> count = s => s.Count;
            Assert.Equal("Count", count.GetMember().Name);
            Assert.Equal("Name", new Source().GetMemberName(s => s.Name));
            Assert.Equal(5, 9.EnsureRange(1, 5));
            Assert.Equal(12, "12".ConvertTo<int>());
            // Text that can't be converted yields the given fallback 7 instead of throwing.
            Assert.Equal(7, "x".ConvertTo(7));
            // Keys follow property declaration order. For a string only Length appears.
            Assert.Equal(new[] { "Name", "Count", "Extra" }, new Source().BuildDictionary().Keys);
            Assert.Equal(new[] { "Length" }, "ab".BuildDictionary().Keys);

            var time = new DateTime(1970, 1, 1, 0, 0, 10, DateTimeKind.Utc);
            // Counts seconds from the 1970 UTC epoch, so 10 s gives 10. The round trip is compared
            // after ToUniversalTime.
            Assert.Equal(10, time.ToUnixTime().Ticks);
            Assert.Equal(time, time.ToUnixTime().FromUnixTime().ToUniversalTime());

            // KiB means 1024 bytes, KB means 1000, and a bare number is taken as bytes.
            Assert.Equal(1024, FileUtils.ParseToByteLength("1KiB"));
            Assert.Equal(1500, FileUtils.ParseToByteLength("1.5KB"));
            Assert.Equal(1234, FileUtils.ParseToByteLength("1234"));
            // 1572864 is 1.5 × 1048576 and 2500000 is 2.5 × 1000000, each shown with three
            // decimals.
            Assert.Equal("1.500 MiB", FileUtils.ToBinaryUnitString(1572864));
            Assert.Equal("2.500 MB", FileUtils.ToDecimalUnitString(2500000));
        }

        private class Providers : ICustomAttributeReflectorProvider, IParameterReflectorProvider
        {
            public CustomAttributeReflector[] CustomAttributeReflectors { get; } = { new CustomAttributeReflector() };
            public ParameterReflector[] ParameterReflectors { get; } = { new ParameterReflector() };
        }

        [Fact]
        public void ReflectionTypesDescribeLocalsAndProviders()
        {
            Assert.Equal(CallOptions.Call, default(CallOptions));
            var il = new DynamicMethod("m", typeof(void), Type.EmptyTypes).GetILGenerator();
            il.DeclareLocal(typeof(int));
            var local = new IndexedLocalBuilder(il.DeclareLocal(typeof(string)), 7);
            Assert.Equal(typeof(string), local.LocalType);
            // LocalIndex is the IL slot, 1 because an int local was declared first. Index keeps
            // the 7 that was passed in.
            Assert.Equal(1, local.LocalIndex);
            Assert.Equal(7, local.Index);
            var providers = new Providers();
            Assert.Single(providers.CustomAttributeReflectors);
            Assert.Single(providers.ParameterReflectors);
        }
    }
}
