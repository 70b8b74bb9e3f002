using System.Collections.Generic;

namespace Dravinex.Scaner.Models.Params
{
    /// <summary>
    /// 条码映射
    /// </summary>
    public class BarcodeMapperParams
    {
        /// <summary>
        /// 连接码
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 条码映射列表
        /// </summary>
        public IList<BarcodeMapper> BarcodeMapperList { get; private set; } =
            new List<BarcodeMapper>();
    }
}
