/*
 * One reachable city, the element type of the ParsedTemplateDetail lists.
 */
namespace FennoNex.Material.DomainModule.Template
{
    /// <summary>
    /// 运费模板可达的城市（ID 为地区编号）
    /// </summary>
    public class TemplateCityInfo
    {
        public string ID { get; set; }

        public string Name { get; set; }
    }
}
