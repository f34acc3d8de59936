namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    using System;
    using System.Xml.Serialization;
    using cn.fennonex.desktop.fenxiao.service.protocol.request;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

    /// <summary>
    /// 用户信息接口应答.
    /// getUserinfo API Response.
    /// </summary>
    [Serializable]
    [XmlRoot("userinfo")]
    public class BindTbPpResponse : MireVoResponse<UserResponseStatusCode>
    {
        /// <summary>
        /// 用户名.
        /// taobaoname.
        /// </summary>
        private string taobaoname;

        /// <summary>
        /// 配对数.
        /// tpcount.
        /// </summary>
        private int tpcount;

        /// <summary>
        /// Gets or sets 用户名.
        /// </summary>
        [MireVoResponseField("taobaoname", typeof(string), false, false, "", false, false, false)]
        public string Taobaoname
        {
            get { return taobaoname; }
            set { taobaoname = value; }
        }

        /// <summary>
        /// Gets or sets 配对数.
        /// </summary>
        [MireVoResponseField("tpcount", typeof(int), false, false, "", false, false, false)]
        public int Tpcount
        {
            get { return tpcount; }
            set { tpcount = value; }
        }

        /// <summary>
        /// 实现应答基类对应答码的查询接口.
        /// </summary>
        /// <returns>应答代码.</returns>
        public override UserResponseStatusCode GetStatusCode()
        {
            // The raw status is cast to the user code enum without checking it, so an undefined
            // number passes through as an unnamed enum value.
            return (UserResponseStatusCode)Status;
        }
    }
}
