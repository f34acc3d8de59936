/*
 * Sends a username, password type, new password and verification code in a
 * VerificationVCodeRequest through the VERIFICATIONVCODE module of the user block. An
 * UpdatePwdByVcodeRequest passed under BusinessFactor.SERVICE_INPUT is first spread into the
 * username, mtype, newpass and vcode parameters, and then the request is filled and executed. The
 * module's level is NORMAL. Unlike the logon-level modules, it copies no user id or token from the
 * current context, so the request carries only what the parameters hold.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.user
{
    using cn.fennonex.desktop.fenxiao.service.business;
    using cn.fennonex.desktop.fenxiao.service.business.block;
    using cn.fennonex.desktop.fenxiao.service.model.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.request.user;
    using cn.fennonex.desktop.fenxiao.service.protocol.response.user;
    using FennoNex.Material.ServiceDataContract;
    using FennoNex.Material.ServiceDataContract.User;
    using System;
    using System.Collections.Generic;
    
/**
 * 找回登录或支付密码（验证验证码）模块类
 * 模块信息见文档 2.3.16.1 验证返回的验证码是否正确
 */
    [BusinessModule(Name = "VERIFICATIONVCODE", UserLevel = UserLevel.NORMAL, Description = "找回登录支付密码（验证验证码）",
        BlockType = typeof(UserBlock))]
    public class VerificationVCodeModule : BusinessModule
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
                    VerificationVCodeRequest request = new VerificationVCodeRequest();
                    var update = bmec.CurrentParameters.GetValueOrDefault(BusinessFactor.SERVICE_INPUT, null) as UpdatePwdByVcodeRequest;
                    // Anything other than an UpdatePwdByVcodeRequest under that key, including no
                    // entry at all, leaves the parameters untouched. Values supplied directly
                    // under the same four keys then reach AutoApply as given.
                    if (update != null)
                    {
                        bmec.CurrentParameters["username"] = update.UserName;
                        bmec.CurrentParameters["mtype"] = update.PwdType;
                        bmec.CurrentParameters["newpass"] = update.NewPwd;
                        bmec.CurrentParameters["vcode"] = update.Vcode;
                    }
                    request.AutoApply(bmec.CurrentParameters);
                    VerificationVCodeResponse response=  request.Execute(bmec.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        resultCode = BusinessModuleExecuteResult.ERROR_STATUS;
                        results.Add("statusinfo", response.StatusInformation.Description); //直接返回错误信息
                        results.Add("status", response.StatusInformation.StatusCode);
                    }
                    else
                    {
                        // On success only the response's Fields are returned; the status code is
                        // not added to them here.
                        results = response.Fields;
                    }

                    //调用该方法触发 模块执行后事件Executed
                    OnExecuted(bmec, resultCode, results);
                }
                catch (Exception ex)
                {
                    // If OnException itself throws, the outer catch discards that exception too.
                    OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmec);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
