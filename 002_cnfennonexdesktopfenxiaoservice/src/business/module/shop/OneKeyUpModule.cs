/*
 * Gives callers a direct result from the distribution modules. Each method puts its request into a
 * parameter dictionary under the key that module reads and runs it through IndexModule.Run. Where
 * a result is wanted, it casts the value under the module's result key back to the contract type.
 * getFXShopList adds local paging by flattening every distribution's detail rows and handing them
 * to DistJoin. getAllShop reads the totals that the SEARCHAPPLYOFFICIAL module stamps on each
 * returned item.
 */
namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    using System.Collections.Generic;
    using System.Linq;
    using FennoNex.Material.DomainModule.Wares;
    using FennoNex.Material.ServiceDataContract.Wares;

    /// <summary>
    /// 分销的同步调用：经引擎运行商品块的分销模块（SEARCHSUPPLIERSHOP、APPLYDISTRIBUTION、APPROVEDISTRIBUTION、SEARCHAPPLYOFFICIAL、DISTRIBUTIONCALLBACK），等待其执行结束后返回
    /// </summary>
    public static class OneKeyUpModule
    {
        /// <summary>
        /// 收到的分销申请逐条列出（type 0：按分销商店铺名称 shopName 查询；state 为审核状态，空为全部），分页并给出总页数与总条数
        /// </summary>
        public static List<DistributionDetailInfo> getFXShopList(int type, string shopName, string state, int pageNo, int pageSize, ref int totalPage, ref int totalSize)
        {
            // PageIndex and PageSize are both 0 here. The page is cut afterwards from the full
            // list, so pageNo and pageSize never reach the module.
            var condition = new GetDistributionListRequest { DistributorName = shopName, Status = state, PageIndex = 0, PageSize = 0 };
            var results = IndexModule.Run("SEARCHSUPPLIERSHOP", new Dictionary<string, object> { { "QueryCondition", condition } });
            // Each distribution carries its own detail list, and SelectMany joins them in order.
            // totalSize therefore counts detail rows, e.g. two distributions with 3 and 4 details
            // give 7.
            var all = (results["GetDistributionListResponse"] as GetDistributionListResponse).DistributionList.SelectMany(d => d.DistributionDetailInfoList).ToList();
            totalSize = all.Count;
            totalPage = DistJoin.Pages(all.Count, pageSize);
            return DistJoin.Page(all, pageNo, pageSize).ToList();
        }

        /// <summary>申请分销商品（APPLYDISTRIBUTION）；失败时抛出异常</summary>
        public static ApplyForDistributionResponse ApplyForDistribution(ApplyForDistributionRequest request)
        {
            return IndexModule.Run("APPLYDISTRIBUTION", new Dictionary<string, object> { { "request", request } })["response"] as ApplyForDistributionResponse;
        }

        /// <summary>可申请分销的商品（SEARCHAPPLYOFFICIAL）；失败时抛出异常</summary>
        public static GetOfficialRecommendedWaresListResponse GetOfficialRecommendedWaresList(GetOfficialRecommendedWaresListRequest request)
        {
            // The same key names both the parameter and the result, matching what
            // WaresJoin.ApplySearch reads and WaresJoin.AddSearchResults writes.
            return IndexModule.Run("SEARCHAPPLYOFFICIAL", new Dictionary<string, object> { { "SEARCHAPPLYOFFICIAL", request } })["SEARCHAPPLYOFFICIAL"] as GetOfficialRecommendedWaresListResponse;
        }

        /// <summary>可申请分销的商品的一页（SEARCHAPPLYOFFICIAL），并给出总条数与总页数</summary>
        public static List<WaresWithTemplateInfo> getAllShop(ref int total, ref int size, getShopParmeter parameter)
        {
            var response = GetOfficialRecommendedWaresList(new GetOfficialRecommendedWaresListRequest
            {
                // parameter.Category is the screen's search type (在售宝贝), not a class: every class is listed.
                CategoryII = parameter.CategoryII, PageIndex = parameter.PageIndex, PageSize = parameter.PageSize,
                WaresIdStr = parameter.WaresIdStr, WaresName = parameter.WaresName, Username = parameter.Username
            });
            // AddSearchResults gives every kept item the filtered total as RecordCount, so the
            // first item carries it. An empty page means nothing matched and gives 0.
            total = response.WaresInfoListPage.Count == 0 ? 0 : response.WaresInfoListPage[0].RecordCount;
            // PageCount is the total divided by PageSize, rounded up, e.g. 45 matches at PageSize
            // 20 give 3. When WaresIdStr is set, the list holds every match rather than one page.
            size = response.PageCount;
            return response.WaresInfoListPage;
        }

        /// <summary>批量申请分销（APPLYDISTRIBUTION）</summary>
        public static void SendAplayWares(List<ApplyForDistributionInfo> wares)
        {
            var request = new ApplyForDistributionRequest();
            request.ApplyForDistributionList.AddRange(wares);
            // The response is not kept, so the caller only learns of a failure through the
            // exception.
            ApplyForDistribution(request);
        }

        /// <summary>报告商品上传到网店的结果（DISTRIBUTIONCALLBACK）</summary>
        public static void CallBackInfo(List<DistributionWaresCallBackInfo> results)
        {
            // The dictionary the module returns is dropped, so nothing here reports whether the
            // callback was accepted.
            IndexModule.Run("DISTRIBUTIONCALLBACK", new Dictionary<string, object> { { "request", results } });
        }

        /// <summary>审核分销申请（APPROVEDISTRIBUTION）；失败时抛出异常</summary>
        public static ApproveDistributionResponse ApproveDistribution(ApproveDistributionRequest request)
        {
            return IndexModule.Run("APPROVEDISTRIBUTION", new Dictionary<string, object> { { "request", request } })["response"] as ApproveDistributionResponse;
        }
    }
}
