#region Using
using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary> 
    /// 查询用户详细信息 请求类
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.queryinfo"
            , "查询用户详细信息")]
    public class QueryInfoRequest : MireVoRequest<QueryInfoResponse
        , UserResponseStatusCode>
    {
                #region 请求字段列表
        #region 用户ID
         /// <summary> 
        /// 用户ID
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
        #region 会话标识
         /// <summary> 
        /// 会话标识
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
        #endregion

    }
}
