/*
 * A reachable province. With no equality override, it matches as a dictionary key by reference
 * only.
 */
namespace FennoNex.Material.DomainModule.Template
{
    /// <summary>
    /// 运费模板可达的省份（ID 为地区编号）
    /// </summary>
    public class TemplateProvinceInfo
    {
        public string ID { get; set; }

        public string Name { get; set; }
    }
}
