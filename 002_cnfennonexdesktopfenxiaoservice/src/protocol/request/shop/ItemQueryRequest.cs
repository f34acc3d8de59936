/*
 * Describes the "cn.fennonex.api.itemquery" call, answered with an ItemQueryResponse and
 * ShopResponseStatusCode statuses. It carries the session's user id and token plus one item id
 * sent under the key "wid". ItemQueryModule places a "wid" entry in its parameters before
 * AutoApply, copying it from a QueryWaresByIdRequest when one is present.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.request;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    [MireVoRequestAttribute("cn.fennonex.api.itemquery", "查询单个商品信息(性能高)")]
    public class ItemQueryRequest : MireVoRequest<ItemQueryResponse, ShopResponseStatusCode>
    {
        private string _userid;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("userid", typeof(string), 1, 7, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string UserId
        {
            get { return this._userid; }
            set { this._userid = value; }
        }

        private string _token;
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("token", typeof(string), 32, 32, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string Token
        {
            get { return this._token; }
            set { this._token = value; }
        }

        private string _wid;
        /// <summary>
        /// The property is named WId, but the wire key and the dictionary key used by
        /// ItemQueryModule are both "wid", so renaming one means checking the others.
        /// </summary>
        [cn.fennonex.desktop.fenxiao.service.protocol.request.MireVoRequestParameter("wid", typeof(string), 10, 25, "{0}", false, false, "", false, false, false, false, "", false, -2147483648)]
        public string WId
        {
            get { return this._wid; }
            set { this._wid = value; }
        }
    }
}
