using cn.fennonex.desktop.fenxiao.service.protocol.request;

namespace cn.fennonex.desktop.fenxiao.service.protocol.request.trade
{
}
