/*
 * A page of coupons with the total number of matches, read under a userinfo root. Entries are
 * couponlist elements holding Coupon objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 优惠券的一页，以及符合条件的优惠券总数
    /// </summary>
    [Serializable, XmlRoot("userinfo")]
    public class CouponListResponse : MireVoResponse<UserResponseStatusCode>
    {
        /// <summary>
        /// Counts every match, not just this page: 45 coupons at a page size of 20 make 3 pages,
        /// the last holding 5.
        /// </summary>
        [MireVoResponseField("totalcount", typeof(int))]
        public int TotalCount { get; set; }

        [MireVoResponseListField("couponlists", true, false)]
        [XmlArrayItem("couponlist", typeof(Coupon))]
        public ObservableCollection<Coupon> CouponList { get; set; }

        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
