using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace Dravinex.Utilities
{
    /// <summary>
    /// Provides <see langword="static" /> methods to manage type with abstract base class<see cref="Object"/> for StringBuilder management.
    /// </summary>
    public static class StringBuilderUtils
    {
        /// <summary>
        /// Matches {name}, {name,align} and {name,align:format}. The lookahead skips "{{", and
        /// escaped braces are allowed inside the format part. The key uses \w, so a name with dots
        /// or dashes is left unmatched and copied through as written.
        /// </summary>
        static readonly Regex namedFormatRegex = new Regex(@"\{(?!\{)(?<key>[\w]+)(,(?<len>[\+\-]?\d+))?(:(?<fmt>(\{\{|\}\}|[^\{\}])*)?)?\}", RegexOptions.Compiled);

        /// <summary>
        /// 从流编辑器追加要求字符串格式。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="provider"><see cref="IFormatProvider"/> 对象，它提供区域性特定的格式设置信息.</param>
        /// <param name="format">字符串格式.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendNamedFormat(this StringBuilder builder, IFormatProvider provider, string format, IDictionary<string, object> args)
        {
            // A null format makes Regex.Replace throw ArgumentNullException.
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            string str = namedFormatRegex.Replace(format, (mt) =>
            {
                string key = mt.Groups["key"].Value;
                string len = mt.Groups["len"].Value;
                string fmt = mt.Groups["fmt"].Value;

                object val = null;

                // A placeholder whose key is missing, or every placeholder when args is null, is
                // copied through unchanged instead of throwing.
                if (args != null && args.TryGetValue(key, out val))
                {
                    StringBuilder s = new StringBuilder();

                    // Each named placeholder is rebuilt as an indexed one, for example
                    // "{price,8:N2}" becomes "{0,8:N2}", so that string.Format applies the
                    // alignment and format.
                    s.Append("{0");

                    if (!string.IsNullOrEmpty(len))
                    {
                        s.AppendFormat(CultureInfo.InvariantCulture, ",{0}", len);
                    }

                    if (!string.IsNullOrEmpty(fmt))
                    {
                        s.AppendFormat(CultureInfo.InvariantCulture, ":{0}", fmt);
                    }

                    s.Append("}");

                    // A null provider means the current culture is used, unlike the AppendLine and
                    // AppendIf overloads, which default to the invariant culture.
                    return string.Format(provider, s.ToString(), val);
                }
                else
                {
                    return mt.Value;
                }
            });

            // The builder is only appended to after the whole format has been processed, so a
            // format exception leaves it unchanged.
            builder.Append(str);

            return builder;
        }

        /// <summary>
        /// 从流编辑器追加要求字符串格式。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="format">字符串格式.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>。
        /// </returns>
        public static StringBuilder AppendNamedFormat(this StringBuilder builder, string format, IDictionary<string, object> args)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            // The named-format path passes a null provider, while the indexed overloads below pass
            // the invariant culture.
            return AppendNamedFormat(builder, null, format, args);
        }

        /// <summary>
        /// 从流编辑器追加要求字符串格式。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="provider"><see cref="IFormatProvider"/> 对象，它提供区域性特定的格式设置信息.</param>
        /// <param name="format">字符串格式.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendNamedFormat(this StringBuilder builder, IFormatProvider provider, string format, object args)
        {
            // Property names of args become the placeholder keys, for example new { Id = 5 } fills
            // "{Id}". A null args becomes a null dictionary and leaves every placeholder as
            // written.
            var kvs = args.BuildDictionary();

            return AppendNamedFormat(builder, provider, format, kvs);
        }

        /// <summary>
        /// 从流编辑器追加要求字符串格式。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="format">字符串格式.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>。
        /// </returns>
        public static StringBuilder AppendNamedFormat(this StringBuilder builder, string format, object args)
        {
            var kvs = args.BuildDictionary();

            // The cast selects the dictionary overload; without it the call would resolve back to
            // this object overload and recurse.
            return AppendNamedFormat(builder, (IFormatProvider)null, format, kvs);
        }

        /// <summary>
        /// 从流编辑器追加要求字符串格式的行终止符。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="provider"><see cref="IFormatProvider"/> 对象，它提供区域性特定的格式设置信息.</param>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">一系列需要进行格式化的对象. </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendLine(this StringBuilder builder, IFormatProvider provider, string format, params object[] args)
        {
            builder.AppendFormat(provider, format, args);
            builder.AppendLine();
            return builder;
        }

        /// <summary>
        /// 从流编辑器追加要求字符串格式的行终止符。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">一系列需要进行格式化的对象. </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendLine(this StringBuilder builder, string format, params object[] args)
        {
            // Without a provider the invariant culture is used, so numbers and dates format the
            // same on every machine.
            builder.AppendFormat(CultureInfo.InvariantCulture, format, args);
            builder.AppendLine();
            return builder;
        }

        /// <summary>
        /// 判断是否 从流编辑器追加要求字符串格式的行终止符。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="predicate">判断的<value>true</value>则执行stringbuilder追加格式</param>
        /// <param name="provider"><see cref="IFormatProvider"/> 对象，它提供区域性特定的格式设置信息.</param>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">一系列需要进行格式化的对象. </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendLineIf(this StringBuilder builder, bool predicate, IFormatProvider provider, string format, params object[] args)
        {
            // When predicate is false nothing is formatted, so an invalid format or args go
            // unchecked.
            if (predicate)
            {
                builder.AppendFormat(provider, format, args);
                builder.AppendLine();
            }
            return builder;
        }

        /// <summary>
        /// 判断是否 从流编辑器追加要求字符串格式的行终止符。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="predicate">判断的<value>true</value>则执行stringbuilder追加格式</param>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">一系列需要指定的对象. </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendLineIf(this StringBuilder builder, bool predicate, string format, params object[] args)
        {
            if (predicate)
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, format, args);
                builder.AppendLine();
            }
            return builder;
        }

        /// <summary>
        /// 判断是否 从流编辑器追加要求字符串格式。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="predicate">判断的<value>true</value>则执行stringbuilder追加格式</param>
        /// <param name="provider"><see cref="IFormatProvider"/> represent region infomation.</param>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">一系列需要指定的对象. </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendIf(this StringBuilder builder, bool predicate, IFormatProvider provider, string format, params object[] args)
        {
            if (predicate)
            {
                builder.AppendFormat(provider, format, args);
            }
            return builder;
        }

        /// <summary>
        /// 判断是否 从流编辑器追加要求字符串格式。
        /// </summary>
        /// <param name="builder"><see cref="StringBuilder"/>.</param>
        /// <param name="predicate">判断的<value>true</value>则执行stringbuilder追加格式</param>
        /// <param name="format">字符串格式.</param>
        /// <param name="args">一系列需要指定的对象. </param>
        /// <exception cref="ArgumentException">
        /// <paramref name="format"/>无效或大于或等于args的长度. 
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// builder或format为空.
        /// </exception>
        /// <returns>
        /// <see cref="StringBuilder"/>.
        /// </returns>
        public static StringBuilder AppendIf(this StringBuilder builder, bool predicate, string format, params object[] args)
        {
            if (predicate)
            {
                builder.AppendFormat(CultureInfo.InvariantCulture, format, args);
            }
            return builder;
        }
    }
}
