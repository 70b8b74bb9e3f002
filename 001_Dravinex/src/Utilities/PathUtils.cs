/*
 * Builds, joins and compares file system paths as plain strings. Combine joins the pieces from
 * left to right in one StringBuilder, starting over at each rooted piece, and then rewrites the
 * separators for the requested DirectorySeparatorFormat. GetRelativePath shares that choice of
 * format, and the overloads without a format default to Unix. GetRelativePath works through file
 * URIs and MakeRelativeUri, while GetAbsolutePath and IsBaseDirectory use Path.GetFullPath to
 * resolve "." and ".." segments.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Dravinex.Utilities
{
    /// <summary>
    /// Provides <see langword="static" /> methods to manage type with abstract base class<see cref="Object"/> for path management.
    /// </summary>
    public static class PathUtils
    {
        /// <summary>
        /// Lists the characters that already end a piece, so Combine adds no second separator after
        /// a piece ending in "/", "\" or the volume colon.
        /// </summary>
        private static readonly char[] PathSeparators = {Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar, Path.VolumeSeparatorChar};

        /// <summary>
        /// 确保文件夹存在如果文件夹不存在则创建.
        /// </summary>
        /// <param name="path">文件夹名称.</param>
        /// <returns>文件夹已经存在的路径.</returns>
        public static DirectoryInfo EnsureDirectory(string path)
        {
            // If the folder already exists, it is only wrapped; otherwise CreateDirectory also
            // creates any missing parent folders.
            if (Directory.Exists(path))
            {
                return new DirectoryInfo(path);
            }

            return Directory.CreateDirectory(path);
        }

        /// <summary>
        /// 使用文件夹分离器分离路径和路径数组.
        /// </summary>
        /// <param name="separatorFormat">文件夹分离器的格式.</param>
        /// <param name="paths">路径数组.</param>
        /// <returns>结果路径的指定格式.</returns>
        public static string Combine(DirectorySeparatorFormat separatorFormat, params string[] paths)
        {
            if (paths == null)
            {
                throw new ArgumentNullException("paths");
            }

            StringBuilder sb = new StringBuilder();
            string volumeSeparator = null;
            foreach (string path in paths)
            {
                if (Path.IsPathRooted(path))
                {
                    // A rooted piece throws away everything built so far. Its volume prefix, such
                    // as "C:", is kept apart and put back in front at the end. A later rooted
                    // piece with no volume leaves the earlier prefix in place.
                    sb.Clear();
                    var volumeSeparatorIndex = path.IndexOf(Path.VolumeSeparatorChar);

                    if (volumeSeparatorIndex >= 0)
                    {
                        volumeSeparator = path.Substring(0, volumeSeparatorIndex + 1);
                        sb.Append(path.Substring(volumeSeparatorIndex + 1));
                    }
                    else
                    {
                        sb.Append(path);
                    }
                }
                else
                {
                    // A separator goes between the pieces only; a first relative piece gets none in
                    // front of it.
                    if (sb.Length > 0 && Array.IndexOf(PathSeparators, sb[sb.Length - 1]) == -1)
                    {
                        sb.Append(Path.DirectorySeparatorChar);
                    }

                    sb.Append(path);
                }
            }

            string result;

            // The volume prefix goes back in front of the text built last, so the prefix of an
            // earlier rooted piece can join the path of a later one.
            if (!string.IsNullOrEmpty(volumeSeparator))
            {
                result = string.Format(CultureInfo.InvariantCulture, "{0}{1}", volumeSeparator, sb);
            }
            else
            {
                result = sb.ToString();
            }

            // Auto follows the first separator found in the first piece. For example, Auto with
            // @"a\b" and "c/d" builds "a\b" plus a separator plus "c/d", and then turns every "/"
            // into "\", giving @"a\b\c\d". If the first piece has no separator, or its first one
            // is "/", nothing is replaced. Auto with no pieces falls to the Unix branch.
            if (separatorFormat == DirectorySeparatorFormat.Auto && paths.Length > 0)
            {
                var index = paths[0].IndexOfAny(new[] {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});

                if (index >= 0 && paths[0][index] == '\\')
                {
                    result = result.Replace('/', '\\');
                }
            }
            else if (separatorFormat == DirectorySeparatorFormat.Windows)
            {
                result = result.Replace('/', '\\');
            }
            else
            {
                result = result.Replace('\\', '/');
            }

            return result;
        }

        /// <summary>
        /// 使用文件夹分离器分离路径和路径数组.
        /// </summary>
        /// <param name="paths">路径数组.</param>
        /// <returns>结果路径的指定格式.</returns>
        public static string Combine(params string[] paths)
        {
            // The Unix default turns every backslash into "/", including any backslash inside a
            // piece.
            return Combine(DirectorySeparatorFormat.Unix, paths);
        }

        /// <summary>
        /// 获取绝对路径.
        /// </summary>
        /// <param name="baseDirectoryPath">文件夹路径.</param>
        /// <param name="relativePath">相对路径.</param>
        /// <returns>绝对路径.</returns>
        public static string GetAbsolutePath(string baseDirectoryPath, string relativePath)
        {
            // When relativePath is rooted, Path.Combine drops the base. GetFullPath then resolves
            // ".." segments, so "/a/b" with "../c" gives "/a/c".
            return Path.GetFullPath(Path.Combine(baseDirectoryPath, relativePath));
        }

        /// <summary>
        /// 获取该路径相对于指定的目录路径的相对路径。
        /// </summary>
        /// <param name="baseDirectoryPath">文件夹路径。</param>
        /// <param name="absolutePath">绝对路径，该路径指向一个文件或目录。</param>
        /// <param name="separatorFormat">文件夹分离器的格式。</param>
        /// <returns>相对路径。</returns>
        public static string GetRelativePath(string baseDirectoryPath, string absolutePath, DirectorySeparatorFormat separatorFormat)
        {
            if (baseDirectoryPath == null)
            {
                throw new ArgumentNullException("baseDirectoryPath");
            }

            // MakeRelativeUri treats a last segment without a trailing slash as a file name, not a
            // folder, so the base must end with a separator for its last folder to count.
            if (!baseDirectoryPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase) && !baseDirectoryPath.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "文件夹目录必须以 {0} 或 {1} 结尾", Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), "baseDirectoryPath");
            }

            Uri baseUri = new Uri(string.Format(CultureInfo.InvariantCulture, "file://{0}", baseDirectoryPath));
            Uri fromUri = new Uri(string.Format(CultureInfo.InvariantCulture, "file://{0}", absolutePath));

            // For example, base "/x/y/" and path "/x/z/f" give "../z/f".
            string relativeUri = baseUri.MakeRelativeUri(fromUri).ToString();

            if (separatorFormat == DirectorySeparatorFormat.Auto)
            {
                // The trailing-separator check above makes sure a separator is found, so index is
                // never negative here.
                var index = baseDirectoryPath.IndexOfAny(new[] {Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar});

                if (baseDirectoryPath[index] == '\\')
                {
                    relativeUri = relativeUri.Replace('/', '\\');
                }
            }
            else if (separatorFormat == DirectorySeparatorFormat.Windows)
            {
                relativeUri = relativeUri.Replace('/', '\\');
            }

            // The URI form escapes characters such as spaces as %20; unescaping gives back the
            // plain path text.
            return Uri.UnescapeDataString(relativeUri);
        }

        /// <summary>
        /// 获取该路径相对于指定的目录路径的相对路径。
        /// </summary>
        /// <param name="baseDirectoryPath">文件夹路径。</param>
        /// <param name="absolutePath">绝对路径，该路径指向一个文件或目录。</param>
        /// <returns>相对路径。</returns>
        public static string GetRelativePath(string baseDirectoryPath, string absolutePath)
        {
            return GetRelativePath(baseDirectoryPath, absolutePath, DirectorySeparatorFormat.Unix);
        }

        /// <summary>
        /// 确定文件夹是否是文件夹中的一个.
        /// </summary>
        /// <param name="baseDirectory">原始文件夹.</param>
        /// <param name="testDirectory">测试的文件夹.</param>
        /// <returns><value>true</value> 如果是则返回 <value>true</value>, 否则返回 <value>false</value>.</returns>
        public static bool IsBaseDirectory(string baseDirectory, string testDirectory)
        {
            try
            {
                // Both paths are made full, uppercased and given one separator style, so that
                // differences in case, relative segments or separator style alone do not decide
                // the result.
                baseDirectory = Path.GetFullPath(baseDirectory).ToUpperInvariant();
                testDirectory = Path.GetFullPath(testDirectory).ToUpperInvariant();

                baseDirectory = baseDirectory.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
                testDirectory = testDirectory.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);

                // The trailing separator keeps a sibling with a longer name from matching: base
                // "C:\A\" does not prefix "C:\AB\". Equal folders return true.
                if (baseDirectory[baseDirectory.Length - 1] != Path.DirectorySeparatorChar)
                {
                    baseDirectory = baseDirectory + Path.DirectorySeparatorChar;
                }

                if (testDirectory[testDirectory.Length - 1] != Path.DirectorySeparatorChar)
                {
                    testDirectory = testDirectory + Path.DirectorySeparatorChar;
                }

                return testDirectory.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Any failure while resolving either path, such as a null or invalid path, gives
                // false instead of an exception.
                return false;
            }
        }
    }
}
