/*
 * Returns a freight template with its details; because the property can be null, callers check it
 * before reading any field.
 */
using FennoNex.Material.DomainModule.Template;

namespace FennoNex.Material.ServiceDataContract.Template
{
    /// <summary>
    /// 按编号查询运费模板的应答；平台没有该模板时 TemplateWithDetailsInfo 为空
    /// </summary>
    public class QueryTemplateByIdResponse
    {
        public TemplateWithDetailsInfo TemplateWithDetailsInfo { get; set; }
    }
}
