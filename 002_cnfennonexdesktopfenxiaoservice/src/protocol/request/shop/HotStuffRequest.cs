/*
 * Describes the request sent under the service name cn.fennonex.api.waresurl. Its user id, token
 * and mtype properties are declared as request parameters through MireVoRequestParameter. The
 * typed base pairs it with HotStuffResponse and ShopResponseStatusCode.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop {
    using System;
    using System.Xml.Serialization;
    using System.Web.Script.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol;
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 功能：搜索推荐商品
    /// </summary>
    [MireVoRequest("cn.fennonex.api.waresurl", "搜索推荐商品")]
    public class HotStuffRequest : MireVoRequest<HotStuffResponse, ShopResponseStatusCode> {

        /// <summary>
        /// The same userid and token declarations appear on the other request classes in this
        /// document.
        /// </summary>
        private string userId;

        /// <summary>
        /// 用户ID
        /// </summary>
        [MireVoRequestParameter("userid", typeof(System.String), 1, 7)]
        public string UserId {
            get { return this.userId; }
            set { this.userId = value; }
        }

        private string token;

        /// <summary>
        /// 登录后分配给用户的Token
        /// </summary>
        [MireVoRequestParameter("token", typeof(System.String),32, 32)]
        public string Token {
            get { return this.token; }
            set { this.token = value; }
        }

        /// <summary>
        /// Backs MType, which is sent as "mtype". Which values the service accepts is not decided
        /// here.
        /// </summary>
        private int mType;
        /// <summary>
        /// 筛选模式
        /// </summary>
        [MireVoRequestParameter("mtype", typeof(int), 1, 1)]
        public int MType {
            get { return this.mType; }
            set { this.mType = value; }
        }
    }
}
