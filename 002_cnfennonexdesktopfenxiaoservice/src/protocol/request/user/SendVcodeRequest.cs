#region Using
using System;
using System.Web;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary> 
    /// 查找登陆密码（发送验证码） 请求类
    /// </summary>
    [MireVoRequestAttribute("cn.fennonex.api.sendvcode"
            , "找回支付登陆密码（发送验证码）")]
    public class SendVcodeRequest : MireVoRequest<SendVcodeResponse
        , UserResponseStatusCode>
    {
                #region 请求字段列表
        #region 用户登陆ID 
         /// <summary> 
        /// 用户登陆ID
        /// </summary>
        [MireVoRequestParameter("username", typeof(System.String)
            , 2, 20
            , "{0}"
            , false
            , false
            , ""
            , false
            , false
            , false
            , false,NeedUrlEncode=true)]
        public System.String UserName { get; set; }
	    #endregion
        #region 验证码方式 
         /// <summary> 
        /// 验证码方式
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
        public System.Int32 MType { get; set; }
	    #endregion
        #region 接收手机号码  
         /// <summary> 
        /// 接收手机号码
        /// </summary>
        [MireVoRequestParameter("recipient", typeof(System.String)
            , 9, 40
            , "{0}"
            , false
            , false
            , ""
            , false
            , false
            , false
            , false)]
        public System.String Recipient { get; set; }
	    #endregion
        #endregion

    }
}
