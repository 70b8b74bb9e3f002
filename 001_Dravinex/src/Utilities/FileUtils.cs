using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Dravinex.Utilities
{
	/// <summary>
	/// 文件工具类。
	/// </summary>
	public static class FileUtils
	{
		private static string[] DecimalUnit = new[] { "KB", "MB", "GB", "TB", "PB", "EB", "ZB", "YB" };
		private static string[] BinaryUnit = new[] { "KiB", "MiB", "GiB", "TiB", "PiB", "EiB", "ZiB", "YiB" };

		/// <summary>
		/// 转换计算机容量单位字符串到对应的字节大小。
		/// </summary>
		/// <param name="size">计算机容量单位字符串。如：1BK、1KB、1MB、2.5GB等。</param>
		/// <returns>返回单位转换后的字节大小。</returns>
		public static long ParseToByteLength(string size)
		{
			// The unit must exactly match one of the names in the tables, and the match is
			// case-sensitive. Any other unit falls through and the number is taken as bytes.
			// The unit may be empty, so that a bare number is not split to give its last digit as
			// the unit; a size with neither number nor unit is still refused.
			var match = Regex.Match(size, @"(?<NUMBER>(\d+)?(\.\d+)?)\s*(?<UNIT>\w*)");
			if (!match.Success || match.Length == 0)
				throw new ArgumentException("不是有效的计算机容量单位", "size");
			var number = ObjectUtils.ConvertTo<decimal>(match.Groups["NUMBER"].Value);
			var unit = match.Groups["UNIT"].Value;
			var index = Array.IndexOf(DecimalUnit, unit);
			if (index >= 0)
				return Convert.ToInt64(number * (decimal)Math.Pow(1000, (index + 1)));
			index = Array.IndexOf(BinaryUnit, unit);
			// For example, "1KiB" gives 1024, and "10 B" gives 10.
			return index >= 0 ? Convert.ToInt64(number * (decimal)Math.Pow(1024, (index + 1))) : Convert.ToInt64(number);
		}

		/// <summary>
		/// 将字节数量转换为二进制计算机容量单位的字符串。所谓二进制计算机容量单位，单位从下到上是 Byte、KiB、GiB、TiB... 换算比例为 1 KiB = 1024 Bytes。
		/// </summary>
		/// <param name="numberOfByte">要转换的字节数。</param>
		/// <param name="format">格式化字符串，参数 0 为容量数量，参数 1 为容量单位。默认：{0:N3} {1}。</param>
		/// <param name="byteName">指定“字节”单词的名称，比如可以是“字节”。默认为：Bytes。</param>
		/// <returns>返回二进制计算机容量单位的字符串。</returns>
		public static string ToBinaryUnitString(long numberOfByte, string format = "{0:N3} {1}", string byteName = "Bytes")
		{
			decimal number = numberOfByte;
			var index = -1;
			// The loop divides while the value is strictly above 1024. For example, 1,572,864
			// becomes 1536 and then 1.5, ending at index 1, which is "1.500 MiB". Exactly 1024
			// stays "1024.000 Bytes".
			for (; index < BinaryUnit.Length && number > new decimal(1024); number /= new decimal(1024), index++) ;
			// InvariantCulture fixes the N3 output to comma grouping and a dot decimal point,
			// whatever the thread culture is.
			return string.Format(CultureInfo.InvariantCulture, format, number, index == -1 ? byteName : BinaryUnit[index]);
		}

		/// <summary>
		/// 将字节数量转换为十进制计算机容量单位的字符串。所谓十进制计算机容量单位，仅仅是以 1000 比例替换 1024 进行转换，单位从下到上是 Byte、KB、MB、TB... 换算比例为 1KB = 1000 Bytes。
		/// </summary>
		/// <param name="numberOfByte">要转换的字节数。</param>
		/// <param name="format">格式化字符串，参数 0 为容量数量，参数 1 为容量单位。默认：{0:N3} {1}。</param>
		/// <param name="byteName">指定“字节”单词的名称，比如可以是“字节”。默认为：Bytes。</param>
		/// <returns>返回十进制计算机容量单位的字符串。</returns>
		public static string ToDecimalUnitString(long numberOfByte, string format = "{0:N3} {1}", string byteName = "Bytes")
		{
			decimal number = numberOfByte;
			var index = -1;
			// For example, 2,500,000 becomes 2500 and then 2.5, giving "2.500 MB".
			for (; index < DecimalUnit.Length && number > new decimal(1000); number /= new decimal(1000), index++) ;
			return string.Format(CultureInfo.InvariantCulture, format, number, index == -1 ? byteName : DecimalUnit[index]);
		}
	}
}
