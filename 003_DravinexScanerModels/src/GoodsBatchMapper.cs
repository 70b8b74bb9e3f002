using System.Collections.Generic;

namespace Dravinex.Scaner.Models
{
    /// <summary>
    /// 商品-批次映射
    /// </summary>
    public class GoodsBatchMapper:Mapper
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 商品批次列表
        /// </summary>
        public IList<Batch> BatchList {
            // The list is created once and cannot be replaced. Callers add batches to it, so it is
            // not null after construction.
            get;
            private set;
        } = new List<Batch>();

        /// <summary>
        /// 商品批次项目
        /// </summary>
        public class Batch
        {
            /// <summary>
            /// 批次号
            /// </summary>
            public string BatchNo { get; set; }

            /// <summary>
            /// 生产日期
            /// </summary>
            public string ManufDate { get; set; }

            /// <summary>
            /// 有效期
            /// </summary>
            public string ExpDate { get; set; }
        }
    }
}
