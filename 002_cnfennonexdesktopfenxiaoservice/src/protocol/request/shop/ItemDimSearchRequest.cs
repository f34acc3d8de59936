/*
 * Describes the fuzzy goods search call registered as cn.fennonex.api.itemdimsch, whose reply is
 * parsed as ItemDimSearchResponse with shop status codes. Each property is one request parameter,
 * with its wire name, type and format given by its MireVoRequestParameter attribute.
 */
using System;
using System.Web;

using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    /// <summary>
    /// 模糊查询商品
    /// </summary>	
    [MireVoRequestAttribute("cn.fennonex.api.itemdimsch", "模糊查询商品")]
    public class ItemDimSearchRequest : MireVoRequest<ItemDimSearchResponse, ShopResponseStatusCode>
    {
        [MireVoRequestParameter("userid", typeof(String), 1, 7, "{0}")]

        public String UserId
        {
            get;
            set;
        }

        [MireVoRequestParameter("token", typeof(String), 32, 32, "{0}")]

        public String Token
        {
            get;
            set;
        }

        [MireVoRequestParameter("title", typeof(String), 2, 30, "{0}")]

        public String Title
        {
            get;
            set;
        }

        /// <summary>
        /// The int filters cid, page_no, shelves, examine and reason all name -1 as Int32Null. A
        /// new request holds 0 in each, so a filter meant to match Int32Null must be set to -1
        /// explicitly.
        /// </summary>
        [MireVoRequestParameter("cid", typeof(int), 1, 1, "{0}", Int32Null = -1)]

        public int Cid
        {
            get;
            set;
        }

        [MireVoRequestParameter("page_no", typeof(int), 1, 1, "{0}", Int32Null = -1)]

        public int PageNo
        {
            get;
            set;
        }

        [MireVoRequestParameter("shelves", typeof(int), 1, 1, "{0}", Int32Null = -1)]

        public int IsShelves
        {
            get;
            set;
        }

        [MireVoRequestParameter("examine", typeof(int), 1, 1, "{0}", Int32Null = -1)]

        public int Examine
        {
            get;
            set;
        }

        [MireVoRequestParameter("reason", typeof(int), 1, 1, "{0}", Int32Null = -1)]

        public int Reason
        {
            get;
            set;
        }

    }
}
