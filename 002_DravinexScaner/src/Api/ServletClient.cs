/*
 * Posts a JSON body to the configured server URL plus a path, and deserializes the JSON reply into
 * the caller's type. Every ServletApi call goes through PostAsync, and one HttpClient with a
 * three-minute timeout serves all requests.
 */
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Dravinex.Scaner.Api
{
    /// <summary>
    /// 扫码服务器的HTTP通道：向 AppConfig.ServletUrl 下的地址以JSON提交请求并读取JSON结果
    /// </summary>
    public static class ServletClient
    {
        private static readonly HttpClient Client = new HttpClient() { Timeout = TimeSpan.FromMinutes(3) };

        /// <summary>
        /// 提交请求。服务器的错误应答成为带有其消息的 ScanerException，服务器无法连接时为 HttpRequestException。
        /// </summary>
        /// <param name="action">服务器上的路径，如 desktop/requestId</param>
        /// <param name="data">请求参数，可为 null</param>
        public static async Task<T> PostAsync<T>(string action, object data)
        {
            var url = AppConfig.ServletUrl.TrimEnd('/') + "/" + action;
            // A null data is sent as the JSON text null.
            using (var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"))
            using (var response = await Client.PostAsync(url, content).ConfigureAwait(false))
            {
                var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (!response.IsSuccessStatusCode)
                {
                    // An empty error body falls back to the reason phrase of the HTTP status.
                    throw new ScanerException(string.IsNullOrEmpty(body) ? response.ReasonPhrase : body);
                }

                return JsonConvert.DeserializeObject<T>(body);
            }
        }
    }
}
