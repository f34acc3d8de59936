using System.Collections.Generic;
using cn.fennonex.desktop.fenxiao.service.model.soft;

namespace FennoNex.Material.ServiceDataContract.User
{
    /// <summary>
    /// 公告列表的查询结果
    /// </summary>
    public class GetNoticeListResponse
    {
        /// <summary>公告</summary>
        public List<Notice> NoticeInfo { get; set; }
    }
}
