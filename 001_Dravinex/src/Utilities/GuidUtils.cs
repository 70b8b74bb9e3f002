using System;
using System.Globalization;

namespace Dravinex.Utilities
{
	/// <summary>
	/// <see cref="Guid"/> 的工具类。
	/// </summary>
	public static class GuidUtils
	{
		/// <summary>
		/// 生成可以按时间排序的 Guid，这种 Guid 的特点是兼具全局唯一性和按时间排序的特性，不至于像 SQLSERVER 本身生成的 Guid 那么乱。
		/// </summary>
		/// <returns>返回按时间排序的 Guid。</returns>
		public static Guid GenerateComb()
		{
			var bytes = Guid.NewGuid().ToByteArray();
			var baseDate = new DateTime(1900, 1, 1);
			var now = DateTime.Now;
			// The day count is taken from 1900-01-01 using local time.
			var days = new TimeSpan(now.Ticks - baseDate.Ticks);
			var msecs = new TimeSpan(now.Ticks - (new DateTime(now.Year, now.Month, now.Day).Ticks));
			var daysBytes = BitConverter.GetBytes(days.Days);
			// Time of day is counted in units of about 3.333 ms (1/300 s).
			var msecsBytes = BitConverter.GetBytes((long)(msecs.TotalMilliseconds / 3.333333));
			// Reversing the arrays puts the most significant bytes first on little-endian
			// hardware, so the low bytes taken below come last.
			Array.Reverse(daysBytes);
			Array.Reverse(msecsBytes);
			// The low 2 day bytes and low 4 time bytes are written at the end of the 16 bytes; the
			// first 10 bytes stay random, so combs made within one time unit still differ.
			Array.Copy(daysBytes, daysBytes.Length - 2, bytes, bytes.Length - 6, 2);
			Array.Copy(msecsBytes, msecsBytes.Length - 4, bytes, bytes.Length - 4, 4);
			return GetOrderGuid(new Guid(bytes));
		}
		/// <summary>
		/// 根据 <paramref name="value"/> 生成确定性的 Guid。
		/// </summary>
		/// <param name="value">一个 long 类型的值。</param>
		/// <returns>返回生成的 Guid。</returns>
		public static Guid GenerateGuid(long value)
		{
			var bytes = BitConverter.GetBytes(BitConverter.IsLittleEndian ? EndianUtils.SwapInt64(value) : value);
			// The first 8 bytes are zero, so only the last 8 bytes depend on value, and the same
			// value always gives the same Guid.
			return new Guid(0, 0, 0, bytes);
		}

		private static Guid GetOrderGuid(Guid guid)
		{
			// The default string form has the groups 8-4-4-4-12. The 12-character last group is
			// moved to the front, and groups 1 to 3 are joined to form the new last group.
			var temp = guid.ToString().Split(new[] { '-' });
			return new Guid(string.Format(CultureInfo.InvariantCulture, "{0}-{1}-{2}-{3}-{4}{5}{6}", temp[4].Substring(0, 8), temp[4].Substring(8, 4), temp[0].Substring(0, 4), temp[0].Substring(4, 4), temp[1], temp[2], temp[3]));
		}
	}
}
