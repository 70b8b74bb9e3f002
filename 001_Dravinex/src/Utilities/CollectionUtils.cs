using System;
using System.Collections;
using System.Collections.Generic;

namespace Dravinex.Utilities
{
	/// <summary>
	/// 集合工具类。
	/// </summary>
	public static class CollectionUtils
	{
		/// <summary>
		/// 将数据类型且类型未知的集合转换成与指定类型的可枚举集合。
		/// </summary>
		/// <param name="collection">要转换的集合。</param>
		/// <typeparam name="T">指定的集合类型。</typeparam>
		/// <returns>返回指定类型的集合。</returns>
		public static IEnumerable<T> AsEnumerable<T>(this IEnumerable collection)
		{
			// Because this method is an iterator, the null check runs only when enumeration
			// starts, not when the method is called.
			if (collection == null)
				throw new ArgumentNullException("collection");
			// Each element is cast to T, so an element of another type throws InvalidCastException
			// partway through enumeration.
			foreach (T obj in collection)
				yield return obj;
		}

		/// <summary>
		/// 向指定的集合追加数据。
		/// </summary>
		/// <param name="collection">要加入数据的集合。</param>
		/// <param name="enumerable">准备加入的数据枚举。</param>
		/// <typeparam name="T">指定的集合类型。</typeparam>
		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> enumerable)
		{
			foreach (T obj in enumerable)
				collection.Add(obj);
		}
	}
}
