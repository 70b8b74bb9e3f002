using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Dravinex.Utilities
{
    /// <summary>
    /// 提供 <see langword="static" /> 方法来处理具有抽象基类 <see cref="String"/> 和 <see cref="StringBuilder"/> 类型的操作。
    /// </summary>
    public static class StringUtils
    {
        /// <summary>
        /// \s also matches tabs, newlines and other Unicode whitespace, not only the space
        /// character.
        /// </summary>
        private static Regex trimSpaceRegex = new Regex(@"\s", RegexOptions.Compiled);
        /// <summary>
        ///     如果value等于testStrings中的任意一个字符串,则返回true.
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="comparison">如果SystemStringComparison 指定这个方法执行应区分大小写。
        /// 否则，不区分大小写的方法执行。</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EqualAny(this string value, StringComparison comparison, IEnumerable<string> testStrings)
        {
            // A null value is allowed and matches only a null entry in testStrings.
            if (testStrings == null)
            {
                throw new ArgumentNullException("testStrings");
            }

            foreach (string item in testStrings)
            {
                // The first match ends the loop; an empty testStrings gives false.
                if (string.Equals(value, item, comparison))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 如果value等于testStrings中的任意一个字符串,则返回true.
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="comparison">如果SystemStringComparison 指定这个方法执行应区分大小写。
        /// 否则，不区分大小写的方法执行。</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EqualAny(this string value, StringComparison comparison, params string[] testStrings)
        {
            return value.EqualAny(comparison, (IEnumerable<string>)testStrings);
        }

        /// <summary>
        /// 如果value等于testStrings中的任意一个字符串,则返回true. 不区分大小写的方法执行
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="testStrings">一系列比较的字符串</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EqualAnyIgnoreCase(this string value, IEnumerable<string> testStrings)
        {
            return value.EqualAny(StringComparison.OrdinalIgnoreCase, testStrings);
        }

        /// <summary>
        /// 如果value等于testStrings中的任意一个字符串,则返回true. 不区分大小写的方法执行
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EqualAnyIgnoreCase(this string value, params string[] testStrings)
        {
            return value.EqualAny(StringComparison.OrdinalIgnoreCase, testStrings);
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串开始,则返回true
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="comparison">如果SystemStringComparison 指定这个方法执行应区分大小写。
        /// 否则，不区分大小写的方法执行。</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool StartsWithAny(this string value, StringComparison comparison, IEnumerable<string> testStrings)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (testStrings == null)
            {
                throw new ArgumentNullException("testStrings");
            }

            foreach (var item in testStrings)
            {
                // A null entry in testStrings throws ArgumentNullException from StartsWith, and an
                // empty entry always matches.
                if (value.StartsWith(item, comparison))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串开始,则返回true
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="comparison">如果StringComparison指定这个方法执行应区分大小写。
        /// 否则，不区分大小写的方法执行。</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool StartsWithAny(this string value, StringComparison comparison, params string[] testStrings)
        {
            return value.StartsWithAny(comparison, (IEnumerable<string>)testStrings);
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串开始,则返回true, 不区分大小写的方法执行
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool StartsWithAnyIgnoreCase(this string value, IEnumerable<string> testStrings)
        {
            return value.StartsWithAny(StringComparison.OrdinalIgnoreCase, testStrings);
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串开始,则返回true, 不区分大小写的方法执行
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool StartsWithAnyIgnoreCase(this string value, params string[] testStrings)
        {
            return value.StartsWithAny(StringComparison.OrdinalIgnoreCase, testStrings);
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串末尾,则返回true
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="comparison">如果SystemStringComparison 指定这个方法执行应区分大小写。
        /// 否则，不区分大小写的方法执行。</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EndsWithAny(this string value, StringComparison comparison, IEnumerable<string> testStrings)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            if (testStrings == null)
            {
                throw new ArgumentNullException("testStrings");
            }

            foreach (var item in testStrings)
            {
                // A null entry throws and an empty entry always matches, as with StartsWithAny.
                if (value.EndsWith(item, comparison))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串末尾,则返回true
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="comparison">如果SystemStringComparison 指定这个方法执行应区分大小写。
        /// 否则，不区分大小写的方法执行。</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EndsWithAny(this string value, StringComparison comparison, params string[] testStrings)
        {
            return value.EndsWithAny(comparison, (IEnumerable<string>)testStrings);
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串末尾,则返回true, 不区分大小写方法执行.
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="testStrings">一系列比较的字符串</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EndsWithAnyIgnoreCase(this string value, IEnumerable<string> testStrings)
        {
            return value.EndsWithAny(StringComparison.OrdinalIgnoreCase, testStrings);
        }

        /// <summary>
        /// 如果value从testStrings中的任意字符串末尾,则返回true, 不区分大小写方法执行
        /// </summary>
        /// <param name="value">匹配值.</param>
        /// <param name="testStrings">一系列比较的字符串.</param>
        /// <returns>
        /// <see langword="true"/>当参数存在.
        /// <see langword="false"/>当参数不存在
        /// </returns>
        public static bool EndsWithAnyIgnoreCase(this string value, params string[] testStrings)
        {
            return value.EndsWithAny(StringComparison.OrdinalIgnoreCase, testStrings);
        }

        /// <summary>
        /// 使用format参数的法则和自定义以及or较长的除了format字符串返回。
        /// 未格式化指定字符串中的的表达式的值将转换为相应的字符串表示或通过调用自定义的实现格式化。 
        /// </summary>
        /// <param name="format">字符串格式.</param>
        /// <param name="provider">System.IFormatProvider，它提供了区域性特定的格式信息。</param>
        /// <param name="args">字符串和字典政策
        /// 应使用System.Collections.Generic.keyvaluepair <string，Object>集合。</param>
        /// <exception cref="ArgumentNullException">
        /// format或args为空
        ///  </exception>
        /// <returns>
        /// 如果'format'等于null，它返回字符串值改变null. 
        /// </returns>
        public static string FormatNamedWith(this string format, IFormatProvider provider, IDictionary<string, object> args)
        {
            var builder = new StringBuilder();
            // The named format goes through AppendNamedFormat, so unknown placeholders are kept as
            // written.
            builder.AppendNamedFormat(provider, format, args);
            return builder.ToString();
        }

        /// <summary>
        /// 使用format参数的法则和and
        /// 未格式化指定字符串中的的表达式的值将转换为相应的字符串表示或通过调用自定义的实现格式化.
        /// Any  可以使用 <paramref name="provider" /> 或 <see langword="null" /> 如果它是该方法的调用格式相应的字符串.
        /// </summary>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">字符串和对象策略
        /// 应使用System.Collections.Generic.keyvaluepair <string，Object>集合</param>
        /// <exception cref="ArgumentNullException">
        /// format或args为空.
        /// </exception>
        /// <returns>
        /// 如果'format'等于null，它返回字符串值改变null. 
        /// </returns>
        public static string FormatNamedWith(this string format, IDictionary<string, object> args)
        {
            return format.FormatNamedWith(null, args);
        }

        /// <summary>
        /// 使用format参数的法则，如果它是该方法的调用格式相应的字符串
        /// </summary>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">字符串和对象策略</param>
        /// <exception cref="ArgumentNullException">
        /// format或args为空.
        /// </exception>
        /// <returns>
        /// 如果'format'等于null，它返回字符串值改变null. 
        /// </returns>
        public static string FormatNamedWith(this string format, object args)
        {
            // Properties of args, including non-public ones, become the keys; duplicate names make
            // this throw.
            return format.FormatNamedWith(args.BuildDictionary());
        }

        /// <summary>
        /// 将实例内部多个指定的 <see cref="String" /> 对象以指定索引位置插入. (代码复制改变string实例本身）
        /// </summary>
        /// <param name="value"><see cref="String"/> 实例.</param>
        /// <param name="startIndex">插入起始索引.</param>
        /// <param name="str">插入的 <see cref="String" />.</param>
        /// <param name="count">插入的次数.</param>
        /// <exception cref="ArgumentNullException">
        /// 值为空
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// StartIndex小于零或大于StartIndex参数值之后包含的实例的长度.
        /// </exception>
        /// <returns>
        /// 新的 <see cref="String"/> 在相同实例内容中 <value> value </value> 但是实例指定位置开始,
        /// 多个 <paramref name="str" />被插入。
        /// </returns>
        public static string Insert(this string value, int startIndex, string str, int count)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // A negative count also returns the value unchanged, because the loop below never
            // runs.
            if (count == 0)
            {
                return value;
            }

            StringBuilder builder = new StringBuilder();
            // Substring throws ArgumentOutOfRangeException when startIndex is outside 0 to
            // value.Length.
            builder.Append(value.Substring(0, startIndex));

            for (int i = 0; i < count; i++)
            {
                builder.Append(str);
            }

            builder.Append(value.Substring(startIndex));

            return builder.ToString();
        }

        /// <summary>
        /// value实例是否代码7位文本
        /// </summary>
        /// <param name="text"><see cref="String"/>.</param>
        /// <exception cref="ArgumentNullException">
        /// text为空
        /// </exception>
        /// <returns>
        /// <see langword="true"/> 如果text是7位文本则判断.
        /// <see langword="false"/> 如果text不是7位文本则判断
        /// </returns>
        public static bool Is7Bit(this string text)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            for (int i = 0; i < text.Length; i++)
            {
                // Chars from 0 to 127 pass. Every UTF-16 unit is checked, so any non-ASCII char,
                // including surrogates, fails.
                if (text[i] > 127)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// 返回字符串从实例的起始长度 <paramref name="num" />.
        /// </summary>
        /// <param name="value"><see cref="String"/> 实例的起始长度.</param>
        /// <param name="num">从最左侧开始的字符数 <see cref="String" />。
        /// 如果数字较大，返回值则为实例 <see cref="String" />。</param>
        /// <exception cref="ArgumentNullException">
        /// 值为空
        /// </exception>
        /// <returns>一个包含字符数组的指定字符数组从实例的起始长度 <see cref="String" />。
        /// 返回值则是实例 <see cref="String" />，
        /// 如果 <paramref name="num" /> 大于实例起始长度 <see langword="null" />、 空字符串("")，
        /// 如果num参数等于或小于零。</returns>
        public static string Left(this string value, int num)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // num is clamped into the range 0 to Length, for example "abc".Left(5) gives "abc" and
            // "abc".Left(-1) gives "".
            return value.Substring(0, Math.Min(num > 0 ? num : 0, value.Length));
        }

        /// <summary>
        /// 返回一个字符串，从实例的右侧开始 <paramref name="num" /> 字符.
        /// </summary>
        /// <param name="value"><see cref="String"/> 实例的起始长度.</param>
        /// <param name="num">从最左侧开始的字符数 <see cref="String" />。
        /// 如果数字较大，返回值则为实例 <see cref="String" />。</param>
        /// <exception cref="ArgumentNullException">
        /// 值为空
        /// </exception>
        /// <returns>一个字符串，从右侧开始的字符数 <paramref name="num" /> 的实例 <see cref="String" />.</returns>
        public static string Right(this string value, int num)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            num = num > 0 ? num : 0;

            // For "hello".Right(2) this takes Substring(3), which is "lo"; a num of Length or more
            // returns the whole string.
            if (num < value.Length)
            {
                return value.Substring(value.Length - num);
            }
            else
            {
                return value;
            }
        }

        /// <summary>
        /// 检索当前实例，从指定的字符位置开始的子字符串。 位置和计数都基于零的位置。
        /// </summary>
        /// <param name="value"><see cref="String"/> 实例.</param>
        /// <param name="startIndex">起始索引.</param>
        /// <param name="endIndex">结束索引.</param>
        /// <returns>当前实例的子字符串，从指定的 <paramref name="startIndex" />,至
        /// <paramref name="endIndex" />。
        /// </returns>
        public static string SubstringOf(this string value, int startIndex, int endIndex)
        {
            if (value == null)
            {
                return null;
            }

            // endIndex is inclusive and capped to the last index, so "hello".SubstringOf(1, 99)
            // gives "ello". A negative start, or an end below start - 1, throws from Substring.
            endIndex = endIndex >= value.Length ? value.Length - 1 : endIndex;

            return value.Substring(startIndex, endIndex - startIndex + 1);
        }

        /// <summary>
        /// 从 <see cref="string" /> 开始的索引位置移除所有具有指定第一个 <paramref name="trimStart" />的字符。
        /// </summary>
        /// <param name="text"><see cref="String"/> 开始的字符串值.</param>
        /// <param name="trimStart">从 <see cref="String" /> 开始所要移除的字符。</param>
        /// <param name="comparison">如果SystemStringComparison
        /// 指定这个方法执行应区分大小写。
        /// 否则，不区分大小写的方法执行。</param>
        /// <exception cref="ArgumentNullException">
        /// 文本为空.
        /// </exception>
        /// <returns>当前字符串的一个新副本，且其中所有具有指定第一个字符串的实例均已移除。</returns>
        public static string TrimStartsString(this string text, string trimStart, StringComparison comparison)
        {
            if (text == null)
            {
                throw new ArgumentNullException(nameof(text));
            }

            // Only one leading occurrence is removed, for example "aab".TrimStartsString("a")
            // gives "ab".
            if (string.IsNullOrEmpty(trimStart) || !text.StartsWith(trimStart, comparison))
            {
                return text;
            }

            return text.Substring(trimStart.Length);
        }

        /// <summary>
        /// 从开始 <paramref name="string" /> 的索引位置移除所有具有指定第一次 <paramref name="trimStart" />的字符。
        /// 不区分大小写的方法执行.
        /// </summary>
        /// <param name="text"><see cref="String"/> trim起始值.</param>
        /// <param name="trimStart">从 <see cref="String" /> 开始所要移除的字符。</param>
        /// <exception cref="ArgumentNullException">
        /// 文本为空.
        /// </exception>
        /// <returns>当前字符串的一个新副本，且其中所有具有指定第一个字符串的实例均已移除。</returns>
        public static string TrimStartsString(this string text, string trimStart)
        {
            // The default comparison ignores case, using ordinal rules.
            return text.TrimStartsString(trimStart, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 移除文本中所有空白字符
        /// </summary>
        /// <param name="text"><see cref="String"/>需要移除空白字符的字符串.</param>
        /// <returns>移除所有空白字符后的字符串.</returns>
        public static string TrimAllSpace(this string text)
        {
            // A null text makes Regex.Replace throw.
            return trimSpaceRegex.Replace(text, mt => string.Empty);
        }


        /// <summary>
        /// 转换字符串为Unicode格式
        /// </summary>
        /// <param name="str">待转换的字符串</param>
        /// <param name="prefix">前缀</param>
        /// <returns>转换后的字符串</returns>
        public static string ToUnicode(string str, string prefix = @"\u")
        {
            StringBuilder unicode = new StringBuilder();
            byte[] bytes = Encoding.Unicode.GetBytes(str);

            for (int i = 0; i < bytes.Length; i += 2)
            {
                unicode.AppendFormat(CultureInfo.InvariantCulture, "{0}{1}{2}", prefix, bytes[i + 1].ToString("x2"), bytes[i].ToString("x2"));
            }

            return unicode.ToString();
        }

        /// <summary>
        /// 将Unicode格式转换为字符串
        /// </summary>
        /// <param name="unicodedString">待转换的Unicode字符串</param>
        /// <param name="prefix">前缀</param>
        /// <returns>转换后的字符串</returns>
        public static string FromUnicode(string unicodedString, string prefix = @"\u")
        {
            // Each match takes two 2-char hex groups as the high and low byte. Text that does not
            // match is dropped rather than copied.
            MatchCollection mc = Regex.Matches(unicodedString, Regex.Escape(prefix) + @"(\w{2})(\w{2})");

            StringBuilder s = new StringBuilder();

            foreach (Match m in mc)
            {
                // The bytes are reordered into little-endian order for Encoding.Unicode. \w also
                // accepts non-hex letters, and these make Byte.Parse throw.
                Byte[] b = new Byte[]
                {
                    Byte.Parse(m.Groups[2].Value, System.Globalization.NumberStyles.HexNumber),
                    Byte.Parse(m.Groups[1].Value, System.Globalization.NumberStyles.HexNumber)
                };

                s.Append(Encoding.Unicode.GetString(b));
            }

            return s.ToString();
        }

    }
}
