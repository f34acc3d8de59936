/*
 * A page of system messages with the total number of matches, read under a userinfo root. Entries
 * are messagelist elements holding Message objects.
 */
using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.response.user
{
    /// <summary>
    /// 系统消息的一页，以及符合条件的消息总数
    /// </summary>
    [Serializable, XmlRoot("userinfo")]
    public class MessageListResponse : MireVoResponse<UserResponseStatusCode>
    {
        /// <summary>
        /// Counts every match, not just this page: a total of 25 at a page size of 10 makes three
        /// pages, the last holding 5.
        /// </summary>
        [MireVoResponseField("totalcount", typeof(int))]
        public int TotalCount { get; set; }

        [MireVoResponseListField("messagelists", true, false)]
        [XmlArrayItem("messagelist", typeof(Message))]
        public ObservableCollection<Message> MessageList { get; set; }

        public override UserResponseStatusCode GetStatusCode()
        {
            return (UserResponseStatusCode)Status;
        }
    }
}
