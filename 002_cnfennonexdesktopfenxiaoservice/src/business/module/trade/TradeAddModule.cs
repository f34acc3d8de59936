/*
 * Places one order through the TRADEADD module of the trade block. An AddOrderRequest found under
 * the "Order" parameter is first flattened into the lowercase keys that the TradeAddRequest is
 * filled from. AutoApply, the session's id and token, and the request call follow. On success the
 * response's Fields are returned plus the new order id under "OrderID". On an error status the
 * status text is returned twice, as statusinfo and errorMessage, with the code under status.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.trade
{
    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
    using System;
    using System.Collections.Generic;
    using FennoNex.Material.ServiceDataContract.Order;
    
/**
 * 新增一笔淘宝或拍拍订单的模块类
 * 模块信息见文档 2.2.1 新增一笔淘宝或拍拍订单
 */
    [BusinessModule(Name = "TRADEADD", UserLevel = UserLevel.LOGON, Description = "新增一笔订单",
        BlockType = typeof(TradeBlock))]
    public class TradeAddModule : BusinessModule
    {
        protected override void Execute(object context) {
            try
            {
                BusinessModuleExecuteContext bmec;
                if (context != null && context is BusinessModuleExecuteContext)
                {
                    bmec = (BusinessModuleExecuteContext) context;
                }
                else
                {
                    throw new InvalidOperationException("Invalid Context");
                }
                try
                {
                    //调用该方法触发 模块执行前事件Executing
                    OnExecute(bmec);
                    //设定执行结果数据
                    Dictionary<String, Object> results = new Dictionary<String, Object>();

                    BusinessModuleExecuteResult resultCode = BusinessModuleExecuteResult.SUCCESS;
                    TradeAddRequest request = new TradeAddRequest();
                    // The screens put an AddOrderRequest under "Order".
                    AddOrderRequest order = bmec.CurrentParameters.GetValueOrDefault("Order", null) as AddOrderRequest;
                    // The as cast turns a missing key, or a value of another type, into null. In
                    // that case the parameters reach AutoApply unchanged.
                    if (order != null)
                    {
                        // These writes overwrite keys in the context's own CurrentParameters
                        // dictionary, so later readers of the context see them too. They must come
                        // before AutoApply to affect the request.
                        bmec.CurrentParameters["waresid"] = order.Waresid;
                        bmec.CurrentParameters["num"] = order.Num;
                        bmec.CurrentParameters["paypass"] = order.PayPwd;
                        // tid and memo pass through TradeContractJoin.Text, while waresid, num and
                        // paypass are copied as they are.
                        bmec.CurrentParameters["tid"] = TradeContractJoin.Text(order.Tid);
                        bmec.CurrentParameters["memo"] = TradeContractJoin.Text(order.Remark);
                        // Without LogisticsInfo, the five receiver keys keep whatever values the
                        // parameters already held.
                        if (order.LogisticsInfo != null)
                        {
                            bmec.CurrentParameters["receivername"] = order.LogisticsInfo.Consignee;
                            bmec.CurrentParameters["receiveraddress"] = order.LogisticsInfo.Address;
                            bmec.CurrentParameters["receivermobile"] = order.LogisticsInfo.Telphone;
                            bmec.CurrentParameters["receiverstate"] = order.LogisticsInfo.Province;
                            bmec.CurrentParameters["receivercity"] = order.LogisticsInfo.City;
                        }
                    }
                    request.AutoApply(bmec.CurrentParameters);
                    request.UserId = bmec.CurrentContext.UserId;
                    request.Token = bmec.CurrentContext.Token;
                    TradeAddResponse response=  request.Execute(bmec.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultCode = BusinessModuleExecuteResult.ERROR_STATUS;
                        results.Add("statusinfo", response.StatusInformation.Description); //直接返回错误信息
                        results.Add("status", response.StatusInformation.StatusCode);
                        // errorMessage repeats the description already stored as statusinfo, so
                        // either key yields the same text.
                        results.Add("errorMessage", response.StatusInformation.Description);
                    }
                    else
                    {
                        results = response.Fields;
                        // Add writes into the response's Fields dictionary. If that dictionary
                        // already holds an OrderID key, Add throws and the run ends in OnException
                        // instead of OnExecuted.
                        results.Add("OrderID", response.Orderid.ToString());
                    }

                    //调用该方法触发 模块执行后事件Executed
                    OnExecuted(bmec, resultCode, results);
                }
                catch (Exception ex)
                {
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmec);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
