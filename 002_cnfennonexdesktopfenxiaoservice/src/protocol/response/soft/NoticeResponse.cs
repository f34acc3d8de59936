/*
 * XML response for notices, read from a softinfo root, holding a notice collection and a status
 * mapped to SoftResponseStatusCode.
 */
#region Using Directives
using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using cn.fennonex.desktop.fenxiao.service.model.soft;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

#endregion

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.soft {
    /// <summary>
    /// NoticeResponse
    /// </summary>
    [XmlRoot("softinfo")]
    [Serializable]
    public class NoticeResponse : MireVoResponse<SoftResponseStatusCode> {
        #region 公告列表

        /// <summary>
        /// Each item is serialized as a noticelist element, while the list field attribute uses the
        /// name noticelists.
        /// </summary>
        [XmlArrayItem("noticelist", typeof (Notice))]
        [MireVoResponseListField("noticelists",false,false)]
        public ObservableCollection<Notice> NoticesList {
            get {
                return noticesList;
            }
            set {
                noticesList = value;
            }
        }
        private ObservableCollection<Notice> noticesList;


        #endregion

        #region Overrides

        /// <summary>
        /// A direct cast of the int Status, so an undefined code still returns an unnamed enum
        /// value.
        /// </summary>
        public override SoftResponseStatusCode GetStatusCode() {
            return (SoftResponseStatusCode) Status;
        }

        #endregion
    }
}
