/*
 * Transfers wallet money for the current context's user on the caller's thread and turns every
 * outcome into a display text. The flag is set true only when a response arrives without an error
 * status; an exception, a null response and an error status each leave it false.
 */
using System;
using cn.fennonex.desktop.fenxiao.service.model;
using cn.fennonex.desktop.fenxiao.service.protocol.response.funds;
using cn.fennonex.desktop.fenxiao.service.protocol.request.funds;
using FennoNex.Material.ServiceDataContract.Funds;

namespace cn.fennonex.desktop.fenxiao.service.business.module.funds
{
    /// <summary>
    /// 钱包余额转账：在调用者的线程上为当前登录用户执行，返回要显示的消息
    /// </summary>
    public static class JbPaymentModule
    {
        /// <summary>
        /// Transfers request.Money to request.Receiver; flag tells whether the platform took it.
        /// </summary>
        public static string JbPayment(TransferFundsRequest request, ref bool flag)
        {
            // The user id and token come from the engine's current context, not from the request.
            Context context = BusinessEngine.Default.CurrentContext;
            var transfer = new TransferRequest
            {
                UserId = context.UserId,
                Token = context.Token,
                Receiver = request.Receiver,
                TrueName = request.ReceiverTrueName,
                Amount = request.Money,
                PayPwd = request.PayPwd
            };
            TransferResponse response;
            try
            {
                // If the call throws, the exception's message is returned as the text.
                response = transfer.Execute(BusinessEngine.Default.CurrentConfig);
            }
            catch (Exception ex)
            {
                flag = false;
                return ex.Message;
            }
            // The null test comes first, so StatusInformation is read only on a real response.
            flag = response != null && !response.StatusInformation.IsError;
            if (response == null)
            {
                // A null response gets a fixed network-error text, and the flag is already false.
                return "网络异常";
            }
            return flag ? "转账成功" : response.StatusInformation.Description;
        }
    }
}
