using System;
using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.shop
{
	/// <summary>
	/// 提交单个商品进行授权的请求类
	/// </summary>
	[MireVoRequestAttribute("cn.fennonex.api.itemau", "提交单个商品进行授权")]
	public class ItemAuRequest:MireVoRequest<ItemauResponse,ShopResponseStatusCode>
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
		///  获取或设置商品编码
		/// </summary>
		[MireVoRequestParameter("wid", typeof(String), 17, 25)]
		public String WId { get; set; }
	}
}
