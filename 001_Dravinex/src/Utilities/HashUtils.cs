using System.IO;
using System.Text;
using System.Security.Cryptography;

namespace Dravinex.Utilities
{
	/// <summary>
	/// 哈希工具类。
	/// </summary>
	public static class HashUtils
	{
		/// <summary>
		/// 计算 <see cref="MD5{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] MD5(byte[] buffer)
		{
			// A new algorithm instance is created and disposed on each call. This way these static
			// methods share no hashing state between concurrent callers. MD5 returns 16 bytes.
			using (var alg = System.Security.Cryptography.MD5.Create())
				return alg.ComputeHash(buffer);
		}
		/// <summary>
		/// 计算 <see cref="MD5{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <param name="offset">偏移量。</param>
		/// <param name="count">读取字节。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] MD5(byte[] buffer, int offset, int count)
		{
			// offset and count select the slice that is hashed. A range outside buffer makes
			// ComputeHash throw.
			using (var alg = System.Security.Cryptography.MD5.Create())
				return alg.ComputeHash(buffer, offset, count);
		}
		/// <summary>
		/// 计算 <see cref="MD5{T}"/> 的哈希值（流模式）。
		/// </summary>
		/// <param name="stream">In used to compute hash。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] MD5(Stream stream)
		{
			// The stream is read from its current position to the end, and the position is not
			// restored afterwards.
			using (var alg = System.Security.Cryptography.MD5.Create())
				return alg.ComputeHash(stream);
		}
		/// <summary>
		/// 计算 <see cref="MD5{T}"/> 的哈希值。
		/// </summary>
		/// <param name="text">输入。</param>
		/// <param name="encoding">编码方式。默认为 <see cref="Encoding.UTF8"/>。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] MD5(string text, Encoding encoding = null)
		{
			using (var alg = System.Security.Cryptography.MD5.Create())
			{
				// A null encoding means UTF-8, and GetBytes writes no byte-order mark. The same
				// text under another encoding gives a different hash.
				var buffer = (encoding ?? Encoding.UTF8).GetBytes(text);
				return alg.ComputeHash(buffer);
			}
		}

		/// <summary>
		/// 计算 <see cref="SHA1"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA1(byte[] buffer)
		{
			// SHA1 returns 20 bytes.
			using (var alg = System.Security.Cryptography.SHA1.Create())
				return alg.ComputeHash(buffer);
		}
		/// <summary>
		/// 计算 <see cref="SHA1"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <param name="offset">偏移量。</param>
		/// <param name="count">读取字节。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA1(byte[] buffer, int offset, int count)
		{
			using (var alg = System.Security.Cryptography.SHA1.Create())
				return alg.ComputeHash(buffer, offset, count);
		}
		/// <summary>
		/// 计算 <see cref="SHA1"/> 的哈希值（流模式）。
		/// </summary>
		/// <param name="stream">In used to compute hash。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA1(Stream stream)
		{
			// As with MD5, the stream is read from its current position to the end.
			using (var alg = System.Security.Cryptography.SHA1.Create())
				return alg.ComputeHash(stream);
		}
		/// <summary>
		/// 计算 <see cref="SHA1"/> 的哈希值。
		/// </summary>
		/// <param name="text">输入。</param>
		/// <param name="encoding">编码方式。默认为 <see cref="Encoding.UTF8"/>。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA1(string text, Encoding encoding = null)
		{
			using (var alg = System.Security.Cryptography.SHA1.Create())
			{
				// A null encoding falls back to UTF-8, matching the MD5 text overload.
				var buffer = (encoding ?? Encoding.UTF8).GetBytes(text);
				return alg.ComputeHash(buffer);
			}
		}

		/// <summary>
		/// 计算 <see cref="SHA256{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA256(byte[] buffer)
		{
			// SHA256 returns 32 bytes.
			using (var alg = System.Security.Cryptography.SHA256.Create())
				return alg.ComputeHash(buffer);
		}
		/// <summary>
		/// 计算 <see cref="SHA256{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <param name="offset">偏移量。</param>
		/// <param name="count">读取字节。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA256(byte[] buffer, int offset, int count)
		{
			using (var alg = System.Security.Cryptography.SHA256.Create())
				return alg.ComputeHash(buffer, offset, count);
		}
		/// <summary>
		/// 计算 <see cref="SHA256{T}"/> 的哈希值（流模式）。
		/// </summary>
		/// <param name="stream">In used to compute hash。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA256(Stream stream)
		{
			using (var alg = System.Security.Cryptography.SHA256.Create())
				return alg.ComputeHash(stream);
		}
		/// <summary>
		/// 计算 <see cref="SHA256{T}"/> 的哈希值。
		/// </summary>
		/// <param name="text">输入。</param>
		/// <param name="encoding">编码方式。默认为 <see cref="Encoding.UTF8"/>。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA256(string text, Encoding encoding = null)
		{
			using (var alg = System.Security.Cryptography.SHA256.Create())
			{
				var buffer = (encoding ?? Encoding.UTF8).GetBytes(text);
				return alg.ComputeHash(buffer);
			}
		}

		/// <summary>
		/// 计算 <see cref="SHA384{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA384(byte[] buffer)
		{
			// SHA384 returns 48 bytes.
			using (var alg = System.Security.Cryptography.SHA384.Create())
				return alg.ComputeHash(buffer);
		}
		/// <summary>
		/// 计算 <see cref="SHA384{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <param name="offset">偏移量。</param>
		/// <param name="count">读取字节。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA384(byte[] buffer, int offset, int count)
		{
			using (var alg = System.Security.Cryptography.SHA384.Create())
				return alg.ComputeHash(buffer, offset, count);
		}
		/// <summary>
		/// 计算 <see cref="SHA384{T}"/> 的哈希值（流模式）。
		/// </summary>
		/// <param name="stream">In used to compute hash。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA384(Stream stream)
		{
			using (var alg = System.Security.Cryptography.SHA384.Create())
				return alg.ComputeHash(stream);
		}
		/// <summary>
		/// 计算 <see cref="SHA384{T}"/> 的哈希值。
		/// </summary>
		/// <param name="text">输入。</param>
		/// <param name="encoding">编码方式。默认为 <see cref="Encoding.UTF8"/>。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA384(string text, Encoding encoding = null)
		{
			using (var alg = System.Security.Cryptography.SHA384.Create())
			{
				var buffer = (encoding ?? Encoding.UTF8).GetBytes(text);
				return alg.ComputeHash(buffer);
			}
		}

		/// <summary>
		/// 计算 <see cref="SHA512{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA512(byte[] buffer)
		{
			// SHA512 returns 64 bytes.
			using (var alg = System.Security.Cryptography.SHA512.Create())
				return alg.ComputeHash(buffer);
		}
		/// <summary>
		/// 计算 <see cref="SHA512{T}"/> 的哈希值。
		/// </summary>
		/// <param name="buffer">输入。</param>
		/// <param name="offset">偏移量。</param>
		/// <param name="count">读取字节。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA512(byte[] buffer, int offset, int count)
		{
			using (var alg = System.Security.Cryptography.SHA512.Create())
				return alg.ComputeHash(buffer, offset, count);
		}
		/// <summary>
		/// 计算 <see cref="SHA512{T}"/> 的哈希值（流模式）。
		/// </summary>
		/// <param name="stream">In used to compute hash。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA512(Stream stream)
		{
			using (var alg = System.Security.Cryptography.SHA512.Create())
				return alg.ComputeHash(stream);
		}
		/// <summary>
		/// 计算 <see cref="SHA512{T}"/> 的哈希值。
		/// </summary>
		/// <param name="text">输入。</param>
		/// <param name="encoding">编码方式。默认为 <see cref="Encoding.UTF8"/>。</param>
		/// <returns>返回计算得到的哈希值。</returns>
		public static byte[] SHA512(string text, Encoding encoding = null)
		{
			using (var alg = System.Security.Cryptography.SHA512.Create())
			{
				// A null text makes GetBytes throw ArgumentNullException before any hashing
				// starts.
				var buffer = (encoding ?? Encoding.UTF8).GetBytes(text);
				return alg.ComputeHash(buffer);
			}
		}
	}
}
