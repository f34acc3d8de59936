/*
 * Maps a softinfo XML reply into a list of ActiveCode entries and reports its status as a
 * SoftResponseStatusCode. XmlSerializer reads each entry from an activelist item, and the field
 * mapper reads the list under activelists.
 */
namespace cn.fennonex.desktop.fenxiao.service.protocol.response.soft
{
    using cn.fennonex.desktop.fenxiao.service.model.activecode;
    using cn.fennonex.desktop.fenxiao.service.protocol.response;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
    using System;
    using System.Collections.ObjectModel;
    using System.Xml.Serialization;
    
/**
* 查询全部激活码的响应类
*/
    [Serializable, XmlRoot("softinfo")]
    public class QueryAllCodeResponse : MireVoResponse<SoftResponseStatusCode>
    {
        /**
         * 获取或设置激活码列表
         */
        [XmlArrayItem("activelist", typeof(ActiveCode))]
        [MireVoResponseListField("activelists")]
        public ObservableCollection<ActiveCode> ActiveCodesList { set; get; }
        /// <summary>
        /// GetStatusCode only casts Status; no check is made here that the value is a defined
        /// SoftResponseStatusCode.
        /// </summary>
        public override SoftResponseStatusCode GetStatusCode() {
            return (SoftResponseStatusCode) this.Status;
        }
    }
}
