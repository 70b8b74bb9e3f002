using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;

namespace Dravinex.Utilities
{
    public static class UriUtils
    {
        /// <summary>
        /// 获取一个基于<paramref name="queryString"/>对象的URL地址。
        /// </summary>
        /// <param name="uri">URL地址。</param>
        /// <param name="queryString">包含查询字符串参数的对象。</param>
        /// <param name="encoding">查询字符串中的编码。</param>
        /// <returns>给定URL地址的新地址。</returns>
        public static Uri BuildUri(this Uri uri, NameValueCollection queryString, Encoding encoding = null)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            if (queryString == null)
            {
                throw new ArgumentNullException(nameof(queryString));
            }

            encoding = encoding ?? Encoding.UTF8;

            UriBuilder builder = new UriBuilder(uri);
            // Existing query parameters are kept and merged; the new values override them by key.
            NameValueCollection orgQueryString = HttpUtils.ParseQueryString(uri.Query, true, encoding);

            foreach (string key in queryString.AllKeys)
            {
                // A null value removes the key, so passing a key with a null value deletes that
                // parameter from the result.
                if (queryString[key] == null)
                {
                    orgQueryString.Remove(key);
                }
                else
                {
                    orgQueryString[key] = queryString[key];
                }
            }

            // The whole query is re-encoded with the given encoding, UTF-8 by default, so existing
            // parameters are re-encoded too.
            builder.Query = HttpUtils.BuildUrlEncodedFormData(orgQueryString, encoding);

            return builder.Uri;
        }

        /// <summary>
        /// 获取一个基于<paramref name="queryString"/>对象的URL地址。
        /// </summary>
        /// <param name="uri">URL地址。</param>
        /// <param name="queryString">包含查询字符串参数的对象。</param>
        /// <param name="encoding">查询字符串中的编码。</param>
        /// <returns>给定URL地址的新地址。</returns>
        public static Uri BuildUri(this Uri uri, IDictionary<string, object> queryString, Encoding encoding = null)
        {
            if (uri == null)
            {
                throw new ArgumentNullException(nameof(uri));
            }

            if (queryString == null)
            {
                throw new ArgumentNullException(nameof(queryString));
            }

            encoding = encoding ?? Encoding.UTF8;

            UriBuilder builder = new UriBuilder(uri);
            NameValueCollection orgQueryString = HttpUtils.ParseQueryString(uri.Query, true, encoding);

            foreach (KeyValuePair<string, object> item in queryString)
            {
                if (item.Value == null)
                {
                    orgQueryString.Remove(item.Key);
                }
                else
                {
                    // Values become text through ToString, which uses the current culture for
                    // numbers and dates.
                    orgQueryString[item.Key] = item.Value.ToString();
                }
            }

            builder.Query = HttpUtils.BuildUrlEncodedFormData(orgQueryString, encoding);

            return builder.Uri;
        }

        /// <summary>
        /// 获取一个基于<paramref name="queryString"/>对象的URL地址。
        /// </summary>
        /// <param name="uri">URL地址。</param>
        /// <param name="queryString">包含查询字符串参数的对象。</param>
        /// <param name="encoding">查询字符串中的编码。</param>
        /// <returns>给定URL地址的新地址。</returns>
        public static Uri BuildUri(this Uri uri, object queryString, Encoding encoding = null)
        {
            // A null object gives a null dictionary, which the overload rejects with
            // ArgumentNullException.
            var kvs = queryString.BuildDictionary();

            return uri.BuildUri(kvs, encoding);
        }

        /// <summary>
        /// 组合Uri。
        /// </summary>
        /// <param name="uri">URI对象。</param>
        /// <param name="paths">路径数组。</param>
        /// <returns>结合的URI。</returns>
        public static Uri Combine(this Uri uri, params string[] paths)
        {
            Uri combinedUri = uri;

            foreach (string path in paths)
            {
                // Each step resolves relative to the previous URI with standard rules, after a
                // trailing slash is put on its path, so that the piece is appended to the last
                // segment instead of replacing it. A path that begins with "/" replaces the whole
                // path.
                if (!combinedUri.AbsolutePath.EndsWith("/", StringComparison.Ordinal))
                {
                    combinedUri = new Uri(combinedUri.GetLeftPart(UriPartial.Path) + "/");
                }

                combinedUri = new Uri(combinedUri, path);
            }

            return combinedUri;
        }
    }
}
