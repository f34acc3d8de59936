using cn.fennonex.desktop.fenxiao.service.model.user;

namespace cn.fennonex.desktop.fenxiao.service.business.block
{
    /// <summary>
    /// 用户块
    /// </summary>
    [BusinessBlockAttribute(Name = "USER", UserLevel = UserLevel.NORMAL, Description = "用户业务块")]
    public class UserBlock : BusinessBlock
    {
    }

}
