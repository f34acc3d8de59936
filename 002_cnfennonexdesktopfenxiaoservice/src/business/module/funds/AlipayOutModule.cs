/*
 * Withdraws a wallet balance by sending an AlipayOutRequest from the module's worker thread.
 * Execute unwraps the context and raises ExecuteEvent. It then fills the request from the
 * parameter dictionary plus the current user id and token, and sends it with the current config.
 * It finishes by raising ExecutedEvent with either the response fields or the error status code
 * and description.
 */
using System;
using System.Collections.Generic;

namespace cn.fennonex.desktop.fenxiao.service.business.module.funds
{
	[BusinessModuleAttribute(
		Name = "ALIPAYOUT",
		UserLevel = cn.fennonex.desktop.fenxiao.service.model.user.UserLevel.LOGON,
		Description = "钱包余额提现到支付宝",
		BlockType = typeof(cn.fennonex.desktop.fenxiao.service.business.block.FundsBlock))]
	public class AlipayOutModule : BusinessModule
	{
		/// <summary>
		/// 业务模块执行方法
		/// </summary>
		/// <param name="context">上下文对象</param>
		protected override void Execute(object context)
		{
			try
			{
				BusinessModuleExecuteContext ctx;
				// A missing or wrong context throws here and lands in the outer empty catch, so no
				// event of any kind is raised.
				if (context != null && (context is BusinessModuleExecuteContext)) ctx = (BusinessModuleExecuteContext)context;
				else throw new InvalidOperationException("Invalid Context");
				try
				{
					OnExecute(ctx);

					var resFields = new Dictionary<String, Object>();

					var execResult = BusinessModuleExecuteResult.SUCCESS;

					var request = new cn.fennonex.desktop.fenxiao.service.protocol.request.funds.AlipayOutRequest();
					// When a typed data-contract request is present under the funds key, its
					// account, true name and money are written into the parameter dictionary as
					// account, truename and amount, overwriting any existing entries. That
					// dictionary is the one passed to StartExecute, so these keys remain there
					// afterwards.
					var alipayOutRequest = ctx.CurrentParameters.GetValueOrDefault(cn.fennonex.desktop.fenxiao.service.business.data.FennonexKeywords.Parameters.FUNDS_ALIPAYOUT_PARAMETER, null) as FennoNex.Material.ServiceDataContract.FundsTransaction.AlipayOutRequest;
					if (alipayOutRequest != null)
					{
						ctx.CurrentParameters["account"] = alipayOutRequest.Account;
						ctx.CurrentParameters["truename"] = alipayOutRequest.TrueName;
						ctx.CurrentParameters["amount"] = alipayOutRequest.Money;
					}
					request.AutoApply(ctx.CurrentParameters);
					request.UserId = ctx.CurrentContext.UserId;
					request.Token = ctx.CurrentContext.Token;

					var response = request.Execute(ctx.CurrentConfig);

					if (response.StatusInformation.IsError)
					{
						execResult = BusinessModuleExecuteResult.ERROR_STATUS;
						resFields.Add("statusinfo", response.StatusInformation.Description);
						resFields.Add("status", response.StatusInformation.StatusCode);
					}
					else
					{
						resFields = response.Fields;
					}

					OnExecuted(ctx, execResult, resFields);
				}
				catch (Exception ex)
				{
					// Passing ctx lets the base class report the context's executor as the source
					// of the exception.
					OnException(ex, String.Format("Block {0} Module {1} occurred exception {2}" ,ModuleInfo.BlockType , ModuleInfo.Name,ex.Message), ctx);
				}
			}
			catch (Exception)
			{ 
			
			}
		}
	}
}
