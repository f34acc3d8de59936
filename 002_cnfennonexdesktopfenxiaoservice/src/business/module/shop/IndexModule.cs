/*
 * Gives the home page synchronous calls over the business engine. Each public method builds a
 * fresh parameter dictionary. Run starts the named SHOP module with that dictionary and blocks
 * until an executed or exception event names it, and the method then turns the module's result
 * dictionary into the UI response. A failure, a non-success result or a wait past Timeout reaches
 * the caller as an exception.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using cn.fennonex.desktop.fenxiao.service.model.shop;
    using FennoNex.Material.DomainModule.Wares;
    using FennoNex.Material.ServiceDataContract.Wares;

    /// <summary>
    /// 首页的同步查询：经引擎运行商品块的模块（HOTSTUFF、HOTBRAND、SEARCH），等待其执行结束后返回界面契约的应答
    /// </summary>
    public static class IndexModule
    {
        /// <summary>等待一个模块执行结束的最长时间</summary>
        private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);

        /// <summary>热销商品与推荐品牌（MType 0 为全部类别）；商品的 Mtype 为其类别</summary>
        public static QueryRecommandInfoListResponse getClassShop(QueryRecommandInfoListRequest request)
        {
            var response = new QueryRecommandInfoListResponse();
            // The two modules run one after the other; if HOTSTUFF fails, Run throws and HOTBRAND
            // never runs.
            var stuff = Run("HOTSTUFF", new Dictionary<string, object> { { "mtype", request.MType } });
            // A missing result, or a result of another type, yields no items instead of an error;
            // the brand loop below reads the same "shoplists" key from its own result.
            foreach (ShopItem item in (stuff.GetValueOrDefault("shoplists", null) as IEnumerable<ShopItem>) ?? Enumerable.Empty<ShopItem>())
            {
                response.WaresRecommandInfoList.Add(new WaresRecommandInfo { WaresId = item.WId, Title = item.Title, ImageUrl = item.Image, InPrice = item.InPrice, OutPrice = item.OutPrice, Mtype = item.Cid });
            }
            var brands = Run("HOTBRAND", new Dictionary<string, object> { { "mtype", request.MType } });
            foreach (BrandItem brand in (brands.GetValueOrDefault("shoplists", null) as IEnumerable<BrandItem>) ?? Enumerable.Empty<BrandItem>())
            {
                response.BrandRecommandInfoList.Add(WaresJoin.ToBrand(brand, request.MType));
            }
            return response;
        }

        /// <summary>按标题关键字或商品编号查询（SEARCH 模块）</summary>
        public static QueryWarseByConditionListResponse QueryByIdOrName(QueryWarseByConditionListRequest request)
        {
            var results = Run("SEARCH", new Dictionary<string, object> { { "QueryWarseByConditionListRequest", request } });
            // If the module returns no response object, an empty response is returned instead.
            return (results.GetValueOrDefault("QueryWarseByConditionListResponse", null) as QueryWarseByConditionListResponse) ?? new QueryWarseByConditionListResponse();
        }

        /// <summary>
        /// Runs SHOP/module through the engine and waits for its executed event; a failed run (the
        /// module's exception event, or an error status) throws with the reason.
        /// </summary>
        internal static IDictionary<string, object> Run(string module, IDictionary<string, object> parameters)
        {
            BusinessEngine engine = BusinessEngine.Default;
            if (!engine.IsExistModule("SHOP", module))
            {
                throw new InvalidOperationException(string.Format("Block SHOP module {0} not exist or loaded", module));
            }
            BusinessModule target = engine.BlocksPool["SHOP"][module];
            var done = new ManualResetEvent(false);
            BusinessModuleExecutedEventArgs executed = null;
            BusinessExceptionEventArgs failed = null;
            // The handlers compare by reference against this call's dictionary, so another run of
            // the same module does not release this wait. Each call must therefore pass its own
            // dictionary instance.
            EventHandler<BusinessModuleExecutedEventArgs> onExecuted = (s, a) => { if (a.Parameters == parameters) { executed = a; done.Set(); } };
            EventHandler<BusinessExceptionEventArgs> onException = (s, a) => { if (a.CurrentExecutor == parameters) { failed = a; done.Set(); } };
            // The handlers are attached before Execute so that a run which finishes at once is not
            // missed. The exception handler also listens on the engine for failures the engine
            // reports.
            target.ExecutedEvent += onExecuted;
            target.ExceptionEvent += onException;
            engine.ExceptionEvent += onException;
            try
            {
                engine.Execute("SHOP", module, parameters, parameters);
                // A module whose context check throws raises no event, so in that case the wait
                // ends only through this timeout.
                if (!done.WaitOne(Timeout))
                {
                    throw new TimeoutException(string.Format("Block SHOP module {0} did not finish", module));
                }
            }
            finally
            {
                // Detaching in finally stops handlers piling up on the shared module and engine,
                // including after a timeout.
                target.ExecutedEvent -= onExecuted;
                target.ExceptionEvent -= onException;
                engine.ExceptionEvent -= onException;
            }
            if (failed != null)
            {
                throw new InvalidOperationException(failed.TraceDescription, failed.TraceException);
            }
            // Only the two handlers set the wait, so executed is non-null once failed is null. A
            // non-success result throws with its statusinfo text, or with the result value itself
            // when no statusinfo is present.
            if (executed.Result != BusinessModuleExecuteResult.SUCCESS)
            {
                throw new InvalidOperationException(Convert.ToString(executed.Results.GetValueOrDefault("statusinfo", executed.Result)));
            }
            return executed.Results;
        }
    }
}
