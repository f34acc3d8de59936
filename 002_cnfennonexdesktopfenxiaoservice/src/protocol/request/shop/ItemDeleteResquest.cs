using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
	/// <summary>
	/// 删除单个商品请求类
	/// </summary>
	[MireVoRequestAttribute("cn.fennonex.api.itemdelete", "删除单个商品")]
	public class ItemDeleteResquest:MireVoRequest<ItemdeleteResponse,ShopResponseStatusCode>
	{
		/// <summary>
		/// 获取或设置用户Id
		/// </summary>
		[MireVoRequestParameter("userid", typeof(String), 1, 7)]
		public String UserId { get; set; }


		/// <summary>
		/// 获取或设置用户Token
		/// </summary>
		[MireVoRequestParameter("token", typeof(String), 32, 32)]
		public String Token { get; set; }

		/// <summary>
		/// 获取或设置商品编码
		/// </summary>
		[MireVoRequestParameter("wid", typeof(String), 17, 25)]
		public String OuterId { get; set; }

	}
}
