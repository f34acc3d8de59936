#region Using
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
    /// <summary> 
    /// 商品上下架 请求类
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.itemupdown"
            , "商品上下架")]
    public class ItemUpdownRequest : MireVoRequest<ItemUpdownResponse
        , ShopResponseStatusCode>
    {
                #region 请求字段列表
        #region 参数
         /// <summary> 
        /// 参数
        /// </summary>
        [MireVoRequestParameter("userid", typeof(System.String)
            , 1, 7
            , "{0}"
            , false
            , false
            , ""
            , false
            , false
            , false
            , false)]
        public System.String UserId { get; set; }
	    #endregion
        #region 参数
         /// <summary> 
        /// 参数
        /// </summary>
        [MireVoRequestParameter("token", typeof(System.String)
            , 32, 32
            , "{0}"
            , false
            , false
            , ""
            , false
            , false
            , false
            , false)]
        public System.String Token { get; set; }
	    #endregion
        #region 参数
         /// <summary> 
        /// 参数
        /// </summary>
        [MireVoRequestParameter("wid", typeof(System.String)
            , 17, 25
            , "{0}"
            , false
            , false
            , ""
            , false
            , false
            , false
            , false)]
        public System.String WId { get; set; }
	    #endregion
        #region 参数
         /// <summary> 
        /// 参数
        /// </summary>
        [MireVoRequestParameter("mtype", typeof(System.Int32)
            , 1, 1
            , "{0}"
            , false
            , false
            , ""
            , false
            , false
            , false
            , false)]
        public System.Int32 Mtype { get; set; }
	    #endregion
        #endregion

    }
}
