using System;
using System.Collections.Generic;

namespace Dravinex.Utilities
{
	/// <summary>
	/// <see cref="Dictionary{TKey,TValue}"/> 的工具类。
	/// </summary>
	public static class DictionaryUtils
	{
		/// <summary>
		/// 从指定的字典中获取指定键的值，如果取不到该值，则返回一个指定的默认值。
		/// </summary>
		/// <param name="dictionary">要操作的字典。</param>
		/// <param name="key">要寻找的键。</param>
		/// <param name="defaultValue">当无法获取到指定键时，返回的默认值。</param>
		/// <typeparam name="TKey">键的类型。</typeparam>
		/// <typeparam name="TValue">值的类型。</typeparam>
		/// <returns>返回从指定的字典中获取指定键的值，如果取不到该值，则返回一个指定的默认值。</returns>
		public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue = default(TValue))
		{
			TValue value;
			// A missing key returns defaultValue. A present key is returned as stored, even when
			// its value equals default(TValue).
			return !dictionary.TryGetValue(key, out value) ? defaultValue : value;
		}

		/// <summary>
		/// 向字典中添加或替换元素。
		/// </summary>
		/// <param name="target">要操作的目标字典。</param>
		/// <param name="source">向目标字典添加或替换的源字典。</param>
		/// <typeparam name="TKey">键的类型。</typeparam>
		/// <typeparam name="TValue">值的类型。</typeparam>
		/// <exception cref="ArgumentNullException"><paramref name="target"/> 或 <paramref name="source"/> 是 null。</exception>
		/// <returns>返回添加或修改后的字典。</returns>
		public static IDictionary<TKey, TValue> AddOrReplace<TKey, TValue>(this IDictionary<TKey, TValue> target, IEnumerable<KeyValuePair<TKey, TValue>> source)
		{
			if (target == null)
				throw new ArgumentNullException("target");
			if (source == null)
				throw new ArgumentNullException("source");

			// The indexer overwrites, so later pairs in source win over earlier ones and over
			// existing entries. The same target instance is returned so calls can be chained.
			foreach (var kv in source)
				target[kv.Key] = kv.Value;
			return target;
		}

		/// <summary>
		/// 向字典中添加或替换元素。
		/// </summary>
		/// <param name="dict">要操作的字典。</param>
		/// <param name="key">要添加的键。</param>
		/// <param name="value">要添加的值。</param>
		/// <typeparam name="TKey">键的类型。</typeparam>
		/// <typeparam name="TValue">值的类型。</typeparam>
		/// <returns>返回添加或修改后的字典。</returns>
		public static IDictionary<TKey, TValue> AddOrReplace<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
		{
			// Setting through the indexer never throws on an existing key, unlike Add.
			dict[key] = value;

			return dict;
		}

		/// <summary>
		/// 向字典中添加或者忽略元素。
		/// </summary>
		/// <param name="target">要操作的目标字典。</param>
		/// <param name="source">向目标字典添加或替换的源字典。</param>
		/// <typeparam name="TKey">键的类型。</typeparam>
		/// <typeparam name="TValue">值的类型。</typeparam>
		/// <exception cref="ArgumentNullException"><paramref name="target"/> 或 <paramref name="source"/> 是 null。</exception>
		/// <returns>返回添加或修改后的字典。</returns>
		public static IDictionary<TKey, TValue> AddOrIgnore<TKey, TValue>(this IDictionary<TKey, TValue> target, IEnumerable<KeyValuePair<TKey, TValue>> source)
		{
			if (target == null)
				throw new ArgumentNullException("target");
			if (source == null)
				throw new ArgumentNullException("source");

			// Existing entries are kept, including ones added earlier from the same source, so the
			// first occurrence of a duplicate key in source wins.
			foreach (var kv in source)
			{
				if (!target.ContainsKey(kv.Key))
					target[kv.Key] = kv.Value;
			}

			return target;
		}

		/// <summary>
		/// 向字典中添加或者忽略元素。
		/// </summary>
		/// <param name="dict">要操作的字典。</param>
		/// <param name="key">要添加的键。</param>
		/// <param name="value">要添加的值。</param>
		/// <typeparam name="TKey">键的类型。</typeparam>
		/// <typeparam name="TValue">值的类型。</typeparam>
		/// <returns>返回添加或修改后的字典。</returns>
		public static IDictionary<TKey, TValue> AddOrIgnore<TKey, TValue>(this IDictionary<TKey, TValue> dict, TKey key, TValue value)
		{
			// Add is reached only for an absent key, so it cannot throw a duplicate-key exception
			// here.
			if (!dict.ContainsKey(key))
				dict.Add(key, value);

			return dict;
		}

		/// <summary>
		/// 根据一组键，从字典中删除元素。
		/// </summary>
		/// <param name="dict">要操作的字典。</param>
		/// <param name="keys">要删除的键集合。</param>
		/// <typeparam name="TKey">键的类型。</typeparam>
		/// <typeparam name="TValue">值的类型。</typeparam>
		/// <exception cref="ArgumentNullException"><paramref name="keys"/> 是 null。</exception>
		/// <returns>返回删除后的字典。</returns>
		public static IDictionary<TKey, TValue> RemoveByKeys<TKey, TValue>(this IDictionary<TKey, TValue> dict, params TKey[] keys)
		{
			if (keys == null)
				throw new ArgumentNullException("keys");

			// Keys that are not present are skipped. An empty keys array leaves the dictionary
			// unchanged.
			foreach (var key in keys)
				dict.Remove(key);

			return dict;
		}

		/// <summary>
		/// 当条件满足时，向字典中插入元素。
		/// </summary>
		/// <param name="target">要操作的字典。</param>
		/// <param name="key">要添加的键。</param>
		/// <param name="value">要添加的值。</param>
		/// <param name="predicate">判断插入条件的委托。</param>
		/// <typeparam name="TKey">键的类型。</typeparam>
		/// <typeparam name="TValue">值的类型。</typeparam>
		/// <returns>返回添加后的字典。</returns>
		public static IDictionary<TKey, TValue> AddWhen<TKey, TValue>(this IDictionary<TKey, TValue> target, TKey key, TValue value, Predicate<IDictionary<TKey, TValue>> predicate)
		{
			// The predicate sees the dictionary before insertion. Add is used, so a true predicate
			// on an existing key throws ArgumentException.
			if (predicate.Invoke(target))
				target.Add(key, value);
			return target;
		}
	}
}
