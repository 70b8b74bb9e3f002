namespace Dravinex.Scaner.Models.Params
{
    /// <summary>
    /// 查询内部码值参数
    /// </summary>
    public class QueryInnerCodeParams
    {
        /// <summary>
        /// 与桌面控件连接的LinkId
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
    }
}
