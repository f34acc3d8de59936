// Stand-in for the Taobao open-platform SDK (outside code, not served by any registry here): taobao.delivery.template.add.
using System;
using System.Collections.Generic;
using Top.Api.Response;
using Top.Api.Util;

namespace Top.Api.Request
{
    /// <summary>
    /// This stub has no Validate step, so a missing required parameter is not caught here; the
    /// SDK's request checks required parameters and its client returns an error answer without
    /// sending.
    /// </summary>
    public class DeliveryTemplateAddRequest : ITopRequest<DeliveryTemplateAddResponse>
    {
        public string Name { get; set; }

        public Nullable<long> AssumerType { get; set; }

        public Nullable<long> Valuation { get; set; }

        public string TemplateTypes { get; set; }

        public string TemplateDests { get; set; }

        public string TemplateStartStandards { get; set; }

        public string TemplateStartFees { get; set; }

        public string TemplateAddStandards { get; set; }

        public string TemplateAddFees { get; set; }

        public string GetApiName()
        {
            return "taobao.delivery.template.add";
        }

        public IDictionary<string, string> GetParameters()
        {
            var parameters = new TopDictionary();
            parameters.Add("name", Name);
            parameters.Add("assumer_type", AssumerType);
            parameters.Add("valuation", Valuation);
            parameters.Add("template_types", TemplateTypes);
            parameters.Add("template_dests", TemplateDests);
            parameters.Add("template_start_standards", TemplateStartStandards);
            parameters.Add("template_start_fees", TemplateStartFees);
            parameters.Add("template_add_standards", TemplateAddStandards);
            parameters.Add("template_add_fees", TemplateAddFees);
            return parameters;
        }
    }
}
