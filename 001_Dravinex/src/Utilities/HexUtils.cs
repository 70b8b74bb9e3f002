using System;
using System.Text;
using System.Globalization;

namespace Dravinex.Utilities
{
	/// <summary>
	/// 16进制工具类。
	/// </summary>
	public static class HexUtils
	{
		/// <summary>
		/// 将 <see cref="byte"/> 数组从指定位置转换到16进制字符串。
		/// </summary>
		/// <param name="value">指定的 <see cref="byte"/> 数组。</param>
		/// <param name="start">要转换的起始字节位置。指定为负数表示从 0 开始。</param>
		/// <param name="length">要转换的长度。该值将包含结果字符串。</param>
		/// <param name="upperCase">是否使用大写。</param>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> 是 null。</exception>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="start"/> + <paramref name="length"/> 超过了 <paramref name="value"/> 的长度。</exception>
		/// <exception cref="OverflowException">引发 <see cref="OverflowException"/>，因为 <paramref name="length"/> 太长。</exception>
		/// <returns>返回转换后的字符串。</returns>
		public static string Bytes2Hex(this byte[] value, int start, int length, bool upperCase)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			// A negative start is clamped to 0, but length is left unchanged.
			if (start < 0)
				start = 0;
			if ((start + length) > value.Length)
				throw new ArgumentOutOfRangeException("length", @"超过字节数组长度");
			// This bounds length so that the StringBuilder capacity of length * 2 stays within int
			// range.
			if (length > 0x1fffffff)
				throw new OverflowException(@"无法执行转换，因为length太长");
			var bitBuilder = new StringBuilder(length * 2);
			// Each byte becomes two characters. For example, {0x0A, 0xFF} gives "0aff", or "0AFF"
			// when upperCase is true.
			for (var i = start; i < Math.Min(start + length, value.Length); i++)
				bitBuilder.Append((value[i]).ToString(upperCase ? "X2" : "x2", CultureInfo.InvariantCulture));
			return bitBuilder.ToString();
		}
		/// <summary>
		/// 将 <see cref="byte"/> 数组转换到16进制字符串。
		/// </summary>
		/// <param name="value">指定的 <see cref="byte"/> 数组。</param>
		/// <param name="upperCase">是否将转换结果使用大写。</param>
		/// <returns>如果 <paramref name="value"/> 为 null 则返回 null。</returns>
		public static string Bytes2Hex(this byte[] value, bool upperCase)
		{
			// A null array returns null here, while the ranged overload throws.
			return value == null ? null : value.Bytes2Hex(0, value.Length, upperCase);
		}
		/// <summary>
		/// 将 <see cref="byte"/> 数组转换到16进制字符串。
		/// </summary>
		/// <param name="value">指定的 <see cref="byte"/> 数组。</param>
		/// <returns>如果 <paramref name="value"/> 为 null 则返回 null。</returns>
		public static string Bytes2Hex(this byte[] value)
		{
			return value == null ? null : value.Bytes2Hex(0, value.Length, false);
		}
		/// <summary>
		/// 从16进制形式的字符串解析到返回相应的字节数组。
		/// </summary>
		/// <param name="hex">指定的16进制形式的字符串。</param>
		/// <returns>返回解析后的字节数组。</returns>
		public static byte[] Hex2Bytes(this string hex)
		{
			// Null or empty input returns an empty array, not null.
			if (string.IsNullOrEmpty(hex))
				return new byte[0];
			// The length must be even because each byte takes two characters.
			if ((hex.Length % 2) == 1)
				throw new ArgumentException(@"不是有效的格式", "hex");
			var len = hex.Length / 2;
			var buffer = new byte[len];
			for (var i = 0; i < len; i++)
				buffer[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
			return buffer;
		}
		/// <summary>
		/// 采用异或方式使用 <paramref name="xor"/> 对 <paramref name="value"/> 执行异或后返回得到的值。
		/// </summary>
		/// <param name="value">原始值。</param>
		/// <param name="xor">指定的 xor 值。</param>
		/// <exception cref="ArgumentNullException"><paramref name="value"/> 是 null。 -或- <paramref name="xor"/> 是 null。</exception>
		/// <returns>返回计算后的值。</returns>
		public static byte[] XorWith(this byte[] value, byte[] xor)
		{
			if (value == null)
				throw new ArgumentNullException("value");
			if (xor == null)
				throw new ArgumentNullException("xor");

			// The result always has value's length, and neither input is modified. Bytes past the
			// end of xor are copied unchanged, and extra xor bytes are ignored. For example,
			// {0x0F, 0xF0, 0x55} with xor {0xFF} gives {0xF0, 0xF0, 0x55}.
			var temp = new byte[value.Length];
			for (var i = 0; i < value.Length; i++)
			{
				if (i < xor.Length)
					temp[i] = (byte)(value[i] ^ xor[i]);
				else
					temp[i] = value[i];
			}
			return temp;
		}
	}
}
