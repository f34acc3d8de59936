/*
 * Describes the item search call. Each property maps to one named query parameter through its
 * MireVoRequestParameter attribute, which also carries further options such as AllowNull,
 * NeedUrlEncode and CheckSkip. The session user id and token identify the caller, while the other
 * properties filter, sort and page the search. String filters marked AllowNull may stay null, and
 * int filters use -1 as their Int32Null value. The reply is read as ItemsearchResponse with
 * ShopResponseStatusCode statuses.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using cn.fennonex.desktop.fenxiao.service.utils;

    /// <summary>
    /// 查询商品信息请求
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.itemsearch", "搜索指定商品信息")]
    public class ItemSearchRequest : MireVoRequest<ItemsearchResponse, ShopResponseStatusCode>
    {
        /// <summary>
        /// Backing field for the userid parameter; unlike the string filters further down, its
        /// attribute sets no AllowNull.
        /// </summary>
        private string _userId;
        /// <summary>
        /// 用户ID
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Sent as token; like userid, it is not marked AllowNull.
        /// </summary>
        private string _token;
        /// <summary>
        /// 令牌
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue)]
        public string Token
        {
            get { return _token; }
            set { _token = value; }
        }

        /// <summary>
        /// OuterId goes out under the name wid rather than its property name, and it may be null.
        /// </summary>
        private string _outerId;
        /// <summary>
        /// 淘宝ItemId
        /// </summary>
        [MireVoRequestParameter("wid", typeof(string), 17, 25, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, AllowNull = true)]
        public string OuterId
        {
            get { return _outerId; }
            set { _outerId = value; }
        }

        /// <summary>
        /// An unset int field defaults to 0, not -1, so a caller who wants this or any other -1
        /// filter left out must set -1 explicitly.
        /// </summary>
        private int _cid;
        /// <summary>
        /// 淘宝寄售类别
        /// </summary>
        [MireVoRequestParameter("cid", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, Int32Null = -1)]
        public int Cid
        {
            get { return _cid; }
            set { _cid = value; }
        }

        /// <summary>
        /// Owner and brand are both marked for URL encoding and may be null.
        /// </summary>
        private string _owner;
        /// <summary>
        /// 供应商编号
        /// </summary>
        [MireVoRequestParameter("owner", typeof(string), 2, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, AllowNull = true, NeedUrlEncode = true)]
        public string Owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

        private string _brand;
        /// <summary>
        /// 品牌
        /// </summary>
        [MireVoRequestParameter("brand", typeof(string), 2, 20, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, AllowNull = true, NeedUrlEncode = true)]
        public string Brand
        {
            get { return _brand; }
            set { _brand = value; }
        }

        /// <summary>
        /// Page number follows the same -1 rule as the other int filters.
        /// </summary>
        private int _pageNo;
        /// <summary>
        /// 页码
        /// </summary>
        [MireVoRequestParameter("page_no", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, Int32Null = -1)]
        public int PageNo
        {
            get { return _pageNo; }
            set { _pageNo = value; }
        }

        /// <summary>
        /// Here -1, meaning "return both", equals the Int32Null value, so that choice is carried by
        /// leaving the parameter out rather than by sending -1.
        /// </summary>
        private int _isShelves;
        /// <summary>
        /// 是否销售 1售 0隐 -1都返回
        /// </summary>
        [MireVoRequestParameter("shelves", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, Int32Null = -1)]
        public int IsShelves
        {
            get { return _isShelves; }
            set { _isShelves = value; }
        }

        /// <summary>
        /// Examine and Reason follow the same pattern: -1, "return all", is their Int32Null value.
        /// </summary>
        private int _examine;
        /// <summary>
        /// 是否初审 1未初审 0未审核 -1都返回
        /// </summary>
        [MireVoRequestParameter("examine", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, Int32Null = -1)]
        public int Examine
        {
            get { return _examine; }
            set { _examine = value; }
        }

        private int _reason;
        /// <summary>
        /// 审核状态 3 拒绝 4 审核中（待审核） -1都返回
        /// </summary>
        [MireVoRequestParameter("reason", typeof(int), 1, 1, "{0}", false, false, "", false, false, false, false, "", false, int.MinValue, Int32Null = -1)]
        public int Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        /// <summary>
        /// 标题关键字、价格区间、发货地与排序（charm 人气，salevolum 销量，asc/desc 价格）；空值不发送
        /// </summary>
        [MireVoRequestParameter("title", typeof(string), 1, 30, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string Title { get; set; }

        /// <summary>
        /// The price bounds are strings, so this class applies no numeric check to them; a null
        /// bound is allowed and, per the summary above, not sent.
        /// </summary>
        [MireVoRequestParameter("minprice", typeof(string), 1, 32, "{0}", AllowNull = true, CheckSkip = true)]
        public string MinPrice { get; set; }

        [MireVoRequestParameter("maxprice", typeof(string), 1, 32, "{0}", AllowNull = true, CheckSkip = true)]
        public string MaxPrice { get; set; }

        /// <summary>
        /// Province and city are URL-encoded like title, while the price bounds and orderby are
        /// not.
        /// </summary>
        [MireVoRequestParameter("province", typeof(string), 1, 10, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string Province { get; set; }

        [MireVoRequestParameter("city", typeof(string), 1, 10, "{0}", AllowNull = true, NeedUrlEncode = true, CheckSkip = true)]
        public string City { get; set; }

        /// <summary>
        /// OrderBy takes one of the sort keys listed in the Title summary.
        /// </summary>
        [MireVoRequestParameter("orderby", typeof(string), 1, 10, "{0}", AllowNull = true, CheckSkip = true)]
        public string OrderBy { get; set; }

        /// <summary>
        /// 每页条数；-1 不发送（服务器默认 20）
        /// </summary>
        [MireVoRequestParameter("page_size", typeof(int), 1, 4, "{0}", Int32Null = -1)]
        public int PageSize { get; set; }
    }
}
