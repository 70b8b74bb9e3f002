using System.Collections.Generic;

namespace Dravinex.Scaner.Models
{
    /// <summary>
    /// 码与码值的映射关系
    /// </summary>
    public class BarcodeMapper:Mapper
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }
        /// <summary>
        /// 码值
        /// </summary>
        public string UserCode { get; set; }
    }

    /// <summary>
    /// 带有映射结果的结果集
    /// </summary>
    public class MapperResult<T>
    {
        /// <summary>
        /// 目标结果集
        /// </summary>
        public IList<T> Mappers { get; set; }

        /// <summary>
        /// 原样返回结果的Captions
        /// </summary>
        public string[] Captions { get; set; }
    }

    /// <summary>
    /// 四种类型(BarcodeMapper/GoodsMapper/GoodsBatchMapper/GoodsInventoryMapper)映射结果集
    /// </summary>
    public class FourInOneMapperResult
    {
        /// <summary>
        /// 码-码值映射结果集
        /// </summary>
        public MapperResult<BarcodeMapper> BarcodeMapperResult { get; set; }

        /// <summary>
        /// 商品-码值映射结果集
        /// </summary>
        public MapperResult<GoodsMapper> GoodsMapperResult { get; set; }

        /// <summary>
        /// 商品-批次映射结果集
        /// </summary>
        public MapperResult<GoodsBatchMapper> GoodsBatchResult { get; set; }

        /// <summary>
        /// 商品-批次-库存映射结果集
        /// </summary>
        public MapperResult<GoodsInventoryMapper> GoodsInvResult { get; set; }
    }
}
