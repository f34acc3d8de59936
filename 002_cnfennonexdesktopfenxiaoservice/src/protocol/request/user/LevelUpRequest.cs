/*
 * Describes the level-up API call: the class attribute names the service method, and the base
 * class ties it to LevelUpResponse and UserResponseStatusCode. Each property's attribute maps its
 * value to a request field name and type, with two numeric arguments. The backing fields are plain
 * stores with no checks.
 */
using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.model.user;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.user
{
    /// <summary>
    /// 用户升级体验版接口
    /// </summary>
    [MireVoRequest("cn.fennonex.api.levelup", "体验版用户升级")]
    public class LevelUpRequest : MireVoRequest<LevelUpResponse,UserResponseStatusCode>
    {
        string _UserId;

        /// <summary>
        /// 获取或设置用户 ID
        /// </summary>
        [MireVoRequestParameter("userid", typeof(string), 1, 7)]
        public string UserId
        {
            get { return _UserId; }
            set { _UserId = value; }
        }

        string _Token;

        /// <summary>
        /// 获取或设置用户 Token
        /// </summary>
        [MireVoRequestParameter("token", typeof(string), 32, 32)]
        public string Token
        {
            get { return _Token; }
            set { _Token = value; }
        }

        string _Activecode;
        /// <summary>
        /// 获取或设置邀请码
        /// </summary>
        [MireVoRequestParameter("activecode", typeof(string), 16, 16)]
        public string Activecode
        {
            get { return _Activecode; }
            set { _Activecode = value; }
        }

        /// <summary>
        /// Held as an int; the setter accepts any value, including ones outside the list above.
        /// </summary>
        int _Mtype;
        /// <summary>
        /// 获取或设置 手机类型
        /// (0 IOS，1，Android，2 WP7,3 IPAD,4 Win8)
        /// </summary>
        [MireVoRequestParameter("mtype", typeof(int), 1, 1)]
        public int Mtype
        {
            get { return _Mtype; }
            set { _Mtype = value; }
        }
    }
}
