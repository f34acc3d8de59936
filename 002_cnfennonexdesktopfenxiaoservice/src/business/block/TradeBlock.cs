/*
 * Declares the empty TRADE business block at the NORMAL user level. It has no members and is named
 * by modules through BlockType, as the order-shipping module does while itself asking for LOGON.
 */
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;

namespace cn.fennonex.desktop.fenxiao.service.business.block
{
    [BusinessBlockAttribute
     (
      Name = "TRADE",
      UserLevel = UserLevel.NORMAL,
      Description = "交易业务块"
     )]
    public class TradeBlock : BusinessBlock
    {}
}
