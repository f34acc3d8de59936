/*
 * Declares the empty FUNDS business block at the LOGON user level. It has no members and serves as
 * the marker type that modules such as the Alipay pay-in module name through BlockType =
 * typeof(FundsBlock).
 */
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Security;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.model.fund;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.protocol;
using cn.fennonex.desktop.fenxiao.service.protocol.response.status;
using cn.fennonex.desktop.fenxiao.service.protocol.request.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;

namespace cn.fennonex.desktop.fenxiao.service.business.block
{
    [BusinessBlockAttribute
     (
      Name = "FUNDS",
      UserLevel = UserLevel.LOGON,
      Description = "资金业务块"
     )]
    public class FundsBlock : BusinessBlock
    {}
}
