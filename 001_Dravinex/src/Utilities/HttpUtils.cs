/*
 * Converts between query strings or form bodies and a NameValueCollection. ParseQueryString splits
 * on & and on each pair's first =, and decodes only when urlencoded is true.
 * BuildUrlEncodedFormData writes every value of every key back out and always encodes.
 */
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace Dravinex.Utilities
{
    /// <summary>
    /// 查询字符串与表单数据的工具类。
    /// </summary>
    public static class HttpUtils
    {
        /// <summary>
        /// 解析查询字符串，开头的 ? 可有可无。
        /// </summary>
        /// <param name="query">查询字符串。</param>
        /// <param name="urlencoded">键和值是否经过URL编码，是则解码。</param>
        /// <param name="encoding">解码使用的编码。</param>
        public static NameValueCollection ParseQueryString(string query, bool urlencoded, Encoding encoding)
        {
            var result = new NameValueCollection();
            // Null reads as empty, and TrimStart drops every leading ?. The empty pieces left by
            // &&, a leading & or a trailing & are skipped below.
            foreach (var pair in (query ?? string.Empty).TrimStart('?').Split('&'))
            {
                if (pair.Length == 0)
                {
                    continue;
                }

                // Only the first = splits: "a=b=c" gives key a and value b=c, and "flag" gives key
                // flag with an empty value.
                var index = pair.IndexOf('=');
                var key = index < 0 ? pair : pair.Substring(0, index);
                var value = index < 0 ? string.Empty : pair.Substring(index + 1);
                if (urlencoded)
                {
                    key = HttpUtility.UrlDecode(key, encoding);
                    value = HttpUtility.UrlDecode(value, encoding);
                }

                // Add keeps repeated keys, so "x=1&x=2" stores both values under x.
                result.Add(key, value);
            }

            return result;
        }

        /// <summary>
        /// 生成URL编码的表单数据 key1=value1&amp;key2=value2，不带开头的 ?。
        /// </summary>
        public static string BuildUrlEncodedFormData(NameValueCollection data, Encoding encoding)
        {
            var sb = new StringBuilder();
            foreach (string key in data.AllKeys)
            {
                foreach (var value in data.GetValues(key))
                {
                    if (sb.Length > 0)
                    {
                        sb.Append('&');
                    }

                    sb.Append(HttpUtility.UrlEncode(key, encoding)).Append('=').Append(HttpUtility.UrlEncode(value, encoding));
                }
            }

            return sb.ToString();
        }
    }
}
