/*
 * Describes one coupon in the coupon-list reply for the MireVoResponseField reader. Details is
 * flagged for URL decoding and UseTime is allowed to be null.
 */
using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response;

namespace cn.fennonex.desktop.fenxiao.service.model.user
{
    /// <summary>
    /// 优惠券列表中的一张
    /// </summary>
    [XmlRoot("couponlist")]
    [Serializable]
    public class Coupon : IMireVoResponseListFieldItem
    {
        /// <summary>
        /// Declared without AllowNull or NeedUrlDecode, so it is read under the attribute's
        /// defaults.
        /// </summary>
        [MireVoResponseField("code", typeof(string))]
        public string Code { get; set; }

        /// <summary>
        /// 可使用对象详细信息
        /// </summary>
        [MireVoResponseField("details", typeof(string), NeedUrlDecode = true)]
        public string Details { get; set; }

        /// <summary>
        /// 使用时间，yyyy-MM-dd HH:mm:ss；未使用为空
        /// </summary>
        [MireVoResponseField("usetime", typeof(string), AllowNull = true)]
        public string UseTime { get; set; }
    }
}
