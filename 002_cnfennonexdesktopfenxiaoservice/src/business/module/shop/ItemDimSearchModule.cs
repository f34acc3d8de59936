/*
 * Runs the DIMSEARCH module of the shop block. It fills an ItemDimSearchRequest from the call's
 * parameters and the logon context, executes it with the current config, and reports the outcome
 * through OnExecuted or, on an exception, through OnException. Once the context is valid,
 * OnExecute is called first, so the Executing event comes before any request is sent. The
 * attribute allows the module to run in several instances at once.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.shop;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.shop;
    using System;
    using System.Collections.Generic;
    
/**
 * 搜索指定商品信息的模块类
 * 模块信息见文档 2.4.2.3 根据商品名称、价格等指定参数搜索淘宝商品信息
 * 模块信息见文档 2.4.2.4 根据商品名称、价格等指定参数获取拍拍商品信息
 */
    [BusinessModule(Name = "DIMSEARCH", UserLevel = UserLevel.LOGON, Description = "搜索指定商品信息",
        BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class ItemDimSearchModule : BusinessModule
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
                    // A null context or one of any other type ends the run here. The outer catch
                    // swallows this exception, so no Executing, Executed or exception event is
                    // raised.
                    throw new InvalidOperationException("Invalid Context");
                }
                try
                {
                    //调用该方法触发 模块执行前事件Executing
                    OnExecute(bmec);
                    //设定执行结果数据
                    Dictionary<String, Object> results = new Dictionary<String, Object>();

                    BusinessModuleExecuteResult resultCode = BusinessModuleExecuteResult.SUCCESS;
                    ItemDimSearchRequest request = new ItemDimSearchRequest();
                    request.AutoApply(bmec.CurrentParameters);
                    // UserId and Token are set after AutoApply, so the session's values replace
                    // anything AutoApply put into those two properties.
                    request.UserId = bmec.CurrentContext.UserId;
                    request.Token = bmec.CurrentContext.Token;
                    ItemDimSearchResponse response=  request.Execute(bmec.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultCode = BusinessModuleExecuteResult.ERROR_STATUS;
                        results.Add("statusinfo", response.StatusInformation.Description); //直接返回错误信息
                        results.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success the empty dictionary is dropped, and the response's Fields
                        // become the result as they stand.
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
