using System;
using System.Collections.Generic;

namespace Dravinex.Scaner.Models
{
    #region 请求参数

    /// <summary>
    /// 与LinkId查询相关的参数
    /// </summary>
    public class LinkParams
    {
        /// <summary>
        /// LinkId
        /// </summary>
        public string Id { get; set; }
    }

    /// <summary>
    /// 推送条码参数
    /// </summary>
    public class PushBarcodeParams
    {
        /// <summary>
        /// 由桌面控件生成的LinkId
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 条码数据
        /// </summary>
        public BarcodeObject BarcodeData { get; set; }
    }

    /// <summary>
    /// 推送条码列表参数
    /// </summary>
    public class PushBarcodeListParams
    {
        /// <summary>
        /// 由桌面控件生成的LinkId
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 条码列表
        /// </summary>
        public IList<BarcodeObject> BarcodeDataList { get; set; } =
            new List<BarcodeObject>();
    }

    /// <summary>
    /// 微信用户绑定参数
    /// </summary>
    public class WxUserParams
    {
        /// <summary>
        /// 敏捷助手微信OpenId
        /// </summary>
        public string OpenId { get; set; }
        /// <summary>
        /// 微信昵称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 用户绑定时间
        /// </summary>
        public DateTime BingTime
        {
            // Unlike BarcodeObject.Time, the field has no initializer, so an unset bind time reads
            // as default(DateTime) converted to local time.
            get
            {
                return _bindTime.ToLocalTime();
            }
            set
            {
                // A value with Unspecified kind is treated as local before it is stored as UTC.
                _bindTime = value.ToUniversalTime();
            }

        }

        /// <summary>
        /// Always holds UTC after a set. It starts as default(DateTime) with Unspecified kind,
        /// which ToLocalTime treats as UTC.
        /// </summary>
        DateTime _bindTime;
    }

    /// <summary>
    /// 用户统计参数
    /// </summary>
    public class UserStatistics
    {
        /// <summary>
        /// 连接数
        /// </summary>
        public int Links { get; set; }
        /// <summary>
        /// 用户登录数
        /// </summary>
        public int Users { get; set; }
        /// <summary>
        /// 码值消费总数
        /// </summary>
        public int Codes { get; set; }

        /// <summary>
        /// 微信OpenId数
        /// </summary>
        public int OpenIds { get; set; }

        /// <summary>
        /// 参于盘点的人数
        /// </summary>
        public int Checkings { get; set; }
        /// <summary>
        /// 盘点任务
        /// </summary>
        public int CheckTasks { get; set; }

        /// <summary>
        /// 分配给盘点任务的用户数
        /// </summary>
        public int CheckActors { get; set; }
    }

    /// <summary>
    /// 请求结果对象
    /// </summary>
    public class DesktopVersionResult
    {
        /// <summary>
        /// 主分类号
        /// </summary>
        public int Major { get; set; }

        /// <summary>
        /// 副分类号
        /// </summary>
        public int Minor { get; set; }

        /// <summary>
        /// 内部版本号
        /// </summary>
        public int Build { get; set; }

        /// <summary>
        /// 修订版本号
        /// </summary>
        public int Revision { get; set; }

        /// <summary>
        /// 整合后的版本号
        /// </summary>
        public string Version { get; set; }

        /// <summary>
        /// 更新包名
        /// </summary>
        public string UpgradeFile { get; set; }
    }


    /// <summary>
    /// 请求支付统一订单
    /// </summary>
    public class RequestPayParams
    {
        /// <summary>
        /// 商品ID。对应于微信支付的死值
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 订单描述。对应于微信支付的死值
        /// </summary>
        public string ProductDesc { get; set; }

        /// <summary>
        /// 微信支付订单价格
        /// </summary>
        public int TotalFee { get; set; }

        /// <summary>
        /// 敏捷助手链接码
        /// </summary>
        public string LinkId { get; set; }

        /// <summary>
        /// 优惠券ID
        /// </summary>
        public string Coupon { get; set; }
    }

    /// <summary>
    /// 请求条码
    /// </summary>
    public class RequestBarcodeParams
    {
        /// <summary>
        /// 由综合准备APP生成的LinkId
        /// </summary>
        public string LinkId { get; set; }
    }

    /// <summary>
    /// Names one product within one check task. Both ids are plain strings and are not checked
    /// here.
    /// </summary>
    public class RequestCheckTaskParams
    {
        /// <summary>
        /// 盘点任务商品Id
        /// </summary>
        public string ProductId { get; set; }

        /// <summary>
        /// 盘点任务Id
        /// </summary>
        public string TaskId { get; set; }

    }

    /// <summary>
    /// 查询支付结果参数
    /// </summary>
    public class QueryPayResultParams
    {
        /// <summary>
        /// 微信交易号
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string OrderNo { get; set; }

    }
    #endregion

    #region 返回结果

    /// <summary>
    /// 请求支付结果
    /// </summary>
    public class RequestPayResult
    {
        /// <summary>
        /// 请求之后返回的订单支付连接内容
        /// </summary>
        public string _codeUrl;

        /// <summary>
        /// 本次请求返回的订单号
        /// </summary>
        public string _orderNo;

        /// <summary>
        /// 请求之后返回的订单支付连接内容
        /// </summary>
        public string CodeUrl
        {
            // Null reads as empty. Because _codeUrl is public, reading the field directly can
            // still return null.
            get { return _codeUrl??string.Empty; }
            set { _codeUrl = value; }
        }

        /// <summary>
        /// 本次请求返回的订单号
        /// </summary>
        public string OrderNo
        {
            // Null reads as empty. Because _orderNo is public, reading the field directly can
            // still return null.
            get { return _orderNo??string.Empty; }
            set { _orderNo = value; }
        }

        /// <summary>
        /// 订单价格
        /// </summary>
        public int OrderFee { get; set; }
    }

    /// <summary>
    /// 请求条码结果
    /// </summary>
    public class RequestBarcodeResult
    {
        /// <summary>
        /// 当前准备的条码数据
        /// </summary>
        public BarcodeObject BarcodeData { get; set; }
    }

    /// <summary>
    /// 订单支付结果
    /// </summary>
    public class OrderPayResult
    {
        /// <summary>
        /// 微信交易号
        /// </summary>
        string _transactionId;
        /// <summary>
        /// 本地订单号
        /// </summary>
        string _orderNo;
        /// <summary>
        /// 订单支付结果
        /// </summary>
        string _orderState;

        /// <summary>
        /// 微信交易号
        /// </summary>
        public string TransactionId
        {
            // An unset transaction id reads as an empty string rather than null.
            get { return _transactionId??string.Empty; }
            set { _transactionId = value; }
        }

        /// <summary>
        /// 本地订单号
        /// </summary>
        public string OrderNo
        {
            // An unset order number reads as an empty string rather than null.
            get { return _orderNo??string.Empty; }
            set { _orderNo = value; }
        }

        /// <summary>
        /// 订单支付结果
        /// </summary>
        public string OrderState
        {
            // An unset state reads as an empty string, so callers compare against "" and not null.
            get { return _orderState??string.Empty; }
            set { _orderState = value; }
        }

    }

    #endregion
}
