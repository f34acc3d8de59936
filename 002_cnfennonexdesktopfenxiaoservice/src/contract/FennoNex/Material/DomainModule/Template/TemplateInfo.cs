namespace FennoNex.Material.DomainModule.Template
{
    /// <summary>
    /// 运费模板（不含明细）
    /// </summary>
    public class TemplateInfo
    {
    }
}
