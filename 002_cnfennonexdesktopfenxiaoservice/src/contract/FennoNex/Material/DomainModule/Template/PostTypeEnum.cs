/*
 * Shipping methods numbered 1 to 3; 0 is not a defined member.
 */
namespace FennoNex.Material.DomainModule.Template
{
    /// <summary>
    /// 运送方式在运费模板明细（TemplateDetailsInfo.Service_type）中的编号
    /// </summary>
    public enum PostTypeEnum
    {
        Post = 1,
        Express = 2,
        Ems = 3
    }
}
