/*
 * Registers SOFT as a business block that needs a logged-on user; the class body is empty, so it
 * adds nothing beyond BusinessBlock.
 */
using System.Web;

using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.utils;
using cn.fennonex.desktop.fenxiao.service.protocol.response;


namespace cn.fennonex.desktop.fenxiao.service.business.block
{
    [BusinessBlock(Name = "SOFT", UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON, Description = "软件业务块")]
    public class SoftBlock : BusinessBlock
    {
    }
}
