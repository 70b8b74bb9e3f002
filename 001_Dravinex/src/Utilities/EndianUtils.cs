/*
 * Reverses the byte order of a 64-bit integer.
 */
namespace Dravinex.Utilities
{
    /// <summary>
    /// 字节序工具类。
    /// </summary>
    public static class EndianUtils
    {
        /// <summary>
        /// 反转 <see cref="long"/> 的字节顺序。
        /// </summary>
        public static long SwapInt64(long value)
        {
            // Working unsigned makes >>= shift in zeros rather than copies of the sign bit.
            ulong v = (ulong)value;
            ulong result = 0;
            for (var i = 0; i < 8; i++)
            {
                // Each pass moves the lowest remaining byte into result, so 0x0102030405060708
                // becomes 0x0807060504030201.
                result = (result << 8) | (v & 0xff);
                v >>= 8;
            }

            return (long)result;
        }
    }
}
