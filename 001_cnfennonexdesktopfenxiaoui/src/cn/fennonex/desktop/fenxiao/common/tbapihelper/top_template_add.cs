using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using Top.Api;
using Top.Api.Domain;
using Top.Api.Request;
using Top.Api.Response;
using cn.fennonex.desktop.fenxiao.service.utils;
using FennoNex.Material.DomainModule.Template;

namespace cn.fennonex.desktop.fenxiao.common.tbapihelper
{
    public partial class top_item_add
    {
        /// <summary>
        /// Adds the template to the seller's Taobao delivery templates, one fee line per detail
        /// row, and publishes the item with it (item.PostageId becomes the new template's id).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool top_template_add(TemplateWithDetailsInfo template, String tbsession, String city, Item item, int posttype, out String message)
        {
            ITopClient client = new DefaultTopClient(GlobalParameters.TAOBAO_API_URL, "YOUR_APP_KEY", "YOUR_APP_SECRET");
            DeliveryTemplateAddRequest req = new DeliveryTemplateAddRequest();
            req.Name = template.Name;
            // The buyer pays the freight.
            req.AssumerType = 0;
            req.Valuation = template.Valuation;
            req.TemplateTypes = string.Join(",", template.TemplateDetailList.Select(d => d.Service_type));
            // Lines are parted by "|", a line's areas by "," (TEMP_GET_BYID parts them by "%,%").
            req.TemplateDests = string.Join("|", template.TemplateDetailList.Select(d => d.Destination.Replace("%", "")));
            req.TemplateStartStandards = string.Join(",", template.TemplateDetailList.Select(d => d.Start_standard));
            req.TemplateStartFees = string.Join(",", template.TemplateDetailList.Select(d => d.Start_fee.ToString("0.00", CultureInfo.InvariantCulture)));
            req.TemplateAddStandards = string.Join(",", template.TemplateDetailList.Select(d => d.Add_standard));
            req.TemplateAddFees = string.Join(",", template.TemplateDetailList.Select(d => d.Add_fee.ToString("0.00", CultureInfo.InvariantCulture)));
            DeliveryTemplateAddResponse rsp = client.Execute(req, tbsession);
            if (rsp.IsError)
            {
                message = rsp.SubErrMsg + "\r\n" + rsp.ErrMsg;
                return false;
            }
            item.PostageId = rsp.DeliveryTemplate.TemplateId;
            return Item_Add(item, posttype, tbsession, out message);
        }
    }
}
