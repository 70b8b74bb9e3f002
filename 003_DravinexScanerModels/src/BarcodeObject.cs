using System;
using System.Collections.Generic;

namespace Dravinex.Scaner.Models
{
    /// <summary>
    /// 扫描结果对象
    /// </summary>
    public class BarcodeObject
    {
        /// <summary>
        /// 条码链接ID
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 条码
        /// </summary>
        public string Barcode { get; set; }

        /// <summary>
        /// 扫描时间
        /// </summary>
        public DateTime Time {
            get
            {
                // The value is kept in UTC and converted to local time on each read.
                return _time.ToLocalTime();
            }
            set
            {
                // A value with Unspecified kind is treated as local. At UTC+8, setting 10:00
                // stores 02:00 UTC and reads back as 10:00.
                _time = value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Stored in UTC and defaults to the moment the object is created.
        /// </summary>
        DateTime _time = DateTime.UtcNow;

        /// <summary>
        /// 扫描人
        /// </summary>
        public string SendBy { get; set; }

        /// <summary>
        /// 数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 码值
        /// </summary>
        public string InnerCode { get; set; }

        /// <summary>
        /// 附加数据。可用于扩展业务所需的数据并携带在条码对象中
        /// </summary>
        public Dictionary<string, object> AttachData { get; private set; } =
            new Dictionary<string, object>();

    }
}
