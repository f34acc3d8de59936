using System;
using System.Xml.Serialization;
using cn.fennonex.desktop.fenxiao.service.protocol.response;

namespace cn.fennonex.desktop.fenxiao.service.model.user
{
    /// <summary>
    /// 版本选择问题
    /// </summary>
    [XmlRoot("questionlist")]
    [Serializable]
    public class VersionSwitchQuestion : IMireVoResponseListFieldItem
    {
        /// <summary>
        /// "1" 表示应勾选，"0" 表示不应勾选
        /// </summary>
        [MireVoResponseField("answer", typeof(string))]
        public string Answer { get; set; }
    }
}
