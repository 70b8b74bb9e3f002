using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Dravinex.Utilities
{
	/// <summary>
	/// 枚举工具类。
	/// </summary>
	public static class EnumUtils
	{
		/// <summary>
		/// 解析形如 <c>a, b, c, ...</c> 格式的字符串 <paramref name="value"/> 到对应的枚举实例。
		/// 字符串中的项可以以指定的分隔符 <paramref name="spliter"/> 连接。
		/// </summary>
		/// <param name="value">要解析的值。</param>
		/// <param name="ignoreCase">如果为 true 且 <paramref name="value"/> 是该枚举值的合法成员，则忽略大小写敏感性，否则执行区分大小写的搜索。</param>
		/// <param name="spliter">配合 <paramref name="value"/> 一起使用的分隔符，默认为 <c>','</c>。</param>
		/// <typeparam name="TEnum">指定的枚举类型。</typeparam>
		/// <returns>返回与指定定字符串对应的实例。</returns>
		public static TEnum ParseFlagEnum<TEnum>(string value, bool ignoreCase, params char[] spliter)
		{
			// Null or empty input returns default(TEnum) without parsing.
			if (string.IsNullOrEmpty(value))
				return default(TEnum);

			var enumType = typeof (TEnum);

			long t = 0;
			// Empty items are dropped, and each remaining item is trimmed and then parsed. An
			// unknown name makes Enum.Parse throw ArgumentException. The values are OR-ed as
			// 64-bit integers: with Read = 1 and Write = 2, "Read, Write" gives 3. If spliter is
			// empty, Split separates on white space.
			foreach (var item in value.Split(spliter, StringSplitOptions.RemoveEmptyEntries))
				t |= Convert.ToInt64(Enum.Parse(enumType, item.Trim(), ignoreCase), CultureInfo.InvariantCulture);

			// Enum.ToObject accepts combined bits that have no single named member.
			return (TEnum)Enum.ToObject(enumType, t);
		}

		/// <summary>
		/// 解析形如 <c>a, b, c, ...</c> 格式的字符串 <paramref name="value"/> 到对应的枚举实例。
		/// 字符串中的项使用 <c>','</c> 分隔开。
		/// </summary>
		/// <param name="value">要解析的值。</param>
		/// <param name="ignoreCase">如果为 true 且 <paramref name="value"/> 是该枚举值的合法成员，则忽略大小写敏感性，否则执行区分大小写的搜索。</param>
		/// <typeparam name="TEnum">指定的枚举类型。</typeparam>
		/// <returns>返回与指定定字符串对应的实例。</returns>
		public static TEnum ParseFlagEnum<TEnum>(string value, bool ignoreCase)
		{
			return ParseFlagEnum<TEnum>(value, ignoreCase, ',');
		}
		/// <summary>
		/// 引用一个枚举类型的 flags 参数执行旗标与操作。旗标是可以组合的二进制标志，用于标识程序需要的操作。
		/// 调用 Include 由已设置 <paramref name="value"/> 的附加标志的值进行启用时可以调用此方法。<paramref name="includeValue"/> 参数包含要添加到 <paramref name="value"/> 中的旗标。
		/// </summary>
		/// <typeparam name="TEnum">指定枚举类型。</typeparam>
		/// <param name="value">原始值。</param>
		/// <param name="includeValue">包含进来的值。</param>
		/// <returns>返回包含了 <paramref name="includeValue"/> 后的新值。</returns>
		public static TEnum Include<TEnum>(this TEnum value, TEnum includeValue) where TEnum : struct
		{
			var enumType = typeof(TEnum);
			// Both values are widened to long, OR-ed and converted back. For example, 0b0001
			// including 0b0100 gives 0b0101.
			return (TEnum)Enum.ToObject(enumType, Convert.ToInt64(value) | Convert.ToInt64(includeValue));
		}

		/// <summary>
		/// 引用一个枚举类型的 flags 参数执行旗标与操作。旗标是可以组合的二进制标志，用于标识程序需要的操作。
		/// 调用 Exclude 由已设置 <paramref name="value"/> 的附加标志的值进行删除时可以调用此方法。<paramref name="excludeValue"/> 参数包含要从 <paramref name="value"/> 中删除的旗标。
		/// </summary>
		/// <typeparam name="TEnum">指定枚举类型。</typeparam>
		/// <param name="value">原始值。</param>
		/// <param name="excludeValue">要排除的值。</param>
		/// <returns>返回排除了 <paramref name="excludeValue"/> 后的新值。</returns>
		public static TEnum Exclude<TEnum>(this TEnum value, TEnum excludeValue) where TEnum : struct
		{
			var enumType = typeof(TEnum);
			// The OR followed by AND-NOT clears every bit of excludeValue. For example, 0b0111
			// excluding 0b0010 gives 0b0101, and bits not set in value stay cleared.
			return (TEnum)Enum.ToObject(enumType, (Convert.ToInt64(value) | Convert.ToInt64(excludeValue)) & ~Convert.ToInt64(excludeValue));
		}

		/// <summary>
		/// 获取指定枚举值的字段特性。注意：无法搜索到的返回 null。
		/// </summary>
		/// <param name="value">指定的枚举值。</param>
		/// <typeparam name="TEnum">指定的枚举类型。</typeparam>
		/// <typeparam name="TAttribute">要搜索的特性类型。</typeparam>
		/// <exception cref="NotSupportedException">当 <typeparamref name="TEnum"/> 不是一个枚举类型时引发的异常。</exception>
		/// <returns>返回找到的第一个特性。查找不到为 null。</returns>
		public static TAttribute GetEnumFieldAttribute<TEnum, TAttribute>(TEnum value)
			where TEnum : struct
			where TAttribute : Attribute
		{
			var enumType = typeof(TEnum);
			var enumTypeInfo = enumType.GetTypeInfo();
			if (!enumTypeInfo.IsEnum)
				throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "{0} 不是一个枚举类型", typeof(TEnum).FullName));

			// value must equal a declared member. Enum.GetName returns null for combined or
			// undeclared values, and GetField then fails.
			var name = Enum.GetName(enumType, value);
			return enumTypeInfo.GetField(name).GetCustomAttribute<TAttribute>(false);
		}
		/// <summary>
		/// 获取指定枚举类型的字段特性。
		/// </summary>
		/// <typeparam name="TEnum">指定的枚举类型。</typeparam>
		/// <typeparam name="TAttribute">要搜索的特性类型。</typeparam>
		/// <exception cref="NotSupportedException">当 <typeparamref name="TEnum"/> 不是一个枚举类型是引发的异常。</exception>
		/// <returns>返回找到的第一个特性。查找不到特性。</returns>
		public static IDictionary<TEnum, TAttribute> GetEnumFieldAttributes<TEnum, TAttribute>()
			where TEnum : struct
			where TAttribute : Attribute
		{
			var dict = new Dictionary<TEnum, TAttribute>();
			var enumType = typeof(TEnum);
			var enumTypeInfo = enumType.GetTypeInfo();
			if (!enumTypeInfo.IsEnum)
				throw new NotSupportedException(string.Format(CultureInfo.CurrentCulture, "{0} 不是一个枚举类型", typeof(TEnum).FullName));

			// The public static fields of an enum are exactly its members, so the instance field
			// holding the value is not included.
			var staticFieldInfos = enumTypeInfo.GetFields(BindingFlags.Static | BindingFlags.Public);
			foreach (var info in staticFieldInfos)
			{
				var value = (TEnum)info.GetValue(null);
				var attribute = info.GetCustomAttribute<TAttribute>(false);
				// Members without the attribute map to null. Two members sharing one value make
				// Add throw ArgumentException.
				dict.Add(value, attribute);
			}

			return dict;
		}
	}
}
