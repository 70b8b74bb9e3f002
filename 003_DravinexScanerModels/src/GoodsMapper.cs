namespace Dravinex.Scaner.Models
{
    /// <summary>
    /// 商品类型映射类
    /// </summary>
    public class GoodsMapper:Mapper
    {
        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 商品数据内容。与商品数据表Captions保持一一对应关系
        /// </summary>
        public object[] Content { get; set; }
    }
}
