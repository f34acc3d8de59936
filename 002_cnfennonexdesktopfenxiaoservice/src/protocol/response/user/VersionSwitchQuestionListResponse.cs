/*
 * The questions a supplier answers when choosing a version, read under a userinfo root as
 * VersionSwitchQuestion entries.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 版本选择问题
    /// </summary>
    [Serializable, XmlRoot("userinfo")]
    public class VersionSwitchQuestionListResponse : MireVoResponse<UserResponseStatusCode>
    {
        /// <summary>
        /// Entries are questionlist elements inside a QuestionList wrapper named after the
        /// property.
        /// </summary>
        [MireVoResponseListField("questionlists", true, false)]
        [XmlArrayItem("questionlist", typeof(VersionSwitchQuestion))]
        public ObservableCollection<VersionSwitchQuestion> QuestionList { get; set; }

        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
