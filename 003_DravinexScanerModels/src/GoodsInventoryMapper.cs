using System.Collections.Generic;

namespace Dravinex.Scaner.Models
{
    /// <summary>
    /// 商品批次库存
    /// </summary>
    public class GoodsInventoryMapper:Mapper
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 库存数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 商品批次库存映射列表
        /// </summary>
        public IList<GoodsBatchInv> BatchInvList
        {
            // The list is created once and cannot be replaced. Callers fill it in place, so it is
            // not null after construction.
            get;
            // Nothing here keeps the outer Quantity equal to the sum of the batch quantities.
            private set;
        } = new List<GoodsBatchInv>();

        /// <summary>
        /// 商品批次库存实体项目
        /// </summary>
        public class GoodsBatchInv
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

            /// <summary>
            /// 库存数量
            /// </summary>
            public decimal Quantity { get; set; }
        }
    }
}
