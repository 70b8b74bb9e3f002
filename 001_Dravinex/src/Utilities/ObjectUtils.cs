using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Dravinex.Utilities
{
    /// <summary>
    /// Provides <see langword="static" /> methods to manage type with abstract base class <see cref="Object"/>.
    /// </summary>
    public static class ObjectUtils
    {
        /// <summary>
        /// Clamps value into the closed range [min, max]; for example 15.EnsureRange(0, 10) gives
        /// 10 and -3.EnsureRange(0, 10) gives 0. The bounds are compared through the non-generic
        /// IComparable, so min, max and value must be of comparable runtime types.
        /// </summary>
        public static T EnsureRange<T>(this T value, T min, T max)
            where T : IComparable
        {
            // Equal bounds are allowed and pin every value to that single bound; only min greater
            // than max is rejected.
            if (min.CompareTo(max) > 0)
            {
                throw new ArgumentOutOfRangeException(nameof(min), "min参数必须小于max参数");
            }

            if (value.CompareTo(min) < 0)
            {
                return min;
            }

            if (value.CompareTo(max) > 0)
            {
                return max;
            }

            return value;
        }

        /// <summary>
        /// 将对象转换为字典。
        /// </summary>
        /// <remarks>
        /// 创建字典 <see cref="Dictionary&lt;,&gt;" />,
        /// 循环引用反射对象的 <see cref="PropertyInfo"/>，
        /// 获取对象属性值并添加到 <see cref="Dictionary&lt;,&gt;" /> 中。若添加对象重复则抛出异常。
        /// </remarks>
        /// <param name="value">对象。</param>
        /// <returns>
        /// 返回表示 <paramref name="value" /> 的 <see cref="Dictionary&lt;,&gt;" />。
        /// 若 <paramref name="value" /> 为 <see langword="null" /> 则返回 <see langword="null" />。
        /// </returns>
        /// <exception cref="ArgumentException">
        /// 已添加含有相同键的属性。
        /// </exception>
        public static Dictionary<string, object> BuildDictionary(this object value)
        {
            if (value == null)
            {
                return null;
            }

            var source = new Dictionary<string, object>();
            // GetRuntimeProperties includes inherited and non-public properties, so the dictionary
            // holds more than the public surface of the type.
            PropertyInfo[] properties = value.GetType().GetRuntimeProperties().ToArray();

            foreach (PropertyInfo propertyInfo in properties)
            {
                // An indexer property would need index arguments here, so it is skipped; a getter
                // that throws makes the whole conversion throw.
                if (propertyInfo.GetIndexParameters().Length > 0)
                {
                    continue;
                }

                var propertyValue = propertyInfo.GetValue(value);
                // Add throws on a repeated name, which can happen when a derived type hides a base
                // property with new.
                source.Add(propertyInfo.Name, propertyValue);
            }

            return source;
        }

        /// <summary>
        /// 使用固定区域性信息和类型转换方法将所指定类型的表达式转换为 value。若转换失败，则返回指定默认值。
        /// </summary>
        /// <param name="value">表达式。</param>
        /// <param name="defaultValue">表达式，它是若转换失败返回的类型默认值。</param>
        /// <param name="provider">一实现；它提供区域性特定的转换格式设置信息。</param>
        /// <typeparam name="T">一个对象，该对象实现 <c>IFormattable</c> 接口。</typeparam>
        /// <returns><typeparamref name="T" />。</returns>
        public static T ConvertTo<T>(this object value, T defaultValue, IFormatProvider provider)
            where T : IConvertible
        {
            try
            {
                // Any failure, including a null value converted to a value type or a format error,
                // falls back to defaultValue, because the catch swallows every exception.
                return (T)Convert.ChangeType(value, typeof(T), provider);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 使用固定区域性和类型转换方法将指定类型的表达式转换为 value。若转换失败，则返回指定默认值。
        /// </summary>
        /// <param name="value">表达式。</param>
        /// <param name="defaultValue">表达式，它是若转换失败返回的类型默认值。</param>
        /// <typeparam name="T">一个对象，该对象实现 <c>IFormattable</c> 接口。</typeparam>
        /// <returns><typeparamref name="T" />。</returns>
        public static T ConvertTo<T>(this object value, T defaultValue)
            where T : IConvertible
        {
            return value.ConvertTo(defaultValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 使用固定区域性和类型转换方法将指定类型的表达式转换为 value。
        /// </summary>
        /// <param name="value">表达式。</param>
        /// <typeparam name="T">一个对象，该对象实现 <c>IFormattable</c> 接口。</typeparam>
        /// <returns><typeparamref name="T" />。</returns>
        public static T ConvertTo<T>(this object value)
            where T : IConvertible
        {
            // default(T) is returned on failure, so a failed conversion to int cannot be told
            // apart from a real 0.
            return value.ConvertTo(default(T), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 使用指定区域性和类型转换方法将所指定类型的表达式转换为类型T的对象。若转换失败，则返回指定默认值。
        /// </summary>
        /// <param name="value">表达式。</param>
        /// <param name="defaultValue">表达式，它是若转换失败返回的类型默认值。</param>
        /// <param name="provider">一实现；它提供区域性特定的转换格式设置信息。</param>
        /// <typeparam name="T">一个结构类型，它实现 <c>IFormattable</c> 接口。</typeparam>
        /// <returns>类型T的对象。</returns>
        public static T? ConvertTo<T>(this object value, T? defaultValue, IFormatProvider provider = null)
            where T : struct, IConvertible
        {
            // Null yields null rather than defaultValue, so a caller's non-null default is ignored
            // for null input.
            if (value == null)
            {
                return null;
            }

            try
            {
                return (T)Convert.ChangeType(value, typeof(T), provider);
            }
            catch
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 使用指定
        /// 格式和修剪格式为来自指定类型的表达式. 如果转换失败则返回指定的默认值.
        /// </summary>
        /// <param name="value">表达式.</param>
        /// <param name="defaultValue">如果format值无效表达式返回默认值.</param>
        /// <param name="format">标准格式字符或自定义格式模式匹配类型. 
        /// 无默认格式则传递null.
        /// 更多详细信息请参阅在Msdn中的备注.</param>
        /// <returns><see cref="Guid" />.</returns>
        public static Guid ConvertTo(this object value, Guid defaultValue, string format = null)
        {
            // The nullable overload returns null for a null value, so the coalesce supplies
            // defaultValue in that case too.
            return value.ConvertTo((Guid?)defaultValue, format) ?? defaultValue;
        }

        /// <summary>
        /// 使用指定
        /// 格式和修剪格式为来自指定类型的表达式. 如果转换失败则返回指定的默认值.
        /// </summary>
        /// <param name="value">表达式.</param>
        /// <param name="defaultValue">如果format值无效表达式返回默认值. 允许为null.</param>
        /// <param name="format">标准格式字符或自定义格式模式匹配类型. 
        /// 无默认格式则传递null.
        /// 更多详细信息请参阅在Msdn中的备注.</param>
        /// <returns><see cref="Guid" />.</returns>
        public static Guid? ConvertTo(this object value, Guid? defaultValue, string format = null)
        {
            if (value == null)
            {
                return null;
            }

            // DBNull is treated as a failed conversion, unlike null, which returns null.
            if (value == DBNull.Value)
            {
                return defaultValue;
            }

            if (value is Guid)
            {
                return (Guid)value;
            }

            var bytes = value as byte[];

            if (bytes != null)
            {
                // Only a 16-byte array can form a Guid; any other length counts as a failed
                // conversion instead of throwing.
                if (bytes.Length != 16)
                {
                    return defaultValue;
                }

                return new Guid(bytes);
            }

            var text = value as string;

            // Any value that is neither Guid, byte[] nor string ends up here as null text and
            // returns defaultValue.
            if (string.IsNullOrEmpty(text))
            {
                return defaultValue;
            }

            Guid guid;

            if (string.IsNullOrEmpty(format))
            {
                if (!Guid.TryParse(text, out guid))
                {
                    return defaultValue;
                }
                return guid;
            }

            // TryParseExact takes a format specifier such as "N" or "D"; an unrecognized specifier
            // makes the parse fail, and defaultValue is returned.
            if (!Guid.TryParseExact(text, format, out guid))
            {
                return defaultValue;
            }

            return guid;
        }

        /// <summary>
        /// 使用缺省格式处理修剪格式为来自指定类型的表达式. 如果转换失败则返回指定的默认值.
        /// </summary>
        /// <param name="value">表达式.</param>
        /// <param name="defaultValue">如果format值无效表达式返回默认值.</param>
        /// <returns><see cref="Guid" />.</returns>
        public static Guid? ConvertTo(this object value, Guid? defaultValue)
        {
            // The string cast picks the format overload and avoids calling this same method again.
            return ConvertTo(value, defaultValue, (string)null);
        }

        /// <summary>
        /// 获取此对象的表达式名称.
        /// </summary>
        /// <param name="value"><typeparamref name="T" /> 实例.</param>
        /// <param name="expression">表达式.</param>
        /// <typeparam name="T">类名的类型.</typeparam>
        /// <typeparam name="TProperty">属性的类型.</typeparam>
        /// <returns>属性名称.</returns>
        public static string GetMemberName<T, TProperty>(this T value, System.Linq.Expressions.Expression<Func<T, TProperty>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentNullException(nameof(expression));
            }

            return ExpressionUtils.GetMember(expression).Name;
        }
    }
}
