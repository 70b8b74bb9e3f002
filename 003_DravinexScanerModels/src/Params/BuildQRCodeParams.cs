namespace Dravinex.Scaner.Models.Params
{
    /// <summary>
    /// 构建二维码参数
    /// </summary>
    public class BuildQRCodeParams
    {
        /// <summary>
        /// 源连接
        /// </summary>
        string _CodeUrl;
        /// <summary>
        /// 源连接
        /// </summary>
        public string CodeUrl
        {
            // An unset or null link reads back as an empty string, so callers never see null.
            get { return _CodeUrl ?? string.Empty; }
            set { _CodeUrl = value; }
        }
    }
}
