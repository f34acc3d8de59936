#region Using
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.soft
{
    /// <summary> 
    /// 查询激活码使用情况 请求类
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.querycode"
            , "查询激活码使用情况")]
    public class QueryCodeRequest : MireVoRequest<QueryCodeResponse
        , SoftResponseStatusCode>
    {
                #region 请求字段列表
        #region 用户left9ID
         /// <summary> 
        /// 用户left9ID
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
        #region Token/加密
         /// <summary> 
        /// Token/加密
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
        #region 查询的激活码
         /// <summary> 
        /// 查询的激活码
        /// </summary>
        [MireVoRequestParameter("activecode", typeof(System.String)
            , 16, 16
            , "{0}"
            , false
            , false
            , ""
            , false
            , false
            , false
            , false)]
        public System.String Activecode { get; set; }
	    #endregion
        #endregion

    }
}
