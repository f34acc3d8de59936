/*
 * Runs as the TEMP_GET_BYID module. It fetches all postage templates of the current user with one
 * TradeTemplateGetRequest, picks the one whose TempId equals the requested Tid, and converts it
 * with ToDetails. WaresOfficialSearchModule also calls ToDetails for templates attached to search
 * results. A failed call goes out as status fields with ERROR_STATUS, and exceptions after the
 * context check go to OnException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using cn.fennonex.desktop.fenxiao.service.business.block;
using cn.fennonex.desktop.fenxiao.service.model.shop;
using cn.fennonex.desktop.fenxiao.service.model.stat;
using cn.fennonex.desktop.fenxiao.service.model.user;
using cn.fennonex.desktop.fenxiao.service.protocol.request.trade;
using cn.fennonex.desktop.fenxiao.service.protocol.response.trade;
using FennoNex.Material.DomainModule.Template;
using FennoNex.Material.ServiceDataContract.Template;

namespace cn.fennonex.desktop.fenxiao.service.business.module.shop
{
    /// <summary>
    /// 按编号查看一个运费模板（在 cn.fennonex.api.tradetemplateget 的模板中找）：读参数 "QueryTemplateByIdRequest"，
    /// 结果 "GetTemplateByIdResult"（没有该模板时其 TemplateWithDetailsInfo 为空）。明细的运送方式为 PostTypeEnum 的编号，
    /// 目的地为省份编号的前两位，以 "%,%" 相连（TemplateSelectedDialog 在 ",%"+目的地+"%," 中找 ",%编号%,"；全国默认即所有省份），可达地区为全部省份及其城市
    /// </summary>
    [BusinessModule(Name = "TEMP_GET_BYID", UserLevel = UserLevel.LOGON, Description = "查看运费模板", BlockType = typeof(ShopBlock), AllowMultipleInstance = true)]
    public class TemplateGetByIdModule : BusinessModule
    {
        protected override void Execute(object context)
        {
            try
            {
                // This throw lands in the outer catch, which does nothing, so a wrong context ends
                // the run without OnExecuted or OnException.
                if (context == null || !(context is BusinessModuleExecuteContext)) { throw new InvalidOperationException("Invalid Context"); }
                BusinessModuleExecuteContext bmContext = (BusinessModuleExecuteContext)context;
                try
                {
                    OnExecute(bmContext);
                    Dictionary<string, object> output = new Dictionary<string, object>();
                    BusinessModuleExecuteResult result = BusinessModuleExecuteResult.SUCCESS;
                    // A missing parameter leaves byId null, and reading byId.Tid below then throws
                    // into OnException.
                    var byId = bmContext.CurrentParameters["QueryTemplateByIdRequest"] as QueryTemplateByIdRequest;
                    // No id goes to the server: every template of the user comes back and the
                    // match is made locally.
                    var request = new TradeTemplateGetRequest { UserId = bmContext.CurrentContext.UserId, Token = bmContext.CurrentContext.Token };
                    TradeTemplateGetResponse response = request.Execute(bmContext.CurrentConfig);
                    if (response.StatusInformation.IsError)
                    {
                        result = BusinessModuleExecuteResult.ERROR_STATUS;
                        output.Add("statusinfo", response.StatusInformation.Description);
                        output.Add("status", response.StatusInformation.StatusCode);
                        output.Add("Message", response.StatusInformation.Description);
                    }
                    else
                    {
                        // Output becomes the response's own fields, so callers get the raw fields
                        // plus the result key added next.
                        output = response.Fields;
                        TemplateItem template = response.Templates.FirstOrDefault(t => t.TempId == byId.Tid);
                        // An unknown Tid still counts as SUCCESS; only the details are null.
                        output["GetTemplateByIdResult"] = new QueryTemplateByIdResponse { TemplateWithDetailsInfo = template == null ? null : ToDetails(template) };
                    }
                    OnExecuted(bmContext, result, output);
                }
                catch (Exception ex) { OnException(ex, string.Format("Block {0} Module {1} occurred exception {2}", ModuleInfo.BlockType, ModuleInfo.Name, ex.Message), bmContext); }
            }
            catch (Exception) { }
        }

        internal static TemplateWithDetailsInfo ToDetails(TemplateItem template)
        {
            var area = StaticFieldsFactory.TemplateAreaSelectedInstance;
            var details = new TemplateWithDetailsInfo { Tid = template.TempId, Name = template.TempName, Source = template.TempSource, Valuation = template.TempValuation };
            foreach (cn.fennonex.desktop.fenxiao.service.model.shop.TemplateInfo info in template.TemplateInfoList)
            {
                // Other destinations are comma-separated area codes, each cut to its first two
                // characters. For example, "123456,654321" becomes "12%,%65", and codes of two
                // characters or fewer stay as they are.
                IEnumerable<string> codes = info.Destination == "0" ? area.Provinces.Select(p => p.AreaID) : info.Destination.Split(',');
                // Service_type "pst" maps to Post, "ems" to Ems, and anything else, null included,
                // to Express. The enum's integer is stored as text.
                details.TemplateDetailList.Add(new TemplateDetailsInfo
                {
                    Tid = template.TempId,
                    Service_type = ((int)(info.Service_type == "pst" ? PostTypeEnum.Post : info.Service_type == "ems" ? PostTypeEnum.Ems : PostTypeEnum.Express)).ToString(),
                    Destination = string.Join("%,%", codes.Select(c => c.Length > 2 ? c.Substring(0, 2) : c)),
                    Start_standard = info.StartStandardString,
                    Start_fee = info.Staret_fee,
                    Add_standard = info.AddStandardString,
                    Add_fee = info.Add_fee
                });
            }
            // The reachable-area map does not depend on the template: every province is a key,
            // holding the cities whose ProvinceID equals the province's ID. Both keys and cities
            // carry AreaID as their ID.
            foreach (var province in area.Provinces)
            {
                details.ParsedTemplateDetail[new TemplateProvinceInfo { ID = province.AreaID, Name = province.Name }] =
                    area.Cities.Where(c => c.ProvinceID == province.ID).Select(c => new TemplateCityInfo { ID = c.AreaID, Name = c.Name }).ToList();
            }
            return details;
        }
    }
}
