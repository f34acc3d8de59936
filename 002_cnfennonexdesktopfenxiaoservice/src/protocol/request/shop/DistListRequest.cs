/*
 * Describes the distribution-application query. Role picks whose applications are listed. The
 * optional filters are either strings marked AllowNull and CheckSkip or ints marked Int32Null =
 * -1.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 查询分销申请：role 1 为供货商收到的申请，2 为分销商自己的申请；其余条件不传即不限
    /// </summary>
    [MireVoRequest("cn.fennonex.api.distlist", "查询分销申请")]
    public class DistListRequest : MireVoRequest<DistListResponse, ShopResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}")]
        public string UserId { get; set; }

        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}")]
        public string Token { get; set; }

        /// <summary>
        /// Unlike Cid and the paging fields, Role has no Int32Null marker and so no value that
        /// means "not set". Leaving it at the int default 0 gives neither of the documented roles.
        /// </summary>
        [MireVoRequestParameter("role", typeof(int), 1, 1, "{0}")]
        public int Role { get; set; }

        /// <summary>
        /// Setting a string filter to null is the not-set case. Distributor, Supplier and Title
        /// also carry NeedUrlEncode; Status does not.
        /// </summary>
        [MireVoRequestParameter("status", typeof(string), 1, 20, "{0}", AllowNull = true, CheckSkip = true)]
        public string Status { get; set; }

        [MireVoRequestParameter("distributor", typeof(string), 1, 20, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string Distributor { get; set; }

        [MireVoRequestParameter("supplier", typeof(string), 1, 20, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string Supplier { get; set; }

        [MireVoRequestParameter("title", typeof(string), 1, 30, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string Title { get; set; }

        /// <summary>
        /// -1 is the declared null value for Cid, PageNo and PageSize. An int defaults to 0, so a
        /// caller who wants one of these omitted must assign -1 explicitly.
        /// </summary>
        [MireVoRequestParameter("cid", typeof(int), 1, 1, "{0}", Int32Null = -1)]
        public int Cid { get; set; }

        [MireVoRequestParameter("page_no", typeof(int), 1, 4, "{0}", Int32Null = -1)]
        public int PageNo { get; set; }

        [MireVoRequestParameter("page_size", typeof(int), 1, 4, "{0}", Int32Null = -1)]
        public int PageSize { get; set; }
    }
}
