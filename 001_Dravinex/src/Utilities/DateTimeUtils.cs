using System;

namespace Dravinex.Utilities
{
	/// <summary>
	/// 时间工具类。
	/// </summary>
	public static class DateTimeUtils
	{
		/// <summary>
		/// Unix 开始时间
		/// </summary>
		private static readonly DateTime UnixStartDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// 转换为 Unix 格式时间。这是基于 1970年1月1日 的时间，精确到秒。
		/// </summary>
		/// <param name="dateTime">本地时间。</param>
		/// <returns>返回 Unix 格式的时间。</returns>
		public static DateTime ToUnixTime(this DateTime dateTime)
		{
			// The result stores whole seconds since 1970-01-01 UTC in Ticks. For example,
			// 1970-01-01 00:00:10 UTC gives Ticks = 10, and any sub-second part is truncated.
			var timeSpan = (dateTime.ToUniversalTime().Ticks - UnixStartDate.Ticks) / TimeSpan.TicksPerSecond;
			return new DateTime(timeSpan);
		}
		/// <summary>
		/// 转换为本地时间
		/// </summary>
		/// <param name="unixDateTime">Unix 格式时间。</param>
		/// <returns>返回本地时间。</returns>
		public static DateTime FromUnixTime(this DateTime unixDateTime)
		{
			// This reverses ToUnixTime by reading Ticks as seconds. The rebuilt DateTime has
			// Unspecified kind, and ToLocalTime treats that kind as UTC.
			return new DateTime(unixDateTime.Ticks * TimeSpan.TicksPerSecond + UnixStartDate.Ticks).ToLocalTime();
		}
	}
}
