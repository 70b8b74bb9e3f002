/*
 * Wraps each server endpoint in a typed method over ServletClient.PostAsync, and link calls carry
 * the link ID in their JSON body. Replies come back as a count, a result object, or a value the
 * caller never sees. Only QueryLinked blocks until its reply arrives.
 */
using Dravinex.Scaner.Api;
using Dravinex.Scaner.Models;
using Dravinex.Scaner.Models.Params;
using System;
using System.Threading.Tasks;

namespace Dravinex.Scaner.Desktop.Api
{
    /// <summary>
    /// 扫码服务器接口
    /// </summary>
    public static class ServletApi
    {
        /// <summary>
        /// 申请新的关联码
        /// </summary>
        public static async Task<string> RequestIdAsync()
        {
            // The reply is read as LinkParams, and only its Id is passed on.
            var result = await ServletClient.PostAsync<LinkParams>("desktop/requestId", null).ConfigureAwait(false);
            return result.Id;
        }

        /// <summary>
        /// 查询已关联的手机数，服务器不认识的关联码小于0
        /// </summary>
        public static int QueryLinked(string linkId)
        {
            // Blocking here works because PostAsync's awaits use ConfigureAwait(false), so they
            // never need this thread to resume. GetResult rethrows the original exception rather
            // than an AggregateException.
            return ServletClient.PostAsync<int>("desktop/queryLinked", new LinkParams() { Id = linkId }).GetAwaiter().GetResult();
        }

        /// <summary>
        /// 最多等待 timeout 直到有手机关联，返回已关联的手机数
        /// </summary>
        public static Task<int> QueryLinkedAsync(string linkId, TimeSpan timeout)
        {
            // The wait goes in the query string as whole seconds, truncated, so 90.7 seconds sends
            // seconds=90. The shared three-minute HttpClient timeout also limits how long the call
            // can run.
            return ServletClient.PostAsync<int>("desktop/waitLinked?seconds=" + (int)timeout.TotalSeconds, new LinkParams() { Id = linkId });
        }

        /// <summary>
        /// 解除关联
        /// </summary>
        public static Task UnlinkAsync(string linkId)
        {
            // The reply is read as object and then dropped.
            return ServletClient.PostAsync<object>("desktop/unlink", new LinkParams() { Id = linkId });
        }

        /// <summary>
        /// 取下一个条码，没有时 BarcodeData 为 null
        /// </summary>
        public static Task<RequestBarcodeResult> RequestBarcodeAsync(string linkId)
        {
            // This body names the field LinkId, unlike the LinkParams.Id that the other link calls
            // use.
            return ServletClient.PostAsync<RequestBarcodeResult>("desktop/requestBarcode", new RequestBarcodeParams() { LinkId = linkId });
        }

        /// <summary>
        /// 服务器上等待发出的条码数
        /// </summary>
        public static Task<int> QueryCachedCountAsync(string linkId)
        {
            return ServletClient.PostAsync<int>("desktop/queryCachedCount", new LinkParams() { Id = linkId });
        }

        /// <summary>
        /// 上传条码与内部码的映射
        /// </summary>
        public static Task<int> UploadBarcodeMapperAsync(BarcodeMapperParams mappers)
        {
            return ServletClient.PostAsync<int>("desktop/uploadBarcodeMapper", mappers);
        }

        /// <summary>
        /// 获取最新版本
        /// </summary>
        public static Task<DesktopVersionResult> GetNewestVersionAsync()
        {
            return ServletClient.PostAsync<DesktopVersionResult>("desktop/newestVersion", null);
        }

        /// <summary>
        /// 用户数加一
        /// </summary>
        public static Task IncrementUserAsync()
        {
            // Returned as a plain Task, so the int reply is discarded.
            return ServletClient.PostAsync<int>("desktop/incrementUser", null);
        }

        /// <summary>
        /// 请求扫码支付订单
        /// </summary>
        public static Task<RequestPayResult> RequestNativePayAsync(RequestPayParams payParams)
        {
            return ServletClient.PostAsync<RequestPayResult>("pay/requestNativePay", payParams);
        }
    }
}
