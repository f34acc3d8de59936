/*
 * Runs the BUYCODE module of the soft block by sending a BuyCodeRequest. Parameters are applied to
 * the request, the session's user id and token are added, and the request runs against the current
 * config. An error status becomes ERROR_STATUS with the status text and code. Otherwise the
 * response's Fields are returned. Either way the result goes out through OnExecuted.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.soft
{
    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.soft;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.soft;
    using System;
    using System.Collections.Generic;
    
/**
 * 采购软件激活码接口模块类
 */
    [BusinessModule(Name = "BUYCODE", UserLevel = UserLevel.LOGON, Description = "采购软件激活码",
        BlockType = typeof(SoftBlock))]
    public class BuyCodeModule : BusinessModule
    {
        protected override void Execute(object context) {
            // The outer try keeps a bad context, or an exception thrown by OnException itself,
            // from escaping Execute; both are discarded without any event.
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
                    BuyCodeRequest request = new BuyCodeRequest();
                    request.AutoApply(bmec.CurrentParameters);
                    request.UserId = bmec.CurrentContext.UserId;
                    request.Token = bmec.CurrentContext.Token;
                    // Any exception from AutoApply, the request call or building the result lands
                    // in the inner catch. That catch passes OnException a message naming the block
                    // type, the module name and the exception text.
                    BuyCodeResponse response=  request.Execute(bmec.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultCode = BusinessModuleExecuteResult.ERROR_STATUS;
                        // statusinfo holds the server's description and status holds its code; on
                        // error these two keys are the whole result.
                        results.Add("statusinfo", response.StatusInformation.Description); //直接返回错误信息
                        results.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        results = response.Fields;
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
